/*
 * Runs a dialog that pairs a phone number with a chosen custom SMS message for each device
 * monitoring event that supports SMS notification. Prepare builds a tree of expander groups from
 * the device's monitoring event groups, with one combo box per such event offering "none" followed
 * by the given messages, and drops groups that end up empty. InitWith stores an existing
 * notification whose selections are applied while the tree is built, so it must run before Prepare
 * to take effect; it also relabels the button to Save. AddCommand walks the tree recursively and
 * returns the phone number with every event whose combo box holds a message.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AddTransmitterSmsNotificationDialogViewModel
        : BaseDialogViewModel<IList<SmsCustomMessageModel>, TransmitterSmsNotificationModel>
    {
        private IList<ListItemModel> _phoneNumberGroup;
        private IList<ListItemModel> _eventsGroup;
        private bool _isValid;

        /// <summary>
        /// Holds the combo boxes that already had a message selected when the tree was built, so
        /// their parent expanders' summaries can be refreshed once building is done.
        /// </summary>
        private List<ComboBoxListItemModel> _comboBoxesWithActions;

        private readonly PhoneNumberListItemModel _phoneNumber;

        private readonly IDataContext _context;

        public IList<ListItemModel> PhoneNumberGroup
        {
            get => _phoneNumberGroup;
            set => SetProperty(ref _phoneNumberGroup, value);
        }

        public IList<ListItemModel> EventsGroup
        {
            get => _eventsGroup;
            set => SetProperty(ref _eventsGroup, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public string AddButtonText { get; set; }

        /// <summary>
        /// Null when adding a new notification; when set, AddSubGroupsAndEvents preselects its
        /// saved messages.
        /// </summary>
        private TransmitterSmsNotificationModel _basedOn;

        private MonitoringHelper _monitoringHelper;

        /// <summary>
        /// The messages passed in become the choices of every event combo box, after a leading
        /// "none" entry.
        /// </summary>
        /// <summary>
        /// The phone number box is built once; the caller sets the title and, when editing, fills
        /// the dialog before navigating.
        /// </summary>
        public AddTransmitterSmsNotificationDialogViewModel(IDataContext context)
        {
            _context = context;
            _phoneNumber = new PhoneNumberListItemModel(15) { Text = Resource.PhoneNumber, Hint = Resource.EnterPhoneNumber };
            _comboBoxesWithActions = new List<ComboBoxListItemModel>();
            AddButtonText = Resource.Add;
        }

        public override void Prepare(IList<SmsCustomMessageModel> messages)
        {
            // The helper must exist before the tree is built, because AddSubGroupsAndEvents uses
            // it to name each event.
            _monitoringHelper = new MonitoringHelper(_context.ObservableDevice);

            // Clearing drops combo boxes left from an earlier Prepare, so they do not get summary
            // refreshes for a tree that has been replaced.
            _comboBoxesWithActions.Clear();

            EventsGroup = new List<ListItemModel>();

            var monitoringEventGroups = _context.ObservableDevice.MonitoringEventGroups;
            foreach (var monitoringEventGroup in monitoringEventGroups)
            {
                var mainGroup = new GroupExpanderListItemModel
                {
                    Id = (int)monitoringEventGroup.Id,
                    Text = monitoringEventGroup.Name,
                    Info = monitoringEventGroup.Description
                };

                AddSubGroupsAndEvents(mainGroup, monitoringEventGroup, messages);

                // A top-level group is shown only if it holds at least one SMS event or one
                // non-empty subgroup.
                if (mainGroup.Items.Count > 0)
                {
                    EventsGroup.Add(mainGroup);
                }
            }

            // Parent summaries are refreshed only after the whole tree exists, because each combo
            // box is linked to its parent before that parent is added to its own group.
            foreach (var comboBoxWithAction in _comboBoxesWithActions)
            {
                UpdateParentExtraInfo(comboBoxWithAction);
            }
        }

        public void InitWith(TransmitterSmsNotificationModel parameter)
        {
            _basedOn = parameter;

            _phoneNumber.Value = parameter.PhoneNumber;
            // Validity is taken straight from the restored number, because the change action that
            // normally sets it is attached later in Initialize.
            IsValid = Functions.IsPhoneNumber(_phoneNumber.Value);

            AddButtonText = Resource.Save;
        }

        public override Task Initialize()
        {
            InitializeGroups();
            AddActions();

            return base.Initialize();
        }

        private void InitializeGroups()
        {
            PhoneNumberGroup = new List<ListItemModel>
            {
                _phoneNumber
            };
        }

        private void AddActions()
        {
            // Only the phone number decides validity, so a notification with no events chosen can
            // still be confirmed.
            _phoneNumber.ChangeStateAction = () => IsValid = Functions.IsPhoneNumber(_phoneNumber.Value);
        }

        public async void AddCommand()
        {
            var selectedEvents = new List<TransmitterSmsNotificationModel.SelectedEventModel>();
            // EventsGroup holds only top-level expanders, and each one is descended into
            // recursively.
            foreach (var groupExpander in EventsGroup.OfType<GroupExpanderListItemModel>())
            {
                AddSelectedEvents(groupExpander, selectedEvents);
            }

            await CloseCommand(new TransmitterSmsNotificationModel
            {
                PhoneNumber = _phoneNumber.Value,
                SelectedEvents = selectedEvents
            });
        }

        private void AddSelectedEvents(GroupExpanderListItemModel group,
            List<TransmitterSmsNotificationModel.SelectedEventModel> selectedEvents)
        {
            foreach (var listItemModel in group.Items)
            {
                if (listItemModel is GroupExpanderListItemModel subGroup)
                {
                    AddSelectedEvents(subGroup, selectedEvents);
                }
                else if (listItemModel is ComboBoxListItemModel comboBoxWithAction)
                {
                    // The leading "none" entry is a string, so it fails this type test and that
                    // event is left out of the result.
                    if (comboBoxWithAction.SelectedItem is SmsCustomMessageModel message)
                    {
                        selectedEvents.Add(new TransmitterSmsNotificationModel.SelectedEventModel
                        {
                            Event = comboBoxWithAction.ExtraData as MonitoringEventBase,
                            Message = message
                        });
                    }
                }
            }
        }

        private void AddSubGroupsAndEvents(ListItemModel mainGroup,
            Application.Core.Models.MonitoringEventGroupModel monitoringEventGroup,
            IList<SmsCustomMessageModel> messages)
        {
            // Subgroups are built first, depth first, so within a group they are listed before
            // that group's own events.
            foreach (var subGroup in monitoringEventGroup.SubGroups)
            {
                var groupExpanderListItemModel = new GroupExpanderListItemModel
                {
                    Id = (int)subGroup.Id,
                    Text = subGroup.Name,
                    IsVisible = true,
                    IsVisibleExpanded = true,
                    Parent = mainGroup
                };

                AddSubGroupsAndEvents(groupExpanderListItemModel, subGroup, messages);

                if (groupExpanderListItemModel.Items.Count > 0)
                {
                    mainGroup.Items.Add(groupExpanderListItemModel);
                }
            }

            var events = monitoringEventGroup.MonitoringEvents;
            foreach (var monitoringEvent in events)
            {
                // Events not flagged for SMS notification get no combo box and are never part of
                // the result.
                if (monitoringEvent.IsSmsNotificationEvent)
                {
                    var name = _monitoringHelper.GetMonitoringEventControlName(monitoringEvent, false, out _);
                    var comboBoxWithAction = new ComboBoxMonitoringItemModel
                    {
                        Id = (int)monitoringEvent.DeviceEvent.Id,
                        Text = name,
                        ExtraData = monitoringEvent.DeviceEvent,
                        Parent = mainGroup
                    };

                    // Every change of selection refreshes the parent expander's summary, not just
                    // the changes on preselected boxes.
                    comboBoxWithAction.ChangeStateActionWithCaller += UpdateParentExtraInfo;
                    // "None" sits at index 0 and the messages follow in their given order, so with
                    // messages A and B, A is index 1 and B is index 2, and any index above 0 means
                    // a message is chosen.
                    comboBoxWithAction.ComboBoxItems = new List<object>
                    {
                        Resource.None
                    };

                    foreach (var message in messages)
                    {
                        comboBoxWithAction.ComboBoxItems.Add(message);
                    }

                    if (_basedOn != null)
                    {
                        // Saved events are matched with Equals on the device event; the first
                        // match wins, and its stored message is assigned exactly as saved.
                        var selectedEventModel = _basedOn.SelectedEvents.FirstOrDefault(e
                            => e.Event.Equals(monitoringEvent.DeviceEvent));
                        if (selectedEventModel != null)
                        {
                            comboBoxWithAction.SelectedItem = selectedEventModel.Message;
                        }
                    }

                    mainGroup.Items.Add(comboBoxWithAction);

                    // Only boxes that already hold a message after preselection are recorded for
                    // the summary refresh at the end of Prepare.
                    if (comboBoxWithAction.SelectedIndex > 0)
                    {
                        _comboBoxesWithActions.Add(comboBoxWithAction);
                    }
                }
            }
        }

        private void UpdateParentExtraInfo(ListItemModel sender)
        {
            // The predicate treats a combo box as set only when its index is past the "none"
            // entry.
            WindowHelper.Expander.UpdateParentExtraInfo(sender, cb => cb.SelectedIndex > 0);
        }
    }
}
