/*
 * Loads, saves, migrates and compares device configurations, either as EMI files or as raw memory
 * maps. Loading deserializes the bytes and runs the EMI access-code check when needed. It then
 * builds a device through the device service, stores it in the shared data context and announces
 * it through a fixed sequence of messenger messages. Saving reads the device back from the file
 * context and serializes it in one of the same two forms. Change detection first copies param
 * groups from a base device onto the current one, then compares collections and param groups
 * section by section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Emi;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Models.Emi;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using VALNOTEC.Config.Two.Core.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using NLog;
using MvvmCross;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.MvvmApp.Converters;
using Application.Core.Domain.Connection;

namespace VALNOTEC.Config.Two.Core.Services.ConfigurationService
{
    public class ConfigurationService : IConfigurationService
    {
        /// <summary>
        /// Holds the title last built by UpdateTitle; until UpdateTitle runs it is null, so
        /// GetConfigurationTitle returns null.
        /// </summary>
        private ConfigurationTitle _currentConfigurationTitle;
        /// <summary>
        /// Set to true after each successful LoadConfiguration; nothing in this class sets it back
        /// to false, so only callers using the setter do that.
        /// </summary>
        public bool ConfigurationReRead { get; set; } = true;

        private readonly IMvxMessenger _messenger;
        private readonly IMvxNavigationService _navigationService;
        private readonly ILogger _logger;
        private readonly IMemoryMapService _memoryMapService;
        private readonly IDeviceService _deviceService;
        private readonly IAssetsService _assetsService;
        private readonly IDataContext _context;
        private readonly IEmiService _emiService;
        private readonly IEventMonitoringService _eventMonitoringService;

        /// <summary>
        /// Reset at the start of every load and migration and set by CheckEmiAuthorizationType when
        /// it falls back to CheckCode, so it only describes the latest operation; LoadConfiguration
        /// reads it to force the success snackbar.
        /// </summary>
        private bool askedForCode = false;

        public ConfigurationService(IMvxMessenger messenger, IAssetsService assetsService, IMvxNavigationService navigationService, 
                                    IMemoryMapService memoryMapService, IEmiService emiService, IDataContext context, 
                                    IDeviceService deviceService, IEventMonitoringService eventMonitoringService)
        {
            _messenger = messenger;
            _navigationService = navigationService;
            _memoryMapService = memoryMapService;
            _emiService = emiService;
            _assetsService = assetsService;
            _context = context;
            _deviceService = deviceService;
            _eventMonitoringService = eventMonitoringService;

            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Produces the bytes for saving: the EMI branch builds an input model from the file
        /// context and hands it to the EMI serializer, while the other branch serializes the file
        /// context's memory-map config directly.
        /// </summary>
        public byte[] GetFileContent(bool isEmiFile)
        {
            byte[] content;

            if (isEmiFile)
            {
                var emiConfigInput = this.GetEmiConfigInputModel();
                content = _emiService.Serialize(emiConfigInput);
            }
            else
            {
                content = _memoryMapService.Serialize(this._context.FileContext.Config, 0);
            }

            return content;
        }

        /// <summary>
        /// Reads from _context.FileContext, not CurrentContext, and always leaves Firmware and
        /// SerialNumber empty. For a device that is not an ITalrolorDevice the wireless,
        /// smart-device, user and smart-home members keep whatever defaults the model gives them.
        /// </summary>
        private EmiConfigInputModel GetEmiConfigInputModel()
        {
            var currentDevice = _context.FileContext;

            var emiConfigInput = new EmiConfigInputModel()
            {
                Firmware = string.Empty,
                SerialNumber = string.Empty,
                Type = currentDevice.Type.ToString(),
                Config = currentDevice.Config,
                UseBasicUsers = currentDevice.Properties.Support.UserOldSnapCommands,
                HasJsonConfiguration = currentDevice.Properties.Support.EmiJsonConfiguration
            };

            if (currentDevice is ITalrolorDevice talrolorDevice)
            {
                // Devices
                var wirelessDevices = talrolorDevice.WirelessInputs.Select(e => e.WirelessDevice).ToList();
                var wirelessOutputsDevices = talrolorDevice.WirelessOutputs.Select(e => e.WirelessDevice).ToList();
                wirelessDevices.AddRange(wirelessOutputsDevices);

                var wirelessControllerDevices = talrolorDevice.RemoteControllers.Select(e => e.WirelessDevice).ToList();
                wirelessDevices.AddRange(wirelessControllerDevices);

                var wirelessSmartTagsDevices = talrolorDevice.SmartTags.Select(e => e.WirelessDevice).ToList();
                wirelessDevices.AddRange(wirelessSmartTagsDevices);

                emiConfigInput.WirelessDevices = wirelessDevices;

                // ToList takes a snapshot, so later changes to the device's collection do not
                // reach the model; Users and SmartHomeConfiguration are assigned by reference
                // instead.
                var smartDevices = talrolorDevice.SmartDevices.ToList();
                emiConfigInput.SmartDevices = smartDevices;

                // Users
                emiConfigInput.Users = talrolorDevice.Users;

                emiConfigInput.SmartHomeConfiguration = talrolorDevice.SmartHomeConfiguration;
            }

            return emiConfigInput;
        }

        public void PublishNewConfiguration()
        {
            // The three messages are published in this order, clear first, then prepare, then the
            // new-configuration notice, so subscribers can tear down old state before the new
            // configuration is announced.
            _messenger.Publish(new ClearConfigurationMessage(this));
            _messenger.Publish(new PrepareApplicationToNewConfigurationMessage(this));
            _messenger.Publish(new NewConfigurationMessage(this));
        }

        /// <summary>
        /// With a null path the name falls back to Resource.New2; otherwise it is the file name
        /// without its extension, trimmed of a temp-copy prefix when the file sits directly in the
        /// temp folder.
        /// </summary>
        public void UpdateTitle(string configFilePath, DeviceType deviceType, bool fromFile)
        {
            var configurationName = Resource.New2;
            if (configFilePath != null)
            {
                configurationName = Path.GetFileNameWithoutExtension(configFilePath);

                // this will only happen when some library or web browser processed our link and fired this method again
                if (Path.GetDirectoryName(configFilePath) == Path.GetDirectoryName(Path.GetTempPath()))
                {
                    // remove everything up to and including .tmp.
                    string tmpMarker = ".tmp.";
                    // Example: for "abc.tmp.myconfig.emi" the name is "abc.tmp.myconfig", ".tmp."
                    // is found at 3, the cut point becomes 3 + 5 = 8, and Remove(0, 8) leaves
                    // "myconfig".
                    int tmpMarkerPosition = configurationName.IndexOf(tmpMarker);
                    if (tmpMarkerPosition != -1)
                    {
                        tmpMarkerPosition += tmpMarker.Length;
                    }
                    // When the marker is missing the position stays -1, this test fails, and the
                    // name is kept unchanged.
                    if (tmpMarkerPosition >= 0 && tmpMarkerPosition <= configurationName.Length)
                    {
                        configurationName = configurationName.Remove(0, tmpMarkerPosition);
                    }
                }
            }

            // A title not from a file gets an "S/N: " prefix, so the description reads "S/N: "
            // followed by the name; a file title shows the bare name.
            string serialNumberPrefix = fromFile ? "" : "S/N: ";

            var converter = new EnumDescriptionToStringConverter();
            // The converter turns the DeviceType value into its description text, using the
            // current thread's culture.
            var deviceTitle = converter.Convert(deviceType, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();

            _currentConfigurationTitle = new ConfigurationTitle()
            {
                Title = deviceTitle,
                Description = serialNumberPrefix + configurationName
            };

            // The static WindowHelper.CurrentConfigName is updated together with the message, so
            // both always carry the same trimmed name.
            WindowHelper.CurrentConfigName = configurationName;
            _messenger.Publish(new UpdateTitleMessage(this, _currentConfigurationTitle));
        }

        public ConfigurationTitle GetConfigurationTitle()
        {
            return _currentConfigurationTitle;
        }

        public BaseViewModel CurrentViewModel { get; set; }

        /// <summary>
        /// A supplied code that matches is used directly. A null or wrong code falls through to
        /// CheckCode, so a wrong code leads to the dialog instead of failing outright. Returns null
        /// when CheckCode gives null or an incorrect result.
        /// </summary>
        private async Task<AccessToEmiFileResult> CheckEmiAuthorizationType(EmiConfig emiConfig, string code)
        {
            AccessToEmiFileResult authorizationResult = null;

            if (code != null)
            {
                authorizationResult = this.AccessToEmiFromCode(code, emiConfig);

                if (!authorizationResult.IsCorrectCode)
                {
                    code = null;
                }
            }

            if (code == null)
            {
                // The flag is set before CheckCode runs, so it is true even when CheckCode returns
                // through its default-code shortcut without showing a dialog.
                askedForCode = true;
                authorizationResult = await this.CheckCode(emiConfig);

                if (authorizationResult == null || !authorizationResult.IsCorrectCode)
                {
                    return null;
                }
            }

            return authorizationResult;
        }

        /// <summary>
        /// Returns false when the code check gives no result, when the device is unsupported, or
        /// when any step throws; true only after the device is stored. Memory-map files skip the
        /// code check and are read with DeviceType.None.
        /// </summary>
        public async Task<bool> LoadConfiguration(byte[] fileContent, bool isEmiFile, string code, bool displayLoadMessage)
        {
            askedForCode = false;

            try
            {
                IDevice device;

                if (isEmiFile)
                {
                    var emiConfig = _emiService.Deserialize(fileContent);

                    var accessToEmiResult = await this.CheckEmiAuthorizationType(emiConfig, code);
                    if (accessToEmiResult == null)
                    {
                        return false;
                    }

                    device = _deviceService.CreateNewDevice(emiConfig, accessToEmiResult.AuthorizationType, true);

                    if (!device.Supported)
                    {
                        // Thrown inside the try, so the first catch below handles it with an alert
                        // snackbar rather than the generic error dialog.
                        throw new NotSupportedDeviceException(device.Type);
                    }
                }
                else
                {
                    var config = _memoryMapService.Deserialize(fileContent, true, DeviceType.None);
                    device = _deviceService.CreateNewDevice(config, false);
                }

                // A successful code entry always ends with the success snackbar, whatever the
                // caller passed in displayLoadMessage.
                if (askedForCode)
                {
                    //by default we show normal message, but if authorization popup has appeared then show success message
                    displayLoadMessage = true;
                }

                this.SetLoadedConfiguration(device, displayLoadMessage);
            }
            catch (NotSupportedDeviceException nSde)
            {
                _logger.Error($"Device is not supported {nSde}");
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.DeviceIsNotSupported)));
                return false;
            }
            catch (Exception e)
            {
                _logger.Error($"Cannot load configuration {e}");
                await ErrorInfoDialog(Resource.ReadingConfiguration, Resource.CanNotLoadFile);
                return false;
            }

            // Reached only when neither catch returned, that is, after the device was stored.
            ConfigurationReRead = true;
            return true;
        }

        /// <summary>
        /// For a null device nothing is stored or published and the result is false. Otherwise
        /// CurrentContext is set first, so the event model and the observable device are built from
        /// the new device before any message goes out.
        /// </summary>
        private bool SetLoadedConfiguration(IDevice device, bool displayLoadMessage)
        {
            bool success = false;

            if (device != null)
            {
                _context.CurrentContext = device;

                var eventsModel = _eventMonitoringService.GetEvents(device);

                _context.ObservableDevice = ObservableDeviceFactory.Create(device, eventsModel);

                // Published only after the context fields are updated, so subscribers reading the
                // context see the new device.
                PublishNewConfiguration();
                _messenger.Publish(new ConfigurationLoadedMessage(this, true, false));

                if (displayLoadMessage)
                {
                    _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(Resource.ConfigurationLoadedSuccefully)));
                }

                success = true;
            }

            return success;
        }

        /// <summary>
        /// Returns true without doing anything when deviceToImportFrom is null. Otherwise it builds
        /// a blank device of the target type from its asset file and imports the source config into
        /// it. It shows a summary dialog and loads the result; any exception gives the migration
        /// error dialog and false.
        /// </summary>
        public async Task<bool> MigrateConfiguration(IDevice deviceToImportFrom, EmiConfig emiConfigToImport, IDevice targetDevice)
        {
            askedForCode = false;

            if (deviceToImportFrom != null)
            {
                try
                {
                    // A memory map (.cmi) carries no EMI code: it migrates without the code check, as LoadConfiguration opens it.
                    var authorizationResult = emiConfigToImport == null ? new AccessToEmiFileResult { IsCorrectCode = true, AuthorizationType = deviceToImportFrom.AuthorizationType }
                        : await this.CheckEmiAuthorizationType(emiConfigToImport, null);
                    // Null here means the EMI code dialog was cancelled or gave no result, and the
                    // migration stops before anything is loaded.
                    if (authorizationResult == null)
                    {
                        return false;
                    }

                    // The blank template named by the target device's properties is read from the
                    // text assets and deserialized as the target's type, giving a fresh config for
                    // the import to fill.
                    var blankFileName = targetDevice.Properties.BlankFileName;

                    var blankFileContent = _assetsService.GetResourceTextAssets(blankFileName);
                    var blankDevice = _deviceService.DeserializeDevice(targetDevice.Type, blankFileContent);

                    // A memory-map source is wrapped in a new EmiConfig holding only its Config,
                    // so both sources share one import path; the out list collects wireless
                    // devices whose type changed during the import.
                    IDevice device = _deviceService.CreateNewDeviceWithImport(blankDevice.Config, emiConfigToImport ?? new EmiConfig { Config = deviceToImportFrom.Config }, authorizationResult.AuthorizationType, out var wirelessDevicesWithNewType);

                    if(device != null)
                    {
                        string migrateDevicesTypes = null;
                        // Each changed device becomes one line of "Name TypeAndSerialNumber",
                        // joined with "\n"; with no such devices the text stays null.
                        if (wirelessDevicesWithNewType.Count > 0)
                        {
                            var typesList = new List<string>();
                            foreach (var d in wirelessDevicesWithNewType)
                            {
                                typesList.Add($"{d.Name} {d.TypeAndSerialNumber}");
                            }

                            migrateDevicesTypes = string.Join("\n", typesList.ToArray());
                        }

                        string[] messages = { deviceToImportFrom.Type.ToString(), migrateDevicesTypes };
                        // The dialog gets the source device type and the changed-device text, and
                        // the await holds back loading until the user closes it.
                        ConfirmationDialogViewModel viewModel = DialogAssistant.AskUser(DialogType.ImportedConfiguration, messages);
                        await _navigationService.Navigate<DialogResult>(viewModel);
                    }

                    // With a null device this call publishes nothing, and the migration still ends
                    // by returning true.
                    this.SetLoadedConfiguration(device, true);

                    device = null;
                }
                catch (Exception e)
                {
                    //something wrong, abort migration
                    _logger.Error($"Cannot migrate configuration {e}");
                    await this.ErrorInfoDialog(Resource.Migration, Resource.MigrationFailed);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The dialog view model comes from the IoC container, is flagged as an error with no
        /// connection button, and the await lasts until the dialog's navigation task completes.
        /// </summary>
        private async Task ErrorInfoDialog(string title, string message)
        {
            var dialogViewModel = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            dialogViewModel.Title = title;
            dialogViewModel.InfoMessage = message;
            dialogViewModel.IsError = true;
            dialogViewModel.DisplayConnectionButton = false;

            await _navigationService.Navigate(dialogViewModel);
        }

        /// <summary>
        /// The groups are synced first, because the group comparisons below rely on each param
        /// carrying the group it has in the base device. Detector, user and smart-device changes
        /// are only worked out when both devices are TALROLOR; otherwise they stay false.
        /// </summary>
        public WhatWasChangedModel GetWhatWasChanged(IDevice baseDevice, IDevice currentDevice)
        {
            // This mutates currentDevice: its params take the groups of matching params in
            // baseDevice before any comparison runs.
            this.SyncParamGroups(baseDevice, currentDevice);


            bool detectorsGroupChanged = false;
            bool usersGroupChanged = false;
            bool smartDevicesChanged = false;
            if (baseDevice is ITalrolorDevice baseTalrolorDevice)
            {
                if (currentDevice is ITalrolorDevice currentTalrolorDevice)
                {
                    detectorsGroupChanged = currentDevice != null && this.DetectorsGroupWasChanged(baseTalrolorDevice, currentTalrolorDevice);
                    usersGroupChanged = currentDevice != null && this.UsersGroupWasChanged(baseTalrolorDevice, currentTalrolorDevice);
                    smartDevicesChanged = currentDevice != null && this.SmartDevicesChanged(baseTalrolorDevice, currentTalrolorDevice);
                }
            }

            // Unlike the three flags above, this runs for any pair of device types.
            var SystemConfigurationChanged = currentDevice != null && this.SystemConfigurationWasChanged(baseDevice, currentDevice);

            return new WhatWasChangedModel()
            {
                DetectorsGroup = detectorsGroupChanged,
                SystemConfiguration = SystemConfigurationChanged,
                UsersGroup = usersGroupChanged,
                SmartDevices = smartDevicesChanged
            };
        }

        /// <summary>
        /// Copies each param's Group from baseDevice onto the param in currentDevice with the same
        /// type and index; params with no match keep their group. Keys take the form
        /// "&lt;ParamType&gt;.&lt;Index&gt;", so a param with index 5 under type X is keyed "X.5".
        /// </summary>
        private void SyncParamGroups(IDevice baseDevice, IDevice currentDevice)
        {
            // cloned device has initially all ParamGroups set to 'configuration'
            // so we sync them from current device i.e. device from memory where it was supplied from server

            // short hash to avoid for() {for(){}}. this approach will need O(2N) instead of O(n²)
            Dictionary<string, Param> hashParams = new Dictionary<string, Param>();

            // 1. iterate on basedevice params and save group on memory
            foreach (ParamType paramType in Enum.GetValues(typeof(ParamType)))
            {
                foreach (var param in baseDevice.Config.GetParams(paramType).Params)
                {
                    string paramKey = String.Format("{0}.{1}", paramType, param.Index);
                    // The indexer assignment never throws on a duplicate key; if baseDevice has
                    // two params with the same type and index, the later one's group wins.
                    hashParams[paramKey] = param;
                }
            }

            // 2.iterate again to set original groups
            foreach (ParamType paramType in Enum.GetValues(typeof(ParamType)))
            {
                var paramsCollection = currentDevice.Config.GetParams(paramType);
                // The params are copied out before Clear, because the loop below re-adds them into
                // the same collection; they are re-added in their original order.
                var array = paramsCollection.Params.ToArray();
                paramsCollection.Params.Clear();

                foreach (var param in array)
                {
                    string paramKey = String.Format("{0}.{1}", paramType, param.Index);
                    if (hashParams.ContainsKey(paramKey))
                    {
                        param.Group = hashParams[paramKey].Group;
                    }                    
                    paramsCollection.Params.Add(param);
                }
            }
        }

        /// <summary>
        /// Makes an independent copy by round-tripping the config through memory-map serialization,
        /// so later edits to the clone do not touch backupConfig.
        /// </summary>
        public Application.Core.Domain.MemoryMap.Config GetConfigClone(Application.Core.Domain.MemoryMap.Config backupConfig)
        {
            var bytes = _memoryMapService.Serialize(backupConfig, 0);
            return _memoryMapService.Deserialize(bytes, false, DeviceType.None);
        }

        /// <summary>
        /// Different counts settle the answer without the element comparison; otherwise any element
        /// DifferenceWith reports counts as a change and its number is logged.
        /// </summary>
        private bool SmartDevicesChanged(ITalrolorDevice firstDevice, ITalrolorDevice secondDevice)
        {
            if (firstDevice.SmartDevices.Count != secondDevice.SmartDevices.Count)
            {
                return true;
            }

            var smartDevicesChanged = firstDevice.SmartDevices.DifferenceWith(secondDevice.SmartDevices);
            if (smartDevicesChanged.Any())
            {
                _logger.Warn($"Differences: {smartDevicesChanged.Count()}");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks run cheapest first and stop at the first difference: input and output counts,
        /// then element differences, then params in the DevicesWithZone group. The group check
        /// relies on SyncParamGroups having run first.
        /// </summary>
        private bool DetectorsGroupWasChanged(ITalrolorDevice firstDevice, ITalrolorDevice secondDevice)
        {
            //WirelessInputs
            if (firstDevice.WirelessInputs.Count != secondDevice.WirelessInputs.Count)
            {
                return true;
            }

            //WirelessOutputs
            if (firstDevice.WirelessOutputs.Count != secondDevice.WirelessOutputs.Count)
            {
                return true;
            }

            var wirelessInputsChanged = firstDevice.WirelessInputs.DifferenceWith(secondDevice.WirelessInputs);
            if (wirelessInputsChanged.Any())
            {
                _logger.Warn($"Differences: {wirelessInputsChanged.Count()}");
                return true;
            }

            var wirelessOutputsChanged = firstDevice.WirelessOutputs.DifferenceWith(secondDevice.WirelessOutputs);
            if (wirelessOutputsChanged.Any())
            {
                _logger.Warn($"Differences: {wirelessOutputsChanged.Count()}");
                return true;
            }

            //DetectorsParameters
            if (!firstDevice.Config.ParamsGroupMatches(secondDevice.Config, ParamGroup.DevicesWithZone))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Users, remote controllers and smart tags are compared first by count and then element by
        /// element, stopping at the first difference. Params in the Users group are checked last,
        /// and that check relies on groups synced by SyncParamGroups.
        /// </summary>
        private bool UsersGroupWasChanged(ITalrolorDevice firstDevice, ITalrolorDevice secondDevice)
        {
            //Users
            if (firstDevice.Users.Count != secondDevice.Users.Count)
            {
                return true;
            }

            //RemoteControllers
            if (firstDevice.RemoteControllers.Count != secondDevice.RemoteControllers.Count)
            {
                return true;
            }

            //SmartTags
            if (firstDevice.SmartTags.Count != secondDevice.SmartTags.Count)
            {
                return true;
            }

            // Remote controllers are compared before users, and each difference found is logged
            // with its count before returning true.
            var userDifferences = firstDevice.RemoteControllers.DifferenceWith(secondDevice.RemoteControllers);
            if (userDifferences.Any())
            {
                _logger.Warn($"Differences: {userDifferences.Count()}");
                return true;
            }

            var remoteControllersChanged = firstDevice.Users.DifferenceWith(secondDevice.Users);
            if (remoteControllersChanged.Any())
            {
                _logger.Warn($"Differences: {remoteControllersChanged.Count()}");
                return true;
            }

            var smartTagsChanged = firstDevice.SmartTags.DifferenceWith(secondDevice.SmartTags);
            if (smartTagsChanged.Any())
            {
                _logger.Warn($"Differences: {smartTagsChanged.Count()}");
                return true;
            }

            //UsersParameters
            if (!firstDevice.Config.ParamsGroupMatches(secondDevice.Config, ParamGroup.Users))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Monitoring events are compared only between two TALROLOR devices. The System param group is
        /// compared for every device type.
        /// </summary>
        private bool SystemConfigurationWasChanged(IDevice firstDevice, IDevice secondDevice)
        {
            if (firstDevice is ITalrolorDevice firstTalrolorDevice)
            {
                if (secondDevice is ITalrolorDevice secondTalrolorDevice)
                {
                    // Any element DifferenceWith reports between the two event lists counts as a
                    // system change, without logging.
                    var monitoringEventsChanged = firstTalrolorDevice.MonitoringEvents.Events.DifferenceWith(secondTalrolorDevice.MonitoringEvents.Events);
                    if (monitoringEventsChanged.Any())
                    {
                        return true;
                    }
                }
            }

            // Reached for every device pair; the Settings group check is the only system
            // comparison for devices that are not both ITalrolorDevice.
            if (!firstDevice.Config.ParamsGroupMatches(secondDevice.Config, ParamGroup.Settings))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When the file still carries its device family's default service code, Installer access
        /// is granted without a dialog. Otherwise the access dialog gets the EmiConfig, and its
        /// result, possibly null when dismissed, is returned as is.
        /// </summary>
        private async Task<AccessToEmiFileResult> CheckCode(EmiConfig emiConfig)
        {
            var deviceType = _deviceService.GetDeviceType(emiConfig.Config);
            // The default device is built only to test which interface the file's device type
            // implements, which decides the param type the service code is read from.
            var defaultDevice = _deviceService.CreateNewDevice(deviceType);

            if ((defaultDevice is ITalrolorDevice && _memoryMapService.GetParam<TalrolorServiceCode>(emiConfig.Config).Value == VALNOTEC.Config.Two.Core.Utils.Constants.DefaultTalrolorCode)
                || (defaultDevice is ITransmitterDevice && _memoryMapService.GetParam<TransmitterServiceCode>(emiConfig.Config).Value == VALNOTEC.Config.Two.Core.Utils.Constants.DefaultTransmitterCode))
            {
                return new AccessToEmiFileResult { AuthorizationType = AuthorizationType.Installer, IsCorrectCode = true };
            }

            var viewModel = Mvx.IoCProvider.IoCConstruct<AccessToEmiFileDialogViewModel>();
            viewModel.Title = Resource.AccessToFile;
            return await _navigationService.Navigate<EmiConfig, AccessToEmiFileResult>(viewModel, emiConfig);
        }

        /// <summary>
        /// The installer code is tested before the service code, so if both are equal the installer
        /// role wins. For a device that is neither TALROLOR nor transmitter both codes stay empty, and
        /// then an empty code matches as Installer.
        /// </summary>
        public AccessToEmiFileResult AccessToEmiFromCode(string code, EmiConfig emiConfig)
        {
            // The device type comes from the file's config, and a default device of that type is
            // created only to decide which code params to read.
            var deviceType = _deviceService.GetDeviceType(emiConfig.Config);
            var defaultDevice = _deviceService.CreateNewDevice(deviceType);

            string serviceCode = string.Empty;
            string installerCode = string.Empty;

            if (defaultDevice is ITalrolorDevice)
            {
                serviceCode = _memoryMapService.GetParam<TalrolorServiceCode>(emiConfig.Config).Value;
                installerCode = _memoryMapService.GetParam<TalrolorInstallerCode>(emiConfig.Config).Value;
            }
            else if (defaultDevice is ITransmitterDevice)
            {
                serviceCode = _memoryMapService.GetParam<TransmitterServiceCode>(emiConfig.Config).Value;
                installerCode = _memoryMapService.GetParam<TransmitterInstallerCode>(emiConfig.Config).Value;
            }

            AccessToEmiFileResult result = null;

            // Plain string equality is ordinal and case-sensitive. For a device of neither family
            // both codes stay empty strings, so a null code matches neither.
            if (code == installerCode)
            {
                result = new AccessToEmiFileResult { IsCorrectCode = true, AuthorizationType = AuthorizationType.Installer };
            }
            else if (code == serviceCode)
            {
                result = new AccessToEmiFileResult { IsCorrectCode = true, AuthorizationType = AuthorizationType.Installer };
            }
            else
            {
                // A mismatch returns a result rather than null, with IsCorrectCode false and
                // Unspecified access, which makes CheckEmiAuthorizationType discard the code and
                // fall back to CheckCode.
                result = new AccessToEmiFileResult { IsCorrectCode = false, AuthorizationType = AuthorizationType.Unspecified };
            }

            return result;
        }
    }
}
