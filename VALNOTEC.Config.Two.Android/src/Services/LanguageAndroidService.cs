/*
 * Gets the current language from the thread culture's name. When the language changes, that
 * culture becomes the default for the current thread and for any threads created later.
 */
using Application.Core.Services;
using System.Globalization;
using System.Threading;
using Application.Core.Domain.Localization;

namespace VALNOTEC.Config.Two.Android.Services
{
    public class LanguageAndroidService : LanguageServiceBase
    {
        public override Language GetCurrentLanguage()
        {
            var systemLanguageName = Thread.CurrentThread.CurrentCulture.Name;

            return GetLanguageByName(systemLanguageName);
        }

        protected override void UpdateCulture(CultureInfo cultureInfo)
        {
            // The culture and UI culture of this thread and the default for new threads are all
            // set to the same value, so formatting and resource lookups agree everywhere.
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
    }
}
