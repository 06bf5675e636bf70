/*
 * Shows one on/off parameter for a wall plug: an Active checkbox filled from the device's basic
 * state whenever the view is initialized or refreshed, and written back to the device as 255 or 0
 * on save. The checkbox also carries a switch action for the device's node, and that action's on
 * flag follows the checkbox.
 */
using Application.Core.DataContext;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmartDeviceWallplugViewModel : SmartDeviceViewModel
    {
        private readonly CheckableListItemModel _basicState;

        public SmartDeviceWallplugViewModel(IDataContext context, ISmartDeviceService smartDeviceService, IAppConfigurationService appConfigurationService) : base(context, smartDeviceService, appConfigurationService)
        {
            _basicState = new CheckableListItemModel { Text = Resource.Active };

            InitializeGroups();
            AddActions();
        }


        private void InitializeGroups()
        {
            ParametersGroup.Items.Add(_basicState);
        }

        private void AddActions()
        {
        }

        public override void Initialize(SmartDeviceObservable smartDevice)
        {
            base.Initialize(smartDevice);

            noActions = true;
            UpdateViewWith(smartDevice);
            noActions = false;
            
            // Built after the view update, so TurnOn starts from the state just read from the
            // device.
            _basicState.ExtraData = new SwitchAction
            {
                Node = (byte)smartDevice.Node,
                TurnOn = _basicState.Checked
            };

            // Keeps the action's TurnOn in step with each later checkbox change; the cast holds
            // because ExtraData was set to a SwitchAction just above.
            _basicState.ChangeStateAction = () =>
            {
                ((SwitchAction)_basicState.ExtraData).TurnOn = _basicState.Checked;
            };
        }

        protected override void UpdateViewWith(SmartDeviceObservable smartDevice)
        {
            base.UpdateViewWith(smartDevice);

            // Other device kinds keep only what the base update set.
            if (!(smartDevice is SmartDeviceWallplugObservable smartDeviceWallplug))
                return;


            noActions = true;
            // Any nonzero state counts as on, so 1 and 255 both check the box.
            _basicState.Checked = smartDeviceWallplug.BasicState != 0;
            noActions = false;
        }

        protected override void SaveParameters()
        {
            base.SaveParameters();

            if (!(SmartDevice.BaseDevice is Application.Core.Domain.SmartDevices.SmartDeviceWallplug device))
                return;

            // On is saved as 255 and off as 0; a device that is not a wall plug is left unchanged.
            device.BasicState = _basicState.Checked ? byte.MaxValue : byte.MinValue;
        }
    }
}
