/*
 * Keeps the app configuration as JSON in the default shared preferences under the "settings" key,
 * and loads it as soon as the service is built. Saving serializes the current configuration back
 * under that key. GetConnectionName turns the selected MiniProg connection into its Bluetooth
 * address. The skipped-version value lives under a separate key, so saving the settings never
 * touches it.
 */
using System.Linq;
using Android.App;
using Android.Preferences;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models;
using MvvmCross.Plugin.Messenger;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Services;
using Application.Core.Domain.Connection;

namespace VALNOTEC.Config.Two.Android.Services
{
    public class AppConfigurationAndroidService : AppConfigurationBaseService
    {
        private const string AppSettingsName = "settings";
        private const string SkipVersionName = "skipVersion";

        private readonly IMvxMessenger _messenger;
        private readonly ISerializeService _serializeService;
        
        /// <summary>
        /// The "as" cast gives null when _baseConfig holds another configuration type, and then the
        /// members read through it throw.
        /// </summary>
        private AppConfigurationAndroid AppConfigurationAndroid => _baseConfig as AppConfigurationAndroid;

        /// <summary>
        /// The application context needs no activity, so preferences can be read even from the
        /// constructor.
        /// </summary>
        private readonly global::Android.Content.Context _context = global::Android.App.Application.Context;

        public AppConfigurationAndroidService(IMvxMessenger messenger, ISerializeService serializeService)
        {
            _messenger = messenger;
            _serializeService = serializeService;

            // Loading here means _baseConfig is set before any other member runs.
            LoadConfiguration();
        }

        public override string GetConnectionName()
        {
            if (_baseConfig == null)
            {
                ResetConfiguration();
            }

            // A server connection has no Bluetooth device, so no address is returned for it.
            if (_baseConfig.ConnectionType == ConnectionType.OsmServer)
            {
                return null;
            }

            // SingleOrDefault throws if two connections share the selected ConnectionId. The
            // result is null when no connection matches or when the match has no device info.
            // Otherwise it is the device address that the serial adapters are opened with.
            return AppConfigurationAndroid.MiniProgConnections.SingleOrDefault(e => e.Id.Equals(AppConfigurationAndroid.ConnectionId))?.BluetoothDeviceInfo?.Address;
        }

        public override string GetInformationConnectionName()
        {
            return GetConnectionName();
        }

        public override void PrepareConfiguration()
        {
            _messenger.Publish(new PrepareAppConfigurationMessage(this, AppConfigurationAndroid));
        }

        protected override void LoadConfiguration()
        {
            var jsonValue = PreferenceManager.GetDefaultSharedPreferences(_context).GetString(AppSettingsName, "");

            // Stored text that is null or the literal word "null" yields fresh defaults. Other
            // text is deserialized, and a null result from that also falls back to the defaults.
            _baseConfig = jsonValue == null || jsonValue == "null"
                ? GetBaseConfiguration()
                : _serializeService.Deserialize<AppConfigurationAndroid>(jsonValue) ?? GetBaseConfiguration();
        }

        public override void SaveConfiguration()
        {
            base.SaveConfiguration();

            var jsonValue = (string)_serializeService.Serialize(AppConfigurationAndroid);

            var editor = PreferenceManager.GetDefaultSharedPreferences(_context).Edit();
            editor.PutString(AppSettingsName, jsonValue);
            // Apply updates the in-memory preferences at once and writes them to disk in the
            // background, so this call does not block.
            editor.Apply();
        }

        /// <summary>
        /// The application version the user chose to skip, kept in the same preferences as the
        /// settings; null until one is skipped.
        /// </summary>
        public override string GetSkipVersion()
        {
            return PreferenceManager.GetDefaultSharedPreferences(_context).GetString(SkipVersionName, null);
        }

        public override void SetSkipVersion(string number)
        {
            var editor = PreferenceManager.GetDefaultSharedPreferences(_context).Edit();
            // This value lives under its own key, so SaveConfiguration rewriting the settings JSON
            // leaves it in place.
            editor.PutString(SkipVersionName, number);
            editor.Apply();
        }

        public override AppConfigurationBase GetBaseConfiguration()
        {
            // The language comes from the device's default locale as its language code, for
            // example "en" for an English locale.
            return new AppConfigurationAndroid
            {
                LanguageShortcut = Java.Util.Locale.Default.Language,
                ConnectionType = ConnectionType.MiniProg
            };
        }
    }
}
