/*
 * Bindable SMS notification for a transmitter: a phone number plus a list of selected monitoring
 * events, each paired with its custom message. The caption shows how many entries the list holds,
 * and replacing the list raises a change for it too. Adding to or removing from the current list
 * goes through no setter, so this model raises no caption change for it.
 */
using System.Collections.Generic;
using Application.Core.Resources;
using Application.Core.Domain.Device.Events;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Sms;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
	public class TransmitterSmsNotificationModel : MvxNotifyPropertyChanged, IListItem
	{
        string _phoneNumber;
        IList<SelectedEventModel> _selectedEvents;

        /// <summary>
        /// Reads SelectedEvents.Count, so the list must not be null. The constructor starts it
        /// empty, which gives a count of 0.
        /// </summary>
        public string EventsGroupsText => $"{Resource.SelectedEvents} ({SelectedEvents.Count})";

        public string IconResourceName => "MessageAlertOutline";

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty (ref _phoneNumber, value);
        }

        public IList<SelectedEventModel> SelectedEvents
        {
            get => _selectedEvents;
            set
            {
                SetProperty(ref _selectedEvents, value);
                RaisePropertyChanged (() => EventsGroupsText);
            }
        }

        public string ToSearchString() => PhoneNumber + ": " + EventsGroupsText;

        public TransmitterSmsNotificationModel()
        {
            SelectedEvents = new List<SelectedEventModel>();
        }

        /// <summary>
        /// One selected monitoring event paired with its custom message model.
        /// </summary>
        public class SelectedEventModel
        {
            public MonitoringEventBase Event { get; set; }
		   public SmsCustomMessageModel Message { get; set; }
		}
	}
}
