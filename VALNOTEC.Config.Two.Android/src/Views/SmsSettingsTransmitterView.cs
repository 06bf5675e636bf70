/*
 * Builds the transmitter SMS settings screen as an MvvmCross fragment. After the base class
 * creates the view, OnCreateView caches each list group's header and its two button bars, sets
 * localized texts, then wires the plain groups through Functions.InitGroup and four list groups
 * (SMS forwards, authorized phone numbers, SMS notifications, custom SMS messages) to RecyclerView
 * adapters. Every list group follows one pattern: an adapter filled from a view model collection,
 * a PropertyChanged handler that reloads it, a long-click callback that swaps the header to its
 * selecting buttons, and a removal callback passed to the view model. Handlers and returned
 * button-event pairs are kept in fields so OnDestroy can detach them, and a collapsible advanced
 * section tracks its open state in _isAdvancedExpanded.
 */
using Application.Core.Resources;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Widget;
using Android.App;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// Hosts this fragment inside MainViewModel's content_frame container, with false and
    /// MvxPopBackStack.Inclusive passed as the presentation's back stack settings.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false, MvxPopBackStack.Inclusive)]
    public class SmsSettingsTransmitterView : BaseFragment<SmsSettingsTransmitterViewModel>
    {
        /// <summary>
        /// Each handler is stored so the exact same delegate instance can be removed from
        /// ViewModel.PropertyChanged in OnDestroy; a new lambda written there would not match, and
        /// the subscription would stay.
        /// </summary>
        private PropertyChangedEventHandler _viewModelChangedSmsForwardsEventHandler;
        private PropertyChangedEventHandler _viewModelChangedSmsNotificationsEventHandler;
        private PropertyChangedEventHandler _viewModelChangedAuthorizedPhoneNumbersEventHandler;
        private PropertyChangedEventHandler _viewModelChangedSmsMessagesCustomEventHandler;

        /// <summary>
        /// View and handler pairs returned by Functions.InitBasicGroupSelectingButtons, kept only
        /// to be handed back to OnDestroyBasicGroupSelectingButtons.
        /// </summary>
        private ICollection<(View, EventHandler)> _smsNotificationsGroupEvents;
        private View _smsNotifiactionHeader;
        private View _smsNotificationsSelectingButtons;
        private View _smsNotificationsStandardButtons;

        private ICollection<(View, EventHandler)> _smsForwardGroupEvents;
        private View _smsForwardHeader;
        private View _smsForwardSelectingButtons;
        private View _smsForwardStandardButtons;
        
        private ICollection<(View, EventHandler)> _authorizedPhoneNumberGroupEvents;
        private View _authorizedPhoneNumberHeader;
        private View _authorizedPhoneNumberSelectingButtons;
        private View _authorizedPhoneNumberStandardButtons;

        private ICollection<(View, EventHandler)> _smsMessagesCustomGroupEvents;
        private View _smsMessagesCustomHeader;
        private View _smsMessagesCustomSelectingButtons;
        private View _smsMessagesCustomStandardButtons;
        
        /// <summary>
        /// Starts false, so the advanced section is collapsed when the view is first built; each
        /// tap on its header flips it.
        /// </summary>
        private bool _isAdvancedExpanded;

        protected override int FragmentId => Resource.Layout.SmsSettingsTransmitterFragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Each header is found in the whole view, but its selectingButtons and standardButtons
            // children are searched within that header, because all four headers reuse the same
            // child ids; a search on view would return the same match for every group.
            _smsNotifiactionHeader = view.FindViewById(Resource.Id.smsNotificationsHeader);
            _smsNotificationsSelectingButtons = _smsNotifiactionHeader.FindViewById(Resource.Id.selectingButtons);
            _smsNotificationsStandardButtons = _smsNotifiactionHeader.FindViewById(Resource.Id.standardButtons);

            _smsForwardHeader = view.FindViewById(Resource.Id.smsForwardsHeader);
            _smsForwardSelectingButtons = _smsForwardHeader.FindViewById(Resource.Id.selectingButtons);
            _smsForwardStandardButtons = _smsForwardHeader.FindViewById(Resource.Id.standardButtons);
            
            _authorizedPhoneNumberHeader = view.FindViewById(Resource.Id.authorizedPhoneNumbersHeader);
            _authorizedPhoneNumberSelectingButtons = _authorizedPhoneNumberHeader.FindViewById(Resource.Id.selectingButtons);
            _authorizedPhoneNumberStandardButtons = _authorizedPhoneNumberHeader.FindViewById(Resource.Id.standardButtons);

            _smsMessagesCustomHeader = view.FindViewById(Resource.Id.smsMessagesCustomHeader);
            _smsMessagesCustomSelectingButtons = _smsMessagesCustomHeader.FindViewById(Resource.Id.selectingButtons);
            _smsMessagesCustomStandardButtons = _smsMessagesCustomHeader.FindViewById(Resource.Id.standardButtons);

            // The header fields must be set before InitGroups, because the long-click callbacks
            // read them and the headers are passed straight to InitBasicGroupSelectingButtons.
            InitLocale(view);

            InitGroups(view);

            return view;
        }

        #region init
        private void InitGroups(View view)
        {
            // One Functions.InitGroup call per non-list group binds it to its header id;
            // StatusMessagesGroup is bound again to a second header inside InitAdvancedOptions.
            Functions.InitGroup(Activity, view, ViewModel.OptionsGroup, Resource.Id.optionsHeader);
            Functions.InitGroup(Activity, view, ViewModel.ValidityPeriodGroup, Resource.Id.validityPeriodHeader);
            Functions.InitGroup(Activity, view, ViewModel.LimitsGroup, Resource.Id.limitsHeader);
            Functions.InitGroup(Activity, view, ViewModel.StatusMessagesGroup, Resource.Id.statusMessagesHeader);
            InitSmsForwardsGroup(view);
            InitAuthorizedPhoneNumbersGroup(view);
            InitSmsNotificationsGroup(view);
            InitAdvancedOptions(view);
        }

        /// <summary>
        /// Long-clicking an item shows this header's selecting buttons and hides its standard ones,
        /// and the handler below refills the adapter whenever the view model reports
        /// SmsNotifications as changed.
        /// </summary>
        private void InitSmsNotificationsGroup(View view)
        {
            var sDivider = new DividerItemDecoration(Activity);

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.smsNotificationsRecyclerView);
            void itemLongClick(RecyclerView recyclerView)
            {
                _smsNotificationsSelectingButtons.Visibility = ViewStates.Visible;
                _smsNotificationsStandardButtons.Visibility = ViewStates.Gone;
            }

            var adapter = new SmsNotificationAdapter(ViewModel.EditSmsNotificationCommand, recyclerView, itemLongClick);
            // This adapter gets a new List<object> built from the collection, so each reload hands
            // it a snapshot rather than the view model's collection itself.
            adapter.ChangeCollection(ViewModel.SmsNotifications.Cast<object>().ToList());

            recyclerView.AddItemDecoration(sDivider);
            recyclerView.SetAdapter(adapter);
            // Vertical and not reversed, so the first item of the collection is drawn at the top.
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            recyclerView.SetLayoutManager(layoutManager);

            _viewModelChangedSmsNotificationsEventHandler = (sender, args) =>
            {
                // PropertyChanged fires for every view model property, so the name check stops
                // unrelated changes from reloading this list; only a notification naming
                // SmsNotifications refreshes it.
                if (args.PropertyName == nameof(ViewModel.SmsNotifications))
                {
                    adapter.ChangeCollection(ViewModel.SmsNotifications.Cast<object>().ToList());
                }
            };

            ViewModel.PropertyChanged += _viewModelChangedSmsNotificationsEventHandler;

            // The lambda receives items from the group's selecting buttons and forwards them to
            // the view model's removal member; the returned pairs are kept for OnDestroy.
            _smsNotificationsGroupEvents = Functions.InitBasicGroupSelectingButtons(adapter, _smsNotifiactionHeader,
                items =>
                {
                    ViewModel.RemoveSmsNotificationsCommand(items);
                });
        }

        private void InitAuthorizedPhoneNumbersGroup(View view)
        {
            var sDivider = new DividerItemDecoration(Activity);

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.authorizedPhoneNumbersRecyclerView);
            void itemLongClick(RecyclerView recyclerView)
            {
                _authorizedPhoneNumberSelectingButtons.Visibility = ViewStates.Visible;
                _authorizedPhoneNumberStandardButtons.Visibility = ViewStates.Gone;
            }

            var adapter = new AuthorizedPhoneNumbersAdapter(ViewModel.EditAuthorizedPhoneNumberCommand, recyclerView, itemLongClick);
            // The first fill uses Add, while later reloads go through ChangeCollection; both take
            // the view model collection directly, without the object-list copy the notifications
            // group makes.
            adapter.Add(ViewModel.AuthorizedPhoneNumbers);

            recyclerView.AddItemDecoration(sDivider);
            recyclerView.SetAdapter(adapter);
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);

            recyclerView.SetLayoutManager(layoutManager);

            _viewModelChangedAuthorizedPhoneNumbersEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.AuthorizedPhoneNumbers))
                {
                    adapter.ChangeCollection(ViewModel.AuthorizedPhoneNumbers);
                }
            };

            ViewModel.PropertyChanged += _viewModelChangedAuthorizedPhoneNumbersEventHandler;
           
            _authorizedPhoneNumberGroupEvents = Functions.InitBasicGroupSelectingButtons(adapter, _authorizedPhoneNumberHeader,
                items =>
                {
                    ViewModel.RemoveAuthorizedPhonesAsyncCommand(items);
                });
        }

        /// <summary>
        /// Same pattern as the phone number group, applied to SmsForwards and the forwards header
        /// fields.
        /// </summary>
        private void InitSmsForwardsGroup(View view)
        {
            var sDivider = new DividerItemDecoration(Activity);

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.smsForwardsRecyclerView);
            
            void itemLongClick(RecyclerView recyclerView)
            {
                _smsForwardSelectingButtons.Visibility = ViewStates.Visible;
                _smsForwardStandardButtons.Visibility = ViewStates.Gone;
            }

            var adapter = new SmsForwardsAdapter(ViewModel.EditSmsForwardCommand, recyclerView, itemLongClick);
            adapter.Add(ViewModel.SmsForwards);

            recyclerView.AddItemDecoration(sDivider);
            recyclerView.SetAdapter(adapter);
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);

            recyclerView.SetLayoutManager(layoutManager);

            _viewModelChangedSmsForwardsEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.SmsForwards))
                {
                    adapter.ChangeCollection(ViewModel.SmsForwards);
                }
            };

            ViewModel.PropertyChanged += _viewModelChangedSmsForwardsEventHandler;
          
            _smsForwardGroupEvents = Functions.InitBasicGroupSelectingButtons(adapter, _smsForwardHeader,
                items =>
                {
                    ViewModel.RemoveSmsForwardAsyncCommand(items);
                });
        }

        /// <summary>
        /// A tap on advancedHeader toggles _isAdvancedExpanded and reapplies the visibility, and
        /// the custom messages list is built inside the section.
        /// </summary>
        private void InitAdvancedOptions(View view)
        {
            Functions.InitGroup(Activity, view, ViewModel.StatusMessagesGroup, Resource.Id.attachedStatusMessagesHeader);
            
            view.FindViewById<LinearLayout>(Resource.Id.advancedHeader).Click += (sender, e) =>
            {
                _isAdvancedExpanded = !_isAdvancedExpanded;
                ExpanderStateChanged(view);
            };
            
            // Applied once right away so the starting state, collapsed because the flag begins
            // false, is shown before any tap.
            ExpanderStateChanged(view);
            
             InitSmsCustomMessages(view);
        }

        /// <summary>
        /// Unlike the forwards and phone number groups, this adapter is filled through
        /// ChangeCollection from the first call onward.
        /// </summary>
        private void InitSmsCustomMessages(View view)
        {
            var sDivider = new DividerItemDecoration(Activity);

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.smsMessagesCustomRecyclerView);

            void itemLongClick(RecyclerView recyclerView)
            {
                _smsMessagesCustomSelectingButtons.Visibility = ViewStates.Visible;
                _smsMessagesCustomStandardButtons.Visibility = ViewStates.Gone;
            }

            var adapter = new SmsCustomMessageAdapter(ViewModel.EditSmsMessageCustomCommand, recyclerView, itemLongClick);
            adapter.ChangeCollection(ViewModel.SmsMessagesCustom);

            recyclerView.AddItemDecoration(sDivider);
            recyclerView.SetAdapter(adapter);

            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);

            recyclerView.SetLayoutManager(layoutManager);

            _viewModelChangedSmsMessagesCustomEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.SmsMessagesCustom))
                {
                    adapter.ChangeCollection(ViewModel.SmsMessagesCustom);
                }
            };

            ViewModel.PropertyChanged += _viewModelChangedSmsMessagesCustomEventHandler;

            _smsMessagesCustomGroupEvents = Functions.InitBasicGroupSelectingButtons(adapter, _smsMessagesCustomHeader,
                items =>
                {
                    ViewModel.RemoveSmsMessageCustomCommand(items);
                });
        }
        #endregion

        /// <summary>
        /// Looks up the container and both arrows again on every call and sets them from the flag.
        /// Example: after one tap the flag is true, so the container and arrowUp become Visible and
        /// arrowDown Gone; a second tap reverses all three. Gone rather than Invisible means the
        /// collapsed container takes no layout space.
        /// </summary>
        private void ExpanderStateChanged(View view)
        {
            var container = view.FindViewById<LinearLayout>(Resource.Id.advancedContainer);
            var arrowUp = view.FindViewById<ImageView>(Resource.Id.arrowUp);
            var arrowDown = view.FindViewById<ImageView> (Resource.Id.arrowDown);

            container.Visibility = _isAdvancedExpanded ? ViewStates.Visible : ViewStates.Gone;
            arrowUp.Visibility = _isAdvancedExpanded ? ViewStates.Visible : ViewStates.Gone;
            arrowDown.Visibility = _isAdvancedExpanded ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Fills texts at runtime from Application.Core.Resources: four empty-list labels, the
        /// onBoardStatementForwards text, and the tooltip of three plus containers.
        /// </summary>
        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.optionsEmptyList).Text = Application.Core.Resources.Resource.EmptyList;
            view.FindViewById<TextView>(Resource.Id.smsForwardsEmptyList).Text = Application.Core.Resources.Resource.EmptyList;
            view.FindViewById<TextView>(Resource.Id.smsNotificationsEmptyList).Text = Application.Core.Resources.Resource.EmptyList;
            view.FindViewById<TextView>(Resource.Id.smsMessagesCustomEmptyList).Text = Application.Core.Resources.Resource.EmptyList;
            view.FindViewById<TextView>(Resource.Id.onBoardStatementForwards).Text = Application.Core.Resources.Resource.SmsNotifications;

            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.authorizedPhoneNumbersPlusContainer), Application.Core.Resources.Resource.Add);
            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.smsForwardsPlusContainer), Application.Core.Resources.Resource.Add);
            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.smsMessagesCustomPlusContainer), Application.Core.Resources.Resource.Add);
        }

        /// <summary>
        /// Undoes the wiring from OnCreateView. Removing the four handlers stops the view model,
        /// whose event holds a reference to each one, from calling into this fragment's adapters
        /// after destruction. Each group's button pairs go back to
        /// Functions.OnDestroyBasicGroupSelectingButtons.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            ViewModel.PropertyChanged -= _viewModelChangedSmsForwardsEventHandler;
            ViewModel.PropertyChanged -= _viewModelChangedAuthorizedPhoneNumbersEventHandler;
            ViewModel.PropertyChanged -= _viewModelChangedSmsNotificationsEventHandler;
            ViewModel.PropertyChanged -= _viewModelChangedSmsMessagesCustomEventHandler;

            Functions.OnDestroyBasicGroupSelectingButtons(_smsNotificationsGroupEvents);

            Functions.OnDestroyBasicGroupSelectingButtons(_smsForwardGroupEvents);

            Functions.OnDestroyBasicGroupSelectingButtons(_authorizedPhoneNumberGroupEvents);

            Functions.OnDestroyBasicGroupSelectingButtons(_smsMessagesCustomGroupEvents);
        }
    }
}
