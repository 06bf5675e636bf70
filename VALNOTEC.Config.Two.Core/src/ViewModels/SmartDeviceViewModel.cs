/*
 * Backs the editing screen for one smart device, with its name, its zone or output line assignment
 * and its advanced parameters shown as sliders. The constructor builds the groups and a
 * placeholder device, and Initialize must then bind the real observable. ViewAppearing rebuilds
 * the zone and output combo lists from the current context. SaveParameters copies the name and
 * slider values into BaseDevice before a basic write or a context update. The read and write
 * commands run through dialog view models resolved from the IoC container and report success with
 * a snackbar.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmartDeviceViewModel : BaseViewModel, ISearchViewModel, IContextUpdater
    {
        /// <summary>
        /// Passed as the last argument to StartReadSmartDevice by ReadDeviceCommand, while
        /// ReadDeviceAdvancedCommand passes parameter ids instead and leaves this argument out.
        /// </summary>
        private const int ReadSmartDeviceBasicParams = 1;

        /// <summary>
        /// Each group's Items list is replaced by InitializeGroups, and the advanced group's list
        /// is replaced again by Initialize.
        /// </summary>
        private GroupListItemModel _generalOptionsGroup = new GroupListItemModel {Text = Resource.Details};
        private GroupListItemModel _parametersGroup = new GroupListItemModel {Text = Resource.Parameters};
        private GroupListItemModel _statusOptionsGroup = new GroupListItemModel {Text = Resource.Status};
        private GroupListItemModel _advancedOptionsGroup = new GroupListItemModel {Text = Resource.AdvancedParameters};

        public GroupListItemModel GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => SetProperty(ref _generalOptionsGroup, value);
        }
        
        public GroupListItemModel ParametersGroup 
        {
            get => _parametersGroup;
            set => SetProperty(ref _parametersGroup, value);
        }
        
        public GroupListItemModel StatusOptionsGroup
        {
            get => _statusOptionsGroup;
            set => SetProperty(ref _statusOptionsGroup, value);
        }
        
        public GroupListItemModel AdvancedOptionsGroup
        {
            get => _advancedOptionsGroup;
            set => SetProperty(ref _advancedOptionsGroup, value);
        }
        
        /// <summary>
        /// Each combo list starts with Resource.None followed by 1-based line numbers, and a
        /// selection is mapped back to a 0-based LineIn or LineOut, with -1 for None.
        /// </summary>
        private readonly ComboBoxListItemModel _zoneNumber = new ComboBoxListItemModel {Text = Resource.ZoneNumber};
        private readonly ComboBoxListItemModel _outputNumber = new ComboBoxListItemModel {Text = Resource.Output};
        private readonly TextListItemModel _name = new TextListItemModel(31) {Text = Resource.Name};
        private SmartDeviceObservable _smartDevice;
        public SmartDeviceObservable SmartDevice
        {
            get => _smartDevice;
            set => SetProperty(ref _smartDevice, value);
        }

        /// <summary>
        /// Built anew on each access from the current advanced group items, so it follows the
        /// sliders Initialize last created, in the same order as SmartDevice.AdvancedParameters.
        /// </summary>
        private IList<SliderListItemModel> AdvancedControls =>
                this.AdvancedOptionsGroup.Items.OfType<SliderListItemModel>().ToList();
        
        /// <summary>
        /// Keeps only enabled sliders, which are the ones made from parameters that are not
        /// read-only, so the order matches the filtered parameter array that
        /// WriteDeviceAdvancedCommand sends alongside.
        /// </summary>
        private IList<uint> AdvancedControlsWriteValues =>
                 AdvancedControls.Where(s => s.IsEnabled).Select(s => (uint)s.Value).ToList();

        protected bool noActions;
        protected readonly IDataContext _context;
        private readonly ISmartDeviceService _smartDeviceService;
        private readonly IAppConfigurationService _appConfigurationService;

        /// <summary>
        /// Reads SmartDevice, which holds the placeholder observable from the constructor until
        /// Initialize or ReadDeviceCommand replaces it.
        /// </summary>
        public override string Title => SmartDevice.DisplayNameFull;

        public double? Infinity => double.NaN;

        /// <summary>
        /// The groups must exist before AddActions wires the name item, and SmartDevice gets a
        /// placeholder so that Title and Search have an object to read before Initialize runs.
        /// </summary>
        public SmartDeviceViewModel(
            IDataContext context,
            ISmartDeviceService smartDeviceService,
            IAppConfigurationService appConfigurationService)
        {
            _context = context;
            _smartDeviceService = smartDeviceService;
            _appConfigurationService = appConfigurationService;

            InitializeGroups();
            AddActions();

            SmartDevice = new SmartDeviceObservable();
        }

        /// <summary>
        /// The general group holds only the name field, and the other three groups start empty.
        /// </summary>
        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _name
            };

            ParametersGroup.Items = new List<ListItemModel>();
            StatusOptionsGroup.Items = new List<ListItemModel>();
            AdvancedOptionsGroup.Items = new List<ListItemModel>();
        }

        /// <summary>
        /// Registers both groups and five technical-information lines with SearchAssistant, each
        /// labelled with the device Name or, when Name is null or empty, its DisplayName.
        /// </summary>
        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup, message.SearchText,
                string.IsNullOrEmpty(SmartDevice.Name) ? SmartDevice.DisplayName : SmartDevice.Name, this);

            SearchAssistant.AddGroup(sender, _parametersGroup, searchedElementGroup, message.SearchText,
                string.IsNullOrEmpty(SmartDevice.Name) ? SmartDevice.DisplayName : SmartDevice.Name, this);

            SearchAssistant.AddSearchElement(sender, Resource.TechnicalInformation,
                $"{Resource.ProductID}: {SmartDevice.SerialNumber}", searchedElementGroup, message.SearchText,
                string.IsNullOrEmpty(SmartDevice.Name) ? SmartDevice.DisplayName : SmartDevice.Name, this);

            SearchAssistant.AddSearchElement(sender, Resource.TechnicalInformation,
                Resource.ProductTypeID + ": " + SmartDevice.TypeIdText, searchedElementGroup, message.SearchText,
                string.IsNullOrEmpty(SmartDevice.Name) ? SmartDevice.DisplayName : SmartDevice.Name, this);

            SearchAssistant.AddSearchElement(sender, Resource.TechnicalInformation,
                Resource.Manufacturer + ": " + SmartDevice.ManufacturerText, searchedElementGroup, message.SearchText,
                string.IsNullOrEmpty(SmartDevice.Name) ? SmartDevice.DisplayName : SmartDevice.Name, this);

            SearchAssistant.AddSearchElement(sender, Resource.TechnicalInformation,
                $"{Resource.NodeNumber}: {SmartDevice.Node}", searchedElementGroup, message.SearchText,
                string.IsNullOrEmpty(SmartDevice.Name) ? SmartDevice.DisplayName : SmartDevice.Name, this);

            SearchAssistant.AddSearchElement(sender, Resource.TechnicalInformation,
                Resource.DeviceClass + ": " + SmartDevice.Class.EnumDescriptionToString(), searchedElementGroup,
                message.SearchText, string.IsNullOrEmpty(SmartDevice.Name) ? SmartDevice.DisplayName : SmartDevice.Name,
                this);
        }

        private void AddActions()
        {
            // Edits go straight into the observable, and BaseDevice.Name only receives the value
            // later in SaveParameters.
            _name.ChangeStateAction = () => SmartDevice.Name = _name.Value;
        }

        /// <summary>
        /// ExtraData keeps the source parameter so that ReadDeviceAdvancedCommand can find this
        /// slider again by equality, and IsEnabled follows the read-only flag, which
        /// AdvancedControlsWriteValues filters on. LargeChange is a tenth of MaxValue.
        /// </summary>
        private SliderListItemModel SliderControlFromParameter(SmartDeviceAdvancedParameter parameter)
        {
            var slider = new SliderListItemModelTwoRows
            {
                Text = parameter.Name,
                Info = parameter.Info,
                IsEnabled = !parameter.IsReadOnly,
                Min = parameter.MinValue,
                Max = parameter.MaxValue,
                Value = parameter.Value,
                SmallChange = 1,
                LargeChange = parameter.MaxValue / 10,
                ExtraData = parameter
            };

            return slider;
        }

        /// <summary>
        /// Clears the device's input and output line assignment to -1 on every call, so the combo
        /// lists built on the next ViewAppearing select None.
        /// </summary>
        public virtual void Initialize(SmartDeviceObservable smartDevice)
        {
            SmartDevice = smartDevice;

            if (SmartDevice.BaseDevice is ISmartDeviceInput smartInput)
            {
                smartInput.LineIn = -1;
            }

            if (SmartDevice.BaseDevice is ISmartDeviceOutput smartOutput)
            {
                smartOutput.LineOut = -1;
            }

            this._name.Value = smartDevice.Name;
            this._name.Hint = smartDevice.DisplayName;

            // The sliders are built from parameter metadata, then their values are overwritten by
            // index from the raw BaseDevice.AdvancedParameters list. Entry i of both lists must
            // describe the same parameter, and the raw list must be at least as long as the slider
            // list.
            this.AdvancedOptionsGroup.Items = SmartDevice.AdvancedParameters.Select(p => SliderControlFromParameter(p)).ToList<ListItemModel>();
            for (var i = 0; i < this.AdvancedOptionsGroup.Items.Count; i++)
                (this.AdvancedOptionsGroup.Items[i] as SliderListItemModel).Value = SmartDevice.BaseDevice.AdvancedParameters[i];
        }

        /// <summary>
        /// Both lists depend on which lines the other devices in the context occupy, so they are
        /// rebuilt each time the view appears.
        /// </summary>
        public override void ViewAppearing()
        {
            UpdateZoneNumberList();
            UpdateOutputNumberList();
        }

        /// <summary>
        /// Turns the combo selection into LineIn: a selected 3 gives LineIn 2, and None gives -1.
        /// Nothing happens for a non-input device, an empty list or no selection, and the value is
        /// only assigned when it differs.
        /// </summary>
        private void UpdateZoneNumber()
        {
            if (!(SmartDevice.BaseDevice is ISmartDeviceInput smartInput))
                return;

            if (_zoneNumber.ComboBoxItems.Count == 0 || _zoneNumber.SelectedItemObservable == null)
                return;
            
            var val = _zoneNumber.SelectedItemObservable.ToString() == Resource.None
                ? -1
                : (int) _zoneNumber.SelectedItemObservable - 1;
            
            if (smartInput.LineIn != val)
                smartInput.LineIn = val;
        }

        /// <summary>
        /// Tries each 0-based line below Counts.Zones and offers it only when something already
        /// sits there: a wireless input with that Id, a wireless output whose device Number
        /// matches, a wired input, another smart input, or this device itself. With 4 zones, a
        /// single wired input on Id 1 and LineIn -1, the items are None and 2.
        /// </summary>
        private void UpdateZoneNumberList()
        {
            if (!(SmartDevice.BaseDevice is ISmartDeviceInput smartInput))
            {
                _zoneNumber.IsVisible = false;
                return;
            }

            _zoneNumber.IsVisible = true;
            var maxNumberOfZones = _context.ObservableDevice.Counts.Zones;
            var possibleZoneNumbers = new List<object>(maxNumberOfZones) {Resource.None};
            for (var i = 0; i < maxNumberOfZones; i++)
            {
                var inputExists = _context.ObservableDevice.WirelessInputs.Any(el => el.Id == i);
                
                var wirelessOutputExists = _context.ObservableDevice.WirelessOutputs.Any(
                    el => el.WirelessDevice.Number == i);
                
                var wireInputExists = _context.ObservableDevice.WiredInputs.Any(
                    el => el.Id == i);

                var smartInputExists = _context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>().Any(
                    el => el.LineIn == i);

                var smartSelfZone = smartInput.LineIn == i;
                
                if ( inputExists || wirelessOutputExists ||
                       wireInputExists || smartInputExists ||
                       smartSelfZone)
                {
                    possibleZoneNumbers.Add(i + 1);
                }
            }

            // Removing the handler before adding it back keeps it attached exactly once, even
            // though this method runs on every ViewAppearing.
            _zoneNumber.ChangeStateAction -= UpdateZoneNumber;
            _zoneNumber.ComboBoxItems = possibleZoneNumbers;
            _zoneNumber.ChangeStateAction += UpdateZoneNumber;
            if (smartInput.LineIn >= 0)
            {
                // Returns null when LineIn is at or beyond the zone count, since that line is then
                // never added to the list.
                _zoneNumber.SelectedItem =
                    _zoneNumber.ComboBoxItems.Skip(1).FirstOrDefault(o => (int) o == smartInput.LineIn + 1);
                // First element represents "None", so the index is + 1 LineIn value
            }
            else
            {
                // With a negative LineIn the first entry, None, is selected.
                _zoneNumber.SelectedItem = _zoneNumber.ComboBoxItems.First();
            }
        }

        /// <summary>
        /// Mirrors UpdateZoneNumber for outputs: a selected 2 gives LineOut 1, and None gives -1.
        /// </summary>
        private void UpdateOutputNumber()
        {
            if (!(SmartDevice.BaseDevice is ISmartDeviceOutput smartOutput))
                return;

            if (_outputNumber.ComboBoxItems.Count == 0 || _outputNumber.SelectedItemObservable == null)
                return;
            
            var val = _outputNumber.SelectedItemObservable.ToString() == Resource.None
                ? -1
                : (int) _outputNumber.SelectedItemObservable - 1;
            
            if (smartOutput.LineOut != val)
                smartOutput.LineOut = val;
        }

        private void UpdateOutputNumberList()
        {
            var device = SmartDevice.BaseDevice;
            if (!(device is ISmartDeviceOutput smartOutput))
            {
                _outputNumber.IsVisible = false;
                return;
            }

            _outputNumber.IsVisible = true;

            var context = _context.ObservableDevice;
            var maxNumberOfOutput = context.Counts.WirelessOutputs + context.Counts.WiredOutputs;
            var possibleOutputNumbers = new List<object>(maxNumberOfOutput) {Resource.None};
            for (var i = 0; i < maxNumberOfOutput; i++)
            {
                // Wireless and wired outputs are both matched by Id against the same 0-based line
                // number.
                var talrolorWlOutputExists = _context.ObservableDevice.WirelessOutputs.Any(el => el.Id == i);
                var talrolorWirOutputExists = _context.ObservableDevice.WiredOutputs.Any(el => el.Id == i);
                var smartOutputExits = _context.ObservableDevice.SmartDevices.OfType<ISmartDeviceOutput>().Any(
                    el => el.LineOut == i);
                var smartSelfOutput = smartOutput.LineOut == i;
                
                if ( talrolorWlOutputExists || talrolorWirOutputExists || smartOutputExits || smartSelfOutput)
                {
                    possibleOutputNumbers.Add(i + 1);
                }
            }

            // As in the zone list, the handler is detached and reattached so it stays registered
            // only once.
            _outputNumber.ChangeStateAction -= UpdateOutputNumber;
            _outputNumber.ComboBoxItems = possibleOutputNumbers;
            _outputNumber.ChangeStateAction += UpdateOutputNumber;
            if (smartOutput.LineOut >= 0)
            {
                // Returns null when LineOut lies outside the combined output range.
                _outputNumber.SelectedItem =
                    _outputNumber.ComboBoxItems.Skip(1).FirstOrDefault(o => (int) o == smartOutput.LineOut + 1);
                // First element represents "None", so the index is + 1 LineOut value
            }
            else
            {
                _outputNumber.SelectedItem = _outputNumber.ComboBoxItems.First();
            }
        }

        /// <summary>
        /// Only the name field is refreshed here, and subclasses can override this to refresh more.
        /// </summary>
        protected virtual void UpdateViewWith(SmartDeviceObservable smartDevice)
        {
            _name.Value = smartDevice.Name;
        }

        /// <summary>
        /// Runs before the basic write and before UpdateContext. It copies every slider value,
        /// read-only ones included, in group order, which is the order Initialize reads them by
        /// index.
        /// </summary>
        protected virtual void SaveParameters()
        {
            SmartDevice.BaseDevice.Name = SmartDevice.Name;

            SmartDevice.BaseDevice.AdvancedParameters = AdvancedOptionsGroup.Items.OfType<SliderListItemModel>().Select(s => (uint)s.Value).ToList();
        }

        /// <summary>
        /// Saves the view state into BaseDevice, builds the write sections from it and awaits the
        /// write dialog, showing a snackbar only when the dialog returns true.
        /// </summary>
        public async void WriteDeviceCommand()
        {
            SaveParameters();
            var data = _smartDeviceService.GetWriteSections(SmartDevice.BaseDevice);
            var vm = Mvx.IoCProvider.IoCConstruct<WriteConfigurationDialogViewModel>();
            vm.SmartDeviceSections = data;
            var result = await vm.StartWriteSmartDeviceCommand();

            if (result) _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(Resource.DeviceParametersWereWrittenSuccessfully)));
        }

        /// <summary>
        /// Aborts with an error dialog on an OSM server connection, and returns silently when the
        /// service gives no sections. It does not call SaveParameters, so
        /// BaseDevice.AdvancedParameters stays as it was.
        /// </summary>
        public async void WriteDeviceAdvancedCommand()
        {
            if (CheckForOSMConnection()) return;

            var data = _smartDeviceService.GetWriteSectionsAdvanced(SmartDevice.BaseDevice, SmartDevice.AdvancedParameters.Where(p => !p.IsReadOnly).ToArray(), AdvancedControlsWriteValues);
            if (data == null) return;

            var vm = Mvx.IoCProvider.IoCConstruct<WriteConfigurationDialogViewModel>();
            vm.SmartDeviceSections = data;
            var result = await vm.StartWriteSmartDeviceCommand();

            if (result) _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(Resource.DeviceParametersWereWrittenSuccessfully)));
        }

        /// <summary>
        /// Reads the basic parameters by serial number and returns with no message when no sections
        /// come back or the first one is NotSuccessful.
        /// </summary>
        public async void ReadDeviceCommand()
        {
            var vm = Mvx.IoCProvider.IoCConstruct<ReadConfigurationViewModel>();
            var data = await vm.StartReadSmartDevice((uint)SmartDevice.SerialNumber, null, ReadSmartDeviceBasicParams);
            if (!data.Any() || data.First().Type == SectionType.NotSuccessful)
            {
                return;
            }

            _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(Resource.DeviceParametersWereReadSuccessfully)));

            // The rebuilt device's Class decides which observable wraps it, and Unknown or any
            // unlisted class falls back to the base observable.
            var readSmartDevice = _smartDeviceService.CreateSmartDeviceFromSections(data);

            switch (readSmartDevice.Class)
            {
                case SmartDeviceClass.DoorWindow:
                    SmartDevice =
                        new SmartDeviceDoorWindowObservable(readSmartDevice as SmartDeviceDoorWindow);
                    break;
                case SmartDeviceClass.Thermostat:
                    SmartDevice = new SmartDeviceThermostatObservable(readSmartDevice as SmartDeviceThermostat);
                    break;
                case SmartDeviceClass.Wallplug:
                    SmartDevice = new SmartDeviceWallplugObservable(readSmartDevice as SmartDeviceWallplug);
                    break;
                case SmartDeviceClass.Dimmer:
                    SmartDevice = new SmartDeviceDimmerObservable(readSmartDevice as SmartDeviceDimmer);
                    break;
                case SmartDeviceClass.PIR:
                    SmartDevice = new SmartDevicePIRObservable(readSmartDevice as SmartDevicePIR);
                    break;
                case SmartDeviceClass.Unknown:
                default:
                    SmartDevice = new SmartDeviceObservable(readSmartDevice);
                    break;
            }

            // Only UpdateViewWith runs after the replacement, so the name field is refreshed while
            // the advanced sliders stay as Initialize built them.
            UpdateViewWith(SmartDevice);
        }

        /// <summary>
        /// Asks for every known parameter id, then copies each returned advanced-parameter value
        /// into the slider whose ExtraData equals the matching known parameter. Returned values
        /// with no matching parameter or slider are ignored.
        /// </summary>
        public async void ReadDeviceAdvancedCommand()
        {
            if (CheckForOSMConnection()) return;

            var deviceParamIds = SmartDevice.AdvancedParameters.Select(p => p.Id).ToArray();

            var vm = Mvx.IoCProvider.IoCConstruct<ReadConfigurationViewModel>();
            var data = await vm.StartReadSmartDevice((uint)SmartDevice.SerialNumber, deviceParamIds);
            if (!data.Any() || data.First().Type == SectionType.NotSuccessful)
            {
                return;
            }

            foreach (var value in data.Where(s => s.Type == SectionType.Z_WAVE_AdvancedParameter))
            {
                var readParamFromPacket = _smartDeviceService.SectionValueToAdvancedParameter(value, SmartDevice.BaseDevice);

                var matchedParamInDevice = SmartDevice.AdvancedParameters.FirstOrDefault(p => readParamFromPacket.MatchesParameterWithKnownType(p));

                if (matchedParamInDevice != null)
                {
                    var sliderQuery = AdvancedControls.FirstOrDefault(c => matchedParamInDevice.Equals(c.ExtraData));

                    if (sliderQuery != null)
                        sliderQuery.Value = readParamFromPacket.Value;
                }
            }
            // Shown after the loop even when no returned value matched a slider.
            _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(Resource.DeviceParametersWereReadSuccessfully)));

        }

        /// <summary>
        /// The subscriber performs the removal, and the callback it receives closes this view.
        /// </summary>
        public void Remove()
        {
            _messenger.Publish(new RemoveSmartDeviceMessage(this, SmartDevice, async () => await CloseCommand()));
        }

        /// <summary>
        /// Always saves the view state into BaseDevice, but only a Talrolor device gets that
        /// BaseDevice added to its SmartDevices list.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            SaveParameters();
            if (device is ITalrolorDevice talrolorDevice)
                talrolorDevice.SmartDevices.Add(SmartDevice.BaseDevice);
        }

        /// <summary>
        /// Returns true after showing an error when the app uses an OSM server connection, so each
        /// advanced command stops before reading or writing.
        /// </summary>
        private bool CheckForOSMConnection()
        {
            if (_appConfigurationService.GetConnectionType() != ConnectionType.OsmServer) return false;

            ShowErrorDialog(Resource.SmartActionOsmServerConnectionNotSupported);
            return true;
        }

        /// <summary>
        /// Shows a modal error under the smart devices title, and by default it also shows the
        /// connection button.
        /// </summary>
        private void ShowErrorDialog(string message, bool displayConnection = true)
        {
            var info = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
            info.Title = Resource.SmartDevices;
            info.InfoMessage = message;
            info.IsError = true;
            info.DisplayConnectionButton = displayConnection;
            _navigationService.Navigate(info);
        }
    }
}
