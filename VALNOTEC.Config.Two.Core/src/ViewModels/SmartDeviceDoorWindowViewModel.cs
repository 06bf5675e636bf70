/*
 * Shows the read-only violation and alarm status of a door/window sensor as two inline labels in
 * StatusOptionsGroup. UpdateViewWith rewrites the label texts from the observable, and saving adds
 * nothing beyond the base class.
 */
using Application.Core.DataContext;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ViewModels {
    public class SmartDeviceDoorWindowViewModel : SmartDeviceViewModel {
        private readonly LabelInlineListItemModel _basicState;
        private readonly LabelInlineListItemModel _alarmState;


        public SmartDeviceDoorWindowViewModel(IDataContext context, ISmartDeviceService smartDeviceService, IAppConfigurationService appConfigurationService) : base(context, smartDeviceService, appConfigurationService) {
            // The initial texts stay on screen until UpdateViewWith sees a door/window observable.
            _basicState = new LabelInlineListItemModel {
                Header = Resource.Violation,
                Text = Resource.Yes,
            };
            _alarmState = new LabelInlineListItemModel {
                Header = Resource.Alarm,
                Text = Resource.Tamper,
            };
            InitializeGroups();
            AddActions();
        }

        private void InitializeGroups() {
            StatusOptionsGroup.Items.Add(_basicState);
            StatusOptionsGroup.Items.Add(_alarmState);
        }

        private void AddActions() {
        }

        public override void Initialize(SmartDeviceObservable smartDevice) {
            base.Initialize(smartDevice);
            UpdateViewWith(smartDevice);
        }

        protected override void UpdateViewWith(SmartDeviceObservable smartDevice) {
            base.UpdateViewWith(smartDevice);
            // Any other observable type leaves both labels as they were.
            if (!(smartDevice is SmartDeviceDoorWindowObservable doorWindowObservable)) {
                return;
            }

            // Zero maps to No and any other value to Yes; the alarm label maps zero to Off and
            // anything else to Tamper.
            _basicState.Text = doorWindowObservable.BasicState == 0 ? Resource.No1 : Resource.Yes;
            _alarmState.Text = doorWindowObservable.AlarmState == 0 ? Resource.Off : Resource.Tamper;
        }

        protected override void SaveParameters() {
            base.SaveParameters();
        }
    }
}
