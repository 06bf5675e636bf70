/*
 * Shows the users list and the admin list in two RecyclerViews inside the main view model's frame.
 * OnCreateView inflates the layout and fills in localized text. It then wires each list to its own
 * UsersAdapter, fed from the view model's UserViewModels or AdminViewModels. Each adapter reloads
 * when the matching property-changed notification arrives, and OnResume refreshes both. Only the
 * user list gets a selecting callback and selecting buttons, whose items go to RemoveUsersCommand.
 * OnDestroy detaches the handlers and passes the button events back for teardown.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AppResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_frame_content, addToBackStack: false)]
    public class UsersView : BaseFragment<UsersViewModel>
    {
        /// <summary>
        /// View and handler pairs returned when the selecting buttons are wired, kept so OnDestroy
        /// can hand them to OnDestroyBasicGroupSelectingButtons.
        /// </summary>
        private ICollection<(View, System.EventHandler)> _usersGroupEvents;
        private View _selectingButtonsLayout;
        private View _standardButtons;

        /// <summary>
        /// Held in fields so OnDestroy can remove these exact delegate instances. A fresh lambda
        /// there would not match and would leave the subscription in place.
        /// </summary>
        private PropertyChangedEventHandler _viewModelChangedEventHandler;

        private PropertyChangedEventHandler _viewModelAdminChangedEventHandler;
        private UsersAdapter _adminAdapter;
        private UsersAdapter _userAdapter;

        protected override int FragmentId => Resource.Layout.users_view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Looked up before the groups are built because the user adapter's selecting callback
            // toggles these two views.
            _selectingButtonsLayout = view.FindViewById(Resource.Id.basic_activities_man_menu_layout);
            _standardButtons = view.FindViewById(Resource.Id.basic_activities_standard_buttons);
            
            InitLocale(view);

            InitUsersGroup(view);
            InitAdminGroup(view);

            return view;
        }

        private void InitUsersGroup(View view)
        {
            var decor = new DividerItemDecoration(Activity);

            var userGroup = view.FindViewById<RecyclerView>(Resource.Id.users_group);

            // Switches to the selecting bar: it shows the selecting layout and sets the standard
            // buttons to Gone so they take no space.
            void SelectingListCallback(RecyclerView recyclerView)
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            }

            _userAdapter = new UsersAdapter(ViewModel, userGroup, SelectingListCallback);
            _userAdapter.ChangeCollection(ViewModel.UserViewModels);
            userGroup.AddItemDecoration(decor);
            userGroup.SetAdapter(_userAdapter);
            userGroup.NestedScrollingEnabled = false;
            
            var llm = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            userGroup.SetLayoutManager(llm);

            _viewModelChangedEventHandler = (sender, args) =>
            {
                // The string must match the view model property name exactly; any other
                // notification leaves the adapter untouched.
                if (args.PropertyName == "UserViewModels")
                {
                  _userAdapter.ChangeCollection(ViewModel.UserViewModels);
                }
            };

            ViewModel.PropertyChanged += _viewModelChangedEventHandler;

            _usersGroupEvents = Functions.InitBasicGroupSelectingButtons<UserBaseViewModel>(_userAdapter, view, items =>
            {
                // The items passed to this callback are typed as UserBaseViewModel and forwarded
                // unchanged to the view model's remove command.
                ViewModel.RemoveUsersCommand(items);
            });
        }

        private void InitAdminGroup(View view)
        {
            var decor = new DividerItemDecoration(Activity);

            var adminGroup = view.FindViewById<RecyclerView>(Resource.Id.admin_group);

            // Given null as its selecting callback, unlike the user list, so nothing here wires
            // the button-bar switch.
            _adminAdapter = new UsersAdapter(ViewModel, adminGroup, null);
            _adminAdapter.ChangeCollection(ViewModel.AdminViewModels);
            adminGroup.AddItemDecoration(decor);
            adminGroup.SetAdapter(_adminAdapter);

            var llm = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false) { AutoMeasureEnabled = true };
            adminGroup.SetLayoutManager(llm);

            _viewModelAdminChangedEventHandler = (sender, args) =>
            {
                // Same filter as the user list, but keyed on the admin collection's property name.
                if (args.PropertyName == "AdminViewModels")
                {
                    _adminAdapter.ChangeCollection(ViewModel.AdminViewModels);
                }
            };

            ViewModel.PropertyChanged += _viewModelAdminChangedEventHandler;
        }

        private void InitLocale(View view)
        {
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.admin_txt).Text = AppResource.Admin;
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.users_empty_list_txt).Text = AppResource.EmptyList;
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.admin_empty_list_txt).Text = AppResource.EmptyList;
            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.add_user_btn), AppResource.Add);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Detaches both handlers so the view model, which may outlive the fragment, stops
            // calling into these adapters.
            ViewModel.PropertyChanged -= _viewModelChangedEventHandler;
            ViewModel.PropertyChanged -= _viewModelAdminChangedEventHandler;
            Functions.OnDestroyBasicGroupSelectingButtons(_usersGroupEvents);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Redraws both lists from their adapters whenever the fragment returns to the
            // foreground. The adapters exist here because OnCreateView runs before OnResume.
            _adminAdapter.NotifyDataSetChanged();
            _userAdapter.NotifyDataSetChanged();
        }
    }
}
