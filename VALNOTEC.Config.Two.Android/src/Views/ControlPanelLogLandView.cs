/*
 * Event-log fragment of the landscape control panel activity: a fast-scroll list of log events
 * with sticky headers and dividers, bound to LogEvents of the log view model. A PropertyChanged
 * handler rebinds the adapter when LogEvents is replaced. It scrolls to the last event when
 * LogEvents or IsAutoScroll changes and auto-scroll is on. The handler is kept in a field so
 * OnDestroyView can unsubscribe it. A new view after that subscribes a fresh handler.
 */
using System;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using Application.Core.Utils;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.ViewModels;
using SyviZo.FastScrollRecyclerViewLib;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using DividerItemDecoration = VALNOTEC.Config.Two.Android.Decorators.DividerItemDecoration;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(ControlPanelLandView), Resource.Id.controlPanelEventsContentFrame, false)]
    public class ControlPanelLogLandView : BaseFragment
    {
        private RecyclerView _logEventsRecyclerView;
        private PropertyChangedEventHandler _logPropertyChangedHandler;
        
        protected override int FragmentId => Resource.Layout.control_panel_log;

        /// <summary>
        /// Null when ViewModel is not a ControlPanelLogAndroidViewModel; OnDestroyView checks for
        /// that case.
        /// </summary>
        private ControlPanelLogAndroidViewModel _controlPanelLogAndroidViewModel => 
            ViewModel as ControlPanelLogAndroidViewModel;
        
        private readonly IColorService _colorService;
        /// <summary>
        /// Resolves the color service from the MvvmCross IoC container, so the container must be
        /// set up before this fragment is constructed.
        /// </summary>
        public ControlPanelLogLandView()
        {
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            InitControls(view);
            InitLocale(view);
            return view;
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.controlPanelLogSaveButtonLabel).Text = Application.Core.Resources.Resource.Save;
            view.FindViewById<TextView>(Resource.Id.controlPanelLogClearButtonLabel).Text = Application.Core.Resources.Resource.Clear;
            view.FindViewById<EditText>(Resource.Id.controlPanelLogSearchEditText).Hint = Application.Core.Resources.Resource.Search;
            view.FindViewById<TextView>(Resource.Id.startLabelTextView).Text = Application.Core.Resources.Resource.MonitorStart;
            view.FindViewById<TextView>(Resource.Id.stopLabelTextView).Text = Application.Core.Resources.Resource.Stop;
        }

        private void InitControls(View view)
        {
            var logEventsRecyclerView = view.FindViewById<FastScrollRecyclerView>(Resource.Id.estateServiceLogEventsRecyclerView);
            // Thumb colors come from theme attributes: one for the active thumb, another for the
            // inactive one.
            logEventsRecyclerView.FastScrollBar.SetThumbActiveColor(_colorService.GetColorId(Resource.Attribute.end_monitor_control_accent));
            logEventsRecyclerView.FastScrollBar.SetThumbInactiveColor(_colorService.GetColorId(Resource.Attribute.end_monitor_control_accent_over));
            // Kept in a field so ScrollToEnd can reach the list outside this method.
            _logEventsRecyclerView = logEventsRecyclerView;
            LogEventsAdapter adapter = new LogEventsAdapter();
            adapter.ChangeCollection(_controlPanelLogAndroidViewModel.LogEvents);
            _logEventsRecyclerView.SetAdapter(adapter);
            var linearLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _logEventsRecyclerView.SetLayoutManager(linearLayoutManager);
            // The sticky header decoration is built on the same adapter, so headers follow the
            // same data; it is added before the divider.
            var stickyHeaderItemDecoration = new StickyHeaderDecoration(adapter);
            _logEventsRecyclerView.AddItemDecoration(stickyHeaderItemDecoration);
            var dividerItemDecoration = new DividerItemDecoration(Activity);
            _logEventsRecyclerView.AddItemDecoration(dividerItemDecoration);
            // The handler captures the local adapter, so rebinding reaches the adapter of the view
            // that subscribed it.
            _logPropertyChangedHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ControlPanelLogAndroidViewModel.LogEvents))
                {
                    // A replaced LogEvents collection is rebound first, so the scroll uses the new
                    // count.
                    adapter.ChangeCollection(_controlPanelLogAndroidViewModel.LogEvents);
                    ScrollToEnd();
                }
                
                if (args.PropertyName == nameof(ControlPanelLogAndroidViewModel.IsAutoScroll))
                {
                    ScrollToEnd();
                }
            };
            _controlPanelLogAndroidViewModel.PropertyChanged += _logPropertyChangedHandler;
        }

        public override void OnDestroyView()
        {
            // Unsubscribes only if a handler was added and the view model is still reachable;
            // clearing the field afterwards prevents a second removal.
            if (_logPropertyChangedHandler != null && _controlPanelLogAndroidViewModel != null)
            {
                _controlPanelLogAndroidViewModel.PropertyChanged -= _logPropertyChangedHandler;
            }
            _logPropertyChangedHandler = null;
            base.OnDestroyView();
        }
        
        private void ScrollToEnd()
        {
            // Scrolling happens only when IsAutoScroll is true; otherwise the list stays where the
            // user left it.
            if (_controlPanelLogAndroidViewModel.IsAutoScroll == true)
            {
                // Targets the last index, for example position 9 for ten events; the
                // null-conditional skips the call when no list has been set.
                _logEventsRecyclerView?.ScrollToPosition(_controlPanelLogAndroidViewModel.LogEvents.Count - 1);
            }
        }
    }
}
