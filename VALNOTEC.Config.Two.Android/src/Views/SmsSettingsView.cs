/*
 * Shows the SMS settings page as a fragment inside MainViewModel's content frame. It builds three
 * plain groups plus four list groups: notifications, forwards, authorized numbers and custom
 * messages. Each list group follows the same pattern: a RecyclerView with a divider and adapter, a
 * stored PropertyChanged handler that reloads the adapter when its collection property changes,
 * and header selection buttons whose removal lambda goes to a view model command. Header views
 * must be looked up before the groups are built, and OnDestroy detaches the stored handlers and
 * button events.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using static VALNOTEC.Config.Two.Android.Utils.Functions;

namespace VALNOTEC.Config.Two.Android.Views
{
	[MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame)]
	public class SmsSettingsView : BaseFragment<SmsSettingsViewModel>
	{
		/// <summary>
		/// Each handler is kept in a field so it can be unsubscribed before a rebuild and in
		/// OnDestroy; an anonymous lambda could not be removed later.
		/// </summary>
		private PropertyChangedEventHandler _viewModelChangedSmsForwardsEventHandler;
		private PropertyChangedEventHandler _viewModelChangedSmsNotificationsEventHandler;
		private PropertyChangedEventHandler _viewModelChangedAuthorizedPhoneNumbersEventHandler;
		private PropertyChangedEventHandler _viewModelChangedSmsMessagesCustomEventHandler;

		// SmsNotificationsGroup
		private System.Collections.Generic.ICollection<(View, EventHandler)> _smsNotificationsGroupEvents;
		/// <summary>
		/// Header views and their two button layouts for each list group; the closing-selection
		/// callbacks switch between the selection-mode layout and the standard layout.
		/// </summary>
		private View _smsNotifiactionHeader;
		private View _smsNotificationsSelectingButtons;
		private View _smsNotificationsStandardButtons;

		// SmsForwardGroup
		private System.Collections.Generic.ICollection<(View, EventHandler)> _smsForwardGroupEvents;
		private View _smsForwardHeader;
		private View _smsForwardSelectingButtons;
		private View _smsForwardStandardButtons;

		// AuthorizedPhoneNumbersGroup
		private System.Collections.Generic.ICollection<(View, EventHandler)> _authorizedPhoneNumberGroupEvents;
		private View _authorizedPhoneNumberHeader;
		private View _authorizedPhoneNumberSelectingButtons;
		private View _authorizedPhoneNumberStandardButtons;

		// SmsMessagesCustomGroup
		private System.Collections.Generic.ICollection<(View, EventHandler)> _smsMessagesCustomGroupEvents;
		private View _smsMessagesCustomHeader;
		private View _smsMessagesCustomSelectingButtons;
		private View _smsMessagesCustomStandardButtons;

		// AdvancedOptions
		private bool _isAdvancedExpanded = false;

		/// <summary>
		/// Layout resource id this fragment supplies to its base class for inflation.
		/// </summary>
		protected override int FragmentId => Resource.Layout.CSmsSettingsView;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			// The headers and button layouts must be found here, before InitGroups, because the
			// closing callbacks and InitBasicGroupSelectingButtons read these fields. Each header
			// is searched for the same child ids, so each header needs its own copy of both button
			// layouts.
			_smsNotifiactionHeader = view.FindViewById(Resource.Id.SmsReceptionRequestsHeader);
			_smsNotificationsSelectingButtons = _smsNotifiactionHeader.FindViewById(Resource.Id.SelectionModeButtonLayout);
			_smsNotificationsStandardButtons = _smsNotifiactionHeader.FindViewById(Resource.Id.standardButtonLayout);

			_smsForwardHeader = view.FindViewById(Resource.Id.SmsForwardHeader);
			_smsForwardSelectingButtons = _smsForwardHeader.FindViewById(Resource.Id.SelectionModeButtonLayout);
			_smsForwardStandardButtons = _smsForwardHeader.FindViewById(Resource.Id.standardButtonLayout);

			_authorizedPhoneNumberHeader = view.FindViewById(Resource.Id.AuthorizedPhoneNumberHeader);
			_authorizedPhoneNumberSelectingButtons = _authorizedPhoneNumberHeader.FindViewById(Resource.Id.SelectionModeButtonLayout);
			_authorizedPhoneNumberStandardButtons = _authorizedPhoneNumberHeader.FindViewById(Resource.Id.standardButtonLayout);

			_smsMessagesCustomHeader = view.FindViewById(Resource.Id.SmsResponseMessagesHeader);
			_smsMessagesCustomSelectingButtons = _smsMessagesCustomHeader.FindViewById(Resource.Id.SelectionModeButtonLayout);
			_smsMessagesCustomStandardButtons = _smsMessagesCustomHeader.FindViewById(Resource.Id.standardButtonLayout);

			InitLocale(view);
			InitGroups(view);

			return view;
		}

		private void InitGroups(View view)
		{
			// Each plain group is bound into the container with the matching id; the list groups
			// follow, and the advanced section last, since it also creates the custom-message
			// list.
			InitGroup(Activity, view, ViewModel.OptionsGroup, Resource.Id.Options);
			InitGroup(Activity, view, ViewModel.ValidityPeriodGroup, Resource.Id.ValidityPeriod);
			InitGroup(Activity, view, ViewModel.LimitsGroup, Resource.Id.Limits);
			InitSmsForwardsGroup(view);
			InitAuthorizedPhoneNumbersGroup(view);
			InitSmsNotificationsGroup(view);
			InitAdvancedOptions(view);
		}

		private void InitSmsNotificationsGroup(View view)
		{
			var decorator = new Decorators.DividerItemDecoration(Activity);

			var window = view.FindViewById<RecyclerView>(Resource.Id.SmsReceptionRequests);
			// Handed to the adapter; when it runs, it shows the header's selection-mode buttons
			// and hides the standard buttons.
			Action<RecyclerView> closingSelectionModeCallback = (RecyclerView recyclerView) =>
			{
				_smsNotificationsSelectingButtons.Visibility = ViewStates.Visible;
				_smsNotificationsStandardButtons.Visibility = ViewStates.Gone;
			};

			var adapter = new SmsNotificationAdapter(ViewModel.EditSmsNotificationCommand, window, closingSelectionModeCallback);
			// The notifications are cast to object, so this adapter and its selecting buttons work
			// on object rather than a model type.
			adapter.ChangeCollection(ViewModel.SmsNotifications.Cast<object>().ToList());
			window.AddItemDecoration(decorator);
			window.SetAdapter(adapter);

			var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
			window.SetLayoutManager(layoutManager);

			// Removing the previous handler first means that rebuilding the view does not stack a
			// second subscription that updates an outdated adapter.
			ViewModel.PropertyChanged -= _viewModelChangedSmsNotificationsEventHandler;
			_viewModelChangedSmsNotificationsEventHandler = (object sender, PropertyChangedEventArgs args) =>
			{

				// Only a change of the SmsNotifications property itself triggers a reload; the
				// whole list is recast and replaced each time.
				if (args.PropertyName == nameof(ViewModel.SmsNotifications))
				{
					adapter.ChangeCollection(ViewModel.SmsNotifications.Cast<object>().ToList());
				}
			};
			// This subscription lasts until OnDestroy or the next view rebuild, so the adapter keeps receiving updates
			// while the fragment exists.
			ViewModel.PropertyChanged += _viewModelChangedSmsNotificationsEventHandler;

			// The lambda passes the selected items to the view model's remove command; the
			// returned event pairs are kept for OnDestroy.
			_smsNotificationsGroupEvents = Functions.InitBasicGroupSelectingButtons<object>(
				adapter,
				_smsNotifiactionHeader,
				(items) =>
				{
					ViewModel.RemoveSmsNotificationsCommand(items);
				});
		}

		private void InitAuthorizedPhoneNumbersGroup(View view)
		{
			var decorator = new Decorators.DividerItemDecoration(Activity);

			var window = view.FindViewById<RecyclerView>(Resource.Id.AuthorizedPhoneNumberList);
			Action<RecyclerView> closingSelectionModeCallback = (RecyclerView recyclerView) =>
			{
				_authorizedPhoneNumberSelectingButtons.Visibility = ViewStates.Visible;
				_authorizedPhoneNumberStandardButtons.Visibility = ViewStates.Gone;
			};

			var adapter = new AuthorizedPhoneNumbersAdapter(ViewModel.EditAuthorizedPhoneNumberCommand, window, closingSelectionModeCallback);
			// The initial load uses Add, while later changes replace the contents through
			// ChangeCollection.
			adapter.Add(ViewModel.AuthorizedPhoneNumbers);
			window.AddItemDecoration(decorator);
			window.SetAdapter(adapter);

			var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
			window.SetLayoutManager(layoutManager);

			// The same unsubscribe-then-subscribe order as the notifications group prevents
			// duplicate handlers after a rebuild.
			ViewModel.PropertyChanged -= _viewModelChangedAuthorizedPhoneNumbersEventHandler;
			_viewModelChangedAuthorizedPhoneNumbersEventHandler = (object sender, PropertyChangedEventArgs args) =>
			{

				if (args.PropertyName == nameof(ViewModel.AuthorizedPhoneNumbers))
				{
					adapter.ChangeCollection(ViewModel.AuthorizedPhoneNumbers);
				}
			};
			ViewModel.PropertyChanged += _viewModelChangedAuthorizedPhoneNumbersEventHandler;

			// The selection buttons are typed to AuthorizedPhoneNumberModel, so the removal lambda
			// receives the selected models directly.
			_authorizedPhoneNumberGroupEvents = Functions.InitBasicGroupSelectingButtons<AuthorizedPhoneNumberModel>(
				adapter,
				_authorizedPhoneNumberHeader,
				(items) =>
				{
					ViewModel.RemoveAuthorizedPhonesAsyncCommand(items);
				});
		}

		private void InitSmsForwardsGroup(View view)
		{
			var decorator = new Decorators.DividerItemDecoration(Activity);

			var window = view.FindViewById<RecyclerView>(Resource.Id.SmsForwardList);
			Action<RecyclerView> closingSelectionModeCallback = (RecyclerView recyclerView) =>
			{
				_smsForwardSelectingButtons.Visibility = ViewStates.Visible;
				_smsForwardStandardButtons.Visibility = ViewStates.Gone;
			};

			var adapter = new SmsForwardsAdapter(ViewModel.EditSmsForwardCommand, window, closingSelectionModeCallback);
			// As with authorized numbers, the first fill uses Add, and later property changes go
			// through ChangeCollection.
			adapter.Add(ViewModel.SmsForwards);
			window.AddItemDecoration(decorator);
			window.SetAdapter(adapter);

			var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
			window.SetLayoutManager(layoutManager);

			// The handler is swapped before subscribing so that only the newest adapter listens
			// for SmsForwards changes.
			ViewModel.PropertyChanged -= _viewModelChangedSmsForwardsEventHandler;
			_viewModelChangedSmsForwardsEventHandler = (object sender, PropertyChangedEventArgs args) =>
			{

				if (args.PropertyName == nameof(ViewModel.SmsForwards))
				{
					adapter.ChangeCollection(ViewModel.SmsForwards);
				}
			};
			ViewModel.PropertyChanged += _viewModelChangedSmsForwardsEventHandler;

			_smsForwardGroupEvents = Functions.InitBasicGroupSelectingButtons<SmsForwardModel>(
				adapter,
				_smsForwardHeader,
				(items) =>
				{
					ViewModel.RemoveSmsForwardAsyncCommand(items);
				});
		}

		private void InitAdvancedOptions(View view)
		{
			// The SMS events group is bound whether or not the section is expanded; only the
			// custom-messages container is hidden by the expander.
			Functions.InitGroup(Activity, view, ViewModel.SmsEventsGroup, Resource.Id.SmsEvents);

			var layout = view.FindViewById<LinearLayout>(Resource.Id.AdvancedOptionsHeader);
			// Each click flips the flag and reapplies visibility. With the flag starting false,
			// the first click shows the container and the expanded icon and hides the closed icon.
			layout.Click += (object sender, EventArgs e) =>
			{
				_isAdvancedExpanded = !_isAdvancedExpanded;
				ExpanderStateChanged(view);
			};

			// Applies the current flag once at build time, so a fresh fragment starts with the
			// content hidden and the closed icon visible.
			ExpanderStateChanged(view);

			InitSmsCustomMessages(view);
		}

		private void InitSmsCustomMessages(View view)
		{
			var decorator = new Decorators.DividerItemDecoration(Activity);

			var window = view.FindViewById<RecyclerView>(Resource.Id.SmsResponseMessagesList);
			Action<RecyclerView> closingSelectionModeCallback = (RecyclerView recyclerView) =>
			{
				_smsMessagesCustomSelectingButtons.Visibility = ViewStates.Visible;
				_smsMessagesCustomStandardButtons.Visibility = ViewStates.Gone;
			};

			var adapter = new SmsCustomMessageAdapter(ViewModel.EditSmsMessageCustomCommand, window, closingSelectionModeCallback);
			// Unlike forwards and authorized numbers, this list is filled with ChangeCollection
			// from the start.
			adapter.ChangeCollection(ViewModel.SmsMessagesCustom);
			window.AddItemDecoration(decorator);
			window.SetAdapter(adapter);

			var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
			window.SetLayoutManager(layoutManager);

			// Lets the custom-message list follow SmsMessagesCustom changes without leaving the
			// previous build's handler attached.
			ViewModel.PropertyChanged -= _viewModelChangedSmsMessagesCustomEventHandler;
			_viewModelChangedSmsMessagesCustomEventHandler = (object sender, PropertyChangedEventArgs args) =>
			{

				if (args.PropertyName == nameof(ViewModel.SmsMessagesCustom))
				{
					adapter.ChangeCollection(ViewModel.SmsMessagesCustom);
				}
			};
			ViewModel.PropertyChanged += _viewModelChangedSmsMessagesCustomEventHandler;

			// The header lookup for this group happened in OnCreateView, so the header is ready
			// even though this list is created from the advanced-options setup.
			_smsMessagesCustomGroupEvents = Functions.InitBasicGroupSelectingButtons<SmsCustomMessageModel>(
				adapter,
				_smsMessagesCustomHeader,
				(items) =>
				{
					ViewModel.RemoveSmsMessageCustomCommand(items);
				});
		}

		/// <summary>
		/// Looks up the three views on every call and drives them from _isAdvancedExpanded. The two
		/// icons always have opposite visibility, and the content matches the expanded icon.
		/// </summary>
		private void ExpanderStateChanged(View view)
		{
			var content = view.FindViewById<LinearLayout>(Resource.Id.CustomMessagesContainer);
			var iconExpanded = view.FindViewById<ImageView>(Resource.Id.ExpandedIcon);
			var iconClosed = view.FindViewById<ImageView>(Resource.Id.ClosedIcon);

			content.Visibility = _isAdvancedExpanded ? ViewStates.Visible : ViewStates.Gone;
			iconExpanded.Visibility = _isAdvancedExpanded ? ViewStates.Visible : ViewStates.Gone;
			iconClosed.Visibility = _isAdvancedExpanded ? ViewStates.Gone : ViewStates.Visible;
		}

		private void InitLocale(View view)
		{
			// Each list's empty-state label gets the same shared localized text.
			var authorizedPhoneNumberList = view.FindViewById<TextView>(Resource.Id.AuthorizedPhoneNumberList_emptyLabel);
			authorizedPhoneNumberList.Text = Application.Core.Resources.Resource.EmptyList;

			var smsForwardList = view.FindViewById<TextView>(Resource.Id.SmsForwardList_emptyLabel);
			smsForwardList.Text = Application.Core.Resources.Resource.EmptyList;

			var smsReceptionRequestsList = view.FindViewById<TextView>(Resource.Id.SmsReceptionRequests_emptyLabel);
			smsReceptionRequestsList.Text = Application.Core.Resources.Resource.EmptyList;

			var smsMessagesCustomList = view.FindViewById<TextView>(Resource.Id.SmsResponseMessagesList_emptyLabel);
			smsMessagesCustomList.Text = Application.Core.Resources.Resource.EmptyList;

			var smsNotificationsTitle = view.FindViewById<TextView>(Resource.Id.SmsReceptionRequestsTitle);
			smsNotificationsTitle.Text = Application.Core.Resources.Resource.SmsNotifications;

			var authorizedPhoneAddButton = view.FindViewById(Resource.Id.AddAuthorizedPhoneNumberTooltipImage);
			// The three add buttons get their tooltip text through a helper rather than a direct
			// Text assignment.
			Functions.ChangeTooltipText(authorizedPhoneAddButton, Application.Core.Resources.Resource.Add);

			var smsForwardAddButton = view.FindViewById(Resource.Id.AddSmsForwardTooltipImage);
			Functions.ChangeTooltipText(smsForwardAddButton, Application.Core.Resources.Resource.Add);

			var smsNotificationsAddButton = view.FindViewById(Resource.Id.AddSmsReceptionRequestTooltipImage);
			Functions.ChangeTooltipText(smsNotificationsAddButton, Application.Core.Resources.Resource.Add);
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			// Unsubscribing keeps the view model from calling into adapters of a destroyed
			// fragment; the event pairs are then handed back for detaching.
			ViewModel.PropertyChanged -= _viewModelChangedSmsForwardsEventHandler;
			ViewModel.PropertyChanged -= _viewModelChangedAuthorizedPhoneNumbersEventHandler;
			ViewModel.PropertyChanged -= _viewModelChangedSmsNotificationsEventHandler;
			ViewModel.PropertyChanged -= _viewModelChangedSmsMessagesCustomEventHandler;

			OnDestroyBasicGroupSelectingButtons(_smsNotificationsGroupEvents);
			OnDestroyBasicGroupSelectingButtons(_smsForwardGroupEvents);
			OnDestroyBasicGroupSelectingButtons(_authorizedPhoneNumberGroupEvents);
			OnDestroyBasicGroupSelectingButtons(_smsMessagesCustomGroupEvents);
		}
	}
}
