/*
 * Holds one SMS notification target for data binding: a phone number and a selection of device
 * events, plus a caption built from the number of selected events. Replacing the selection also
 * raises a change for the caption, so bound views refresh. The search string joins the phone
 * number and the caption.
 */
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.Models;
using Application.Core.Domain.Device.Events;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Sms;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmsNotificationModel : MvxNotifyPropertyChanged, ISmsNotification, IListItem
    {
        private string _phoneNumber;
        private DeviceEventsSelectionList _eventsState = new DeviceEventsSelectionList();

        /// <summary>
        /// Example: with three selected events this gives the localized label followed by "(3)".
        /// </summary>
        public string EventsGroupsText => $"{Resource.SelectedEvents} ({EventsState.SelectedEventsCount})";

        public string IconResourceName => "MessageAlertOutline";

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }

        public DeviceEventsSelectionList EventsState
        {
            get => _eventsState;
            set
            {
                SetProperty(ref _eventsState, value);
                // EventsGroupsText is computed, so its change must be raised by hand here. Edits
                // made inside the current selection object do not pass through this setter, so
                // this class raises no caption change for them.
                RaisePropertyChanged(() => EventsGroupsText);
            }
        }

        public string ToSearchString() => PhoneNumber + ": " + EventsGroupsText;
    }
}
