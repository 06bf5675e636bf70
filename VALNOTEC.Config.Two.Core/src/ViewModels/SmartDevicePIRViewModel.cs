/*
 * Shows a PIR device as two list items: a checkable basic-state item in the parameters group and
 * an alarm label in the status group. The constructor builds and places both items once.
 * Initialize and later refreshes copy the device's values into them through UpdateViewWith.
 * SaveParameters writes only the checkbox back to the domain device.
 */
using Application.Core.DataContext;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;


namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmartDevicePIRViewModel : SmartDeviceViewModel
    {
        /// <summary>
        /// Mirrors BasicState: any nonzero byte shows as checked.
        /// </summary>
        private readonly CheckableListItemModel _basicState;
        private readonly LabelInlineListItemModel _alarmState;

        public SmartDevicePIRViewModel(IDataContext context, ISmartDeviceService smartDeviceService, IAppConfigurationService appConfigurationService)
            : base(context, smartDeviceService, appConfigurationService)
        {
            _basicState = new CheckableListItemModel {Text=Resource.Violation};
            _alarmState = new LabelInlineListItemModel {Header = Resource.Alarm, Text = Resource.Tamper};

            InitializeGroups();
            AddActions();
        }

        private void InitializeGroups()
        {
            ParametersGroup.Items.Add(_basicState);

            StatusOptionsGroup.Items.Add(_alarmState);
        }

        private void AddActions()
        {

        }

        public override void Initialize(SmartDeviceObservable smartDevice)
        {
            base.Initialize(smartDevice);

            UpdateViewWith(smartDevice);
        }

        protected override void UpdateViewWith(SmartDeviceObservable smartDevice)
        {
            base.UpdateViewWith(smartDevice);

#pragma warning disable 0184
            // For any other observable type, both items keep their previous values after the base
            // refresh.
            if (!(smartDevice is SmartDevicePIRObservable smartDevicePir))
                return;
#pragma warning restore 0184

            _basicState.Checked = smartDevicePir.BasicState != 0;
            // Only zero counts as off; every nonzero AlarmState shows the tamper text.
            _alarmState.Text = smartDevicePir.AlarmState == 0 ? Resource.Off : Resource.Tamper;
        }

        protected override void SaveParameters()
        {
            base.SaveParameters();

            // If the base device is another type, nothing more is written, though the base save
            // has already run.
            var device = SmartDevice.BaseDevice as Application.Core.Domain.SmartDevices.SmartDevicePIR;
            if (device == null)
                return;

            // Unchecked maps to 0 and checked to 255, so a stored value of 1 reads back as checked
            // but is saved as 255.
            device.BasicState = _basicState.Checked? (byte)255: (byte)0;
        }
    }
}
