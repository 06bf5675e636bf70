/*
 * Edits a dimmer smart device through three controls: an on/off switch, a level slider from 1 to
 * 99 percent, and a change-time slider from 0 to 255. The constructor adds them to
 * ParametersGroup. Initialize loads values from the observable first and then attaches a
 * MultiswitchAction as the switch's ExtraData, which the switch and level handlers keep in sync.
 * SaveParameters copies the control values back into the SmartDeviceDimmer.
 */
using Application.Core.DataContext;
using Application.Core.Domain.SmartDevices;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ViewModels {
    public class SmartDeviceDimmerViewModel : SmartDeviceViewModel {
        private readonly CheckableListItemModel _basicState;
        private readonly SliderListItemModel _dimmerLevel;
        private readonly SliderListItemModel _dimmerChangeTime;

        public SmartDeviceDimmerViewModel(IDataContext context, ISmartDeviceService smartDeviceService, IAppConfigurationService appConfigurationService) : base(context, smartDeviceService, appConfigurationService) {
            _basicState = new CheckableListItemModel {Text = Resource.DimmerLight};
            _dimmerLevel = new SliderListItemModel {
                Text = Resource.DimmerLevel,
                Min = 1,
                Max = 99,
                SmallChange = 1,
                LargeChange = 10,
                Sufix = Resource.UnitPercentSufix,
            };
            _dimmerChangeTime = new SliderListItemModel {
                Text = Resource.ChangeTime,
                Min = 0,
                Max = 255,
                SmallChange = 1,
                LargeChange = 10,
            };
            InitializeGroups();
            AddActions();
        }

        private void InitializeGroups() {
            ParametersGroup.Items.Add(_basicState);
            ParametersGroup.Items.Add(_dimmerLevel);
            ParametersGroup.Items.Add(_dimmerChangeTime);
        }

        private void AddActions() {
        }

        public override void Initialize(SmartDeviceObservable smartDevice) {
            base.Initialize(smartDevice);
            UpdateViewWith(smartDevice);
            // Built after UpdateViewWith so Node, TurnOn and LevelPercent start from the loaded
            // values rather than the control defaults.
            _basicState.ExtraData = new MultiswitchAction {Node = (byte) smartDevice.Node, TurnOn = _basicState.Checked, LevelPercent = (int) _dimmerLevel.Value};
            _basicState.ChangeStateAction = () => { ((MultiswitchAction) _basicState.ExtraData).TurnOn = _basicState.Checked; };
            _dimmerLevel.ChangeStateAction = () => { ((MultiswitchAction) _basicState.ExtraData).LevelPercent = (int) _dimmerLevel.Value; };
        }

        protected override void UpdateViewWith(SmartDeviceObservable smartDevice) {
            base.UpdateViewWith(smartDevice);
            if (!(smartDevice is SmartDeviceDimmerObservable dimmerObservable)) {
                return;
            }

            _dimmerLevel.Value = dimmerObservable.DimmerLevel;
            // Any nonzero state counts as on; SaveParameters writes 255 or 0. For example, a
            // loaded 99 shows as checked and is saved back as 255.
            _basicState.Checked = dimmerObservable.BasicState != 0;
            // Hidden by default and shown, with its value loaded, only when the device reports
            // IsDimmerTimeAvailable.
            _dimmerChangeTime.IsVisible = false;
            if ((SmartDevice.BaseDevice as SmartDeviceDimmer)?.IsDimmerTimeAvailable == true) {
                _dimmerChangeTime.IsVisible = true;
                _dimmerChangeTime.Value = dimmerObservable.DimmerTime;
            }
        }

        protected override void SaveParameters() {
            base.SaveParameters();
            // For any other device type only the base parameters are saved.
            if (!(SmartDevice.BaseDevice is SmartDeviceDimmer dimmer)) {
                return;
            }

            dimmer.BasicState = _basicState.Checked ? 255 : 0;
            // The slider value is truncated to an int, so 42.7 is stored as 42.
            dimmer.DimmerLevel = (int) _dimmerLevel.Value;
            // Written only when the time is available, so a hidden slider leaves the stored time
            // untouched.
            if ((SmartDevice.BaseDevice as SmartDeviceDimmer)?.IsDimmerTimeAvailable == true) {
                dimmer.DimmerTime = (int) _dimmerChangeTime.Value;
            }
        }
    }
}
