/*
 * Dialog for filtering the control panel event log by event type and by date and time range.
 * OnCreateView sets the labels, fills a vertical list with the log view model's event types, and
 * wires the controls. Two controls flip the type-filter and date-filter switches on the dialog
 * view model. Four picker fields each open a date or time picker whose callback writes the chosen
 * value back to the view model. Each picker opens only if FastClickLock allows the tap, so quick
 * repeated taps do not stack several pickers.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.Resources;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;
using DividerItemDecoration = VALNOTEC.Config.Two.Android.Decorators.DividerItemDecoration;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.MonitorFiltering;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views.AndroidViews;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// Presented as a dialog fragment hosted by the ControlPanelViewModel activity.
    /// </summary>
    [MvxDialogFragmentPresentation(true, typeof(ControlPanelViewModel))]
    public class ControlPanelLogFilterDialogView : BaseDialogFragment<ControlPanelLogFilterDialogAndroidViewModel>
    {
        protected override int FragmentId => Resource.Layout.control_panel_log_filter_dialog;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            InitLocale(view);
            InitGroups(view);
            InitControls(view);
            return view;
        }
        
        private void InitGroups(View view)
        {
            var divider = new DividerItemDecoration(Activity);
            var recycler = view.FindViewById<RecyclerView>(Resource.Id.controlPanelEventsFiltersRecyclerView);
            // The adapter is bound to this list and filled from the event types of the nested log
            // view model.
            var adapter = new MonitorFilteringAdapter(recycler);
            // The list is filled before the adapter is attached, so it is complete when the list
            // first lays out.
            adapter.Add(ViewModel.ControlPanelLogAndroidViewModel.FilteringEventTypes);

            recycler.AddItemDecoration(divider);
            recycler.SetAdapter(adapter);
            
            // Vertical and not reversed, so event types run top to bottom in collection order.
            var linearLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            recycler.SetLayoutManager(linearLayoutManager);
        }
        
        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.controlPanelEventsFiltersDateFilterLabel).Text = Application.Core.Resources.Resource.DateFiltering;
            view.FindViewById<TextView>(Resource.Id.controlPanelEventsFiltersFromLabel).Text = Application.Core.Resources.Resource.From;
            view.FindViewById<TextView>(Resource.Id.controlPanelEventsFiltersToLabel).Text = Application.Core.Resources.Resource.To;
            view.FindViewById<TextView>(Resource.Id.controlPanelEventsFiltersFilterByTypeOfEventLabel).Text = Application.Core.Resources.Resource.FilteringByTypeOfEvent;
            ((Button)view.FindViewById<Button>(Resource.Id.controlPanelEventsFiltersOkButton)).Text = Application.Core.Resources.Resource.Ok;
        }
        
        private void InitControls(View view)
        {
            // Each tap inverts IsFilterTypes, so two taps restore the original value.
            view.FindViewById(Resource.Id.controlPanelEventsFiltersCloseButton).Click += (sender, args) =>
            {
                ViewModel.IsFilterTypes = !ViewModel.IsFilterTypes;
            };
            
            // Each tap inverts IsFilterDate.
            view.FindViewById(Resource.Id.controlPanelEventsFiltersFilterLeft).Click += (sender, args) =>
            {
                ViewModel.IsFilterDate = !ViewModel.IsFilterDate;
            };
            
            view.FindViewById<TextView>(Resource.Id.controlPanelEventsFiltersDateStart).Click += (sender, args) =>
            {
                // When CanClick returns false the tap is dropped and no picker opens.
                if (!FastClickLock.CanClick())
                {
                    return;
                }

                // The start-date picker gets the current end date as its second argument, and the
                // end-date picker gets the start date as its third, so each receives the other end
                // of the range.
                var dateFilter = DatePickerFragment.NewInstance(time =>
                {
                    // The callback writes straight to the view model, so the chosen start date
                    // takes effect as soon as it is picked.
                    ViewModel.FilterDateStart = time;
                }, ViewModel.FilterDateEnd);
                
                dateFilter.Show(Activity.SupportFragmentManager, "dialog");
            };
            
            view.FindViewById<TextView>(Resource.Id.controlPanelEventsFiltersTimeStart).Click += (sender, args) =>
            {
                if (!FastClickLock.CanClick())
                {
                    return;
                }

                // Time pickers receive no bounds, only a callback that stores the chosen time.
                var timeFilter = TimePickerFragment.NewInstance(time =>
                {
                    ViewModel.FilterTimeStart = time;
                });
                
                timeFilter.Show(Activity.SupportFragmentManager, "dialog");
            };
            
            view.FindViewById<TextView>(Resource.Id.controlPanelEventsFiltersDateEnd).Click += (sender, args) =>
            {
                if (!FastClickLock.CanClick())
                {
                    return;
                }
                
                // Passes null in the second argument and the current start date in the third.
                var dateFilter = DatePickerFragment.NewInstance(time =>
                {
                    ViewModel.FilterDateEnd = time;
                }, null, ViewModel.FilterDateStart);
                
                dateFilter.Show(Activity.SupportFragmentManager, "dialog");
            };
            
            view.FindViewById<TextView>(Resource.Id.controlPanelEventsFiltersTimeEnd).Click += (sender, args) =>
            {
                if (!FastClickLock.CanClick())
                {
                    return;
                }
                
                var timeFilter = TimePickerFragment.NewInstance(time =>
                {
                    // Stores the chosen end time on the view model.
                    ViewModel.FilterTimeEnd = time;
                });
                
                timeFilter.Show(Activity.SupportFragmentManager, "dialog");
            };
        }
    }
}
