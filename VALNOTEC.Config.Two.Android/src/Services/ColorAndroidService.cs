/*
 * Looks up colors for the current theme through the main activity's resources. A color is named
 * either by a resource name, which gets a "Light" or "Dark" prefix from the configured theme, or
 * by a theme attribute that the activity theme resolves. The result comes back as a
 * System.Drawing.Color or as hex text from Converters.ToHexString. The configuration service is
 * cast to the Android configuration type, so it must supply that type.
 */
using Application.Core.MvvmApp.Services;
using AndroidX.Core.Content.Resources;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using System.Drawing;
using Color = System.Drawing.Color;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Android.Services
{
    public class ColorAndroidService : IColorService
    {
        private readonly IAndroidApplicationContext _androidApplicationContext;
        private readonly IAppConfigurationService _appConfigurationService;

        public ColorAndroidService(IAndroidApplicationContext androidApplicationContext, IAppConfigurationService appConfigurationService)
        {
            _androidApplicationContext = androidApplicationContext;
            _appConfigurationService = appConfigurationService;
        }

        public Color GetColor(string resourceName)
        {
            var resourceId = GetColorId(resourceName);

            // ResourcesCompat.GetColor returns the packed ARGB int, which FromArgb(int) unpacks
            // directly.
            return Color.FromArgb(ResourcesCompat.GetColor(_androidApplicationContext.MainActivity.Resources, resourceId, null));
        }

        public string GetColorString(int attributeId)
        {
            var resourceId = GetColorId(attributeId);

            return Application.Core.Utils.Converters.ToHexString(ResourcesCompat.GetColor(_androidApplicationContext.MainActivity.Resources, resourceId, null), 8);
        }
        
        public string GetColorString(string resourceName)
        {
            var resourceId = GetColorId(resourceName);

            return Application.Core.Utils.Converters.ToHexString(ResourcesCompat.GetColor(_androidApplicationContext.MainActivity.Resources, resourceId, null), 8);
        }
        
        public int GetColorId(int attributeId)
        {
            var typedValue = new global::Android.Util.TypedValue();

            // With resolveRefs true, the attribute is followed through any references to the final
            // color resource id. An attribute the theme does not define leaves ResourceId at 0,
            // and the later GetColor then throws.
            _androidApplicationContext.MainActivity.Theme.ResolveAttribute(attributeId, typedValue, true);

            return typedValue.ResourceId;
        }

        public int GetColorId(string colorName)
        {
            var resources = _androidApplicationContext.MainActivity.Resources;
            var packageName = _androidApplicationContext.MainActivity.PackageName;
            var appConfig = (Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid)_appConfigurationService.GetConfiguration();

            var theme = string.Empty;
            // This picks the theme prefix for the resource name. For example, Dark with colorName
            // "Background" looks up the color named "DarkBackground". Any other theme value leaves
            // the prefix empty, so the bare name is used.
            switch (appConfig.Theme)
            {
                case ThemeColor.Light:
                    theme = "Light";
                    break;
                case ThemeColor.Dark:
                    theme = "Dark";
                    break;
            }

            // GetIdentifier returns 0 when no color resource has that name.
            return resources.GetIdentifier(theme + colorName, "color", packageName);
        }
    }
}
