/*
 * Shows the control panel's log events in a fast-scroll list inside a tab of the
 * ControlPanelViewModel host, with sticky headers and dividers. OnCreateView builds the list
 * through InitControls and then fills the labels through InitLocale. InitControls hands the view
 * model's LogEvents to a LogEventsAdapter and subscribes to the view model's PropertyChanged. When
 * LogEvents is replaced, the adapter gets the new collection, and ScrollToEnd moves to the last
 * row only while IsAutoScroll is true. The subscription lasts from OnCreateView until
 * OnDestroyView removes it.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using AndroidX.RecyclerView.Widget;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.Services;
using AppResources = Application.Core.Resources.Resource;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Decorators;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using SyviZo.FastScrollRecyclerViewLib;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Utils;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxTabLayoutPresentation(
        ActivityHostViewModelType = typeof(Core.ViewModels.ControlPanelViewModel),
        ViewPagerResourceId = Resource.Id.viewPager,
        TabLayoutResourceId = Resource.Id.tabLayout)]
    public class ControlPanelLogView : BaseFragment<ControlPanelLogAndroidViewModel>
    {
        /// <summary>
        /// Kept as a field so that ScrollToEnd, which the property handler calls, can reach the
        /// list; the null-conditional call there tolerates the field being unset.
        /// </summary>
        private FastScrollRecyclerView _logEventsRecyclerView;

        /// <summary>
        /// Holds the exact delegate that was subscribed, because removing a newly written lambda
        /// from PropertyChanged would not match it and would leave the old one attached.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler _viewModelPropertyChangedHandler;

        private readonly IColorService _colorService;

        protected override int FragmentId => Resource.Layout.controlPanelLogView;

        public ControlPanelLogView()
        {
            // Resolved from the MvvmCross IoC container when the fragment is constructed.
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            InitControls(view);
            InitLocale(view);

            return view;
        }

        public override void OnDestroyView()
        {
            if (_viewModelPropertyChangedHandler != null)
            {
                ViewModel.PropertyChanged -= _viewModelPropertyChangedHandler;
                _viewModelPropertyChangedHandler = null;
            }

            base.OnDestroyView();
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.saveButtonTextView).Text = AppResources.Save;
            view.FindViewById<TextView>(Resource.Id.clearButtonTextView).Text = AppResources.Clear;
            view.FindViewById<EditText>(Resource.Id.searchEditText).Hint = AppResources.Search;
            view.FindViewById<TextView>(Resource.Id.playTextView).Text = AppResources.Listening;
            view.FindViewById<TextView>(Resource.Id.clearLogTextView).Text = AppResources.Lock;
            view.FindViewById<TextView>(Resource.Id.autoScrollTextView).Text = AppResources.Unlock;
            view.FindViewById<TextView>(Resource.Id.playButtonTextView).Text = AppResources.Listening;
        }

        private void InitControls(View view)
        {
            // Reset on every view creation, so a newly created view starts without auto scrolling
            // until the view model turns it on again.
            ViewModel.IsAutoScroll = false;

            _logEventsRecyclerView = view.FindViewById<FastScrollRecyclerView>(Resource.Id.logEventsRecyclerView);

            // A new adapter is made for each view; the handler below captures this instance, so
            // updates go to the adapter of the view that subscribed.
            var adapter = new LogEventsAdapter();
            adapter.ChangeCollection(ViewModel.LogEvents);

            _logEventsRecyclerView.SetAdapter(adapter);

            var linearLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _logEventsRecyclerView.SetLayoutManager(linearLayoutManager);

            // The sticky header decoration is built over the same adapter that supplies the rows.
            var stickyHeaderDecoration = new StickyHeaderDecoration(adapter);
            _logEventsRecyclerView.AddItemDecoration(stickyHeaderDecoration);

            var divider = new Decorators.DividerItemDecoration(Activity);
            _logEventsRecyclerView.AddItemDecoration(divider);

            // This handler is added on every view creation and removed when the view is
            // destroyed, so only the current view is subscribed.
            _viewModelPropertyChangedHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.LogEvents))
                {
                    adapter.ChangeCollection(ViewModel.LogEvents);

                    // Replacing the collection also scrolls, so with auto scroll on, a new list of
                    // 50 events lands on position 49.
                    ScrollToEnd();
                }

                if (args.PropertyName == nameof(ViewModel.IsAutoScroll))
                {
                    // Turning auto scroll on jumps straight to the last row; turning it off leaves
                    // the position as it is, because ScrollToEnd then does nothing.
                    ScrollToEnd();
                }
            };
            ViewModel.PropertyChanged += _viewModelPropertyChangedHandler;
        }

        private void ScrollToEnd()
        {
            if (ViewModel.IsAutoScroll == true)
            {
                _logEventsRecyclerView?.ScrollToPosition(ViewModel.LogEvents.Count - 1);
            }
        }
    }
}
