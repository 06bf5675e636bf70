/*
 * A dialog that edits the events-history filter: which event types to show, and a start and end
 * date and time window. OnCreateView fills the captions, builds the event-type list from the
 * parent EventsHistoryAndroidViewModel's FilteringEventTypes, and then wires the clicks. Tapping a
 * section row flips that section's on/off flag on the view model. The date and time labels open
 * picker fragments whose callbacks write the chosen value straight back to the view model. The
 * start date picker receives the current end date, and the end date picker receives the start date
 * as minDate.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.MonitorFiltering;
using VALNOTEC.Config.Two.Android.Decorators;
using AppResources = Application.Core.Resources.Resource;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.ViewModels;
using AndroidX.Fragment.App;
using VALNOTEC.Config.Two.Android.Views.AndroidViews;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(
        true,
        typeof(EventsHistoryAndroidViewModel))]
    public class EventsHistoryFilterDialogView : BaseDialogFragment<EventsHistoryFilterDialogViewModel>
    {
        protected override int FragmentId => Resource.Layout.eventsHistoryFilterDialogView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(view);
            InitGroups(view);
            InitControls(view);

            return view;
        }

        /// <summary>
        /// The event types come from the parent EventsHistoryAndroidViewModel, reached through this
        /// dialog's ViewModel, so the list reflects the parent's filtering types.
        /// </summary>
        private void InitGroups(View view)
        {
            var divider = new Decorators.DividerItemDecoration(Activity);

            var monitorFilteringRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.monitorFilteringRecyclerView);

            // The adapter is given the RecyclerView as well as the items, and the items are added
            // before the adapter is attached.
            var monitorFilteringAdapter = new MonitorFilteringAdapter(monitorFilteringRecyclerView);
            monitorFilteringAdapter.Add(ViewModel.EventsHistoryAndroidViewModel.FilteringEventTypes);
            monitorFilteringRecyclerView.AddItemDecoration(divider);
            monitorFilteringRecyclerView.SetAdapter(monitorFilteringAdapter);

            var linearLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            monitorFilteringRecyclerView.SetLayoutManager(linearLayoutManager);
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.dateFilteringTextView).Text = AppResources.DateFiltering;
            view.FindViewById<TextView>(Resource.Id.startDateTextView).Text = AppResources.From;
            view.FindViewById<TextView>(Resource.Id.endDateTextView).Text = AppResources.To;
            view.FindViewById<TextView>(Resource.Id.monitoringEventsTextView).Text = AppResources.FilteringByTypeOfEvent;
            view.FindViewById<Button>(Resource.Id.okButton).Text = AppResources.Ok;
        }

        private void InitControls(View view)
        {
            // Each tap on the row toggles the flag: false becomes true, and a second tap sets it
            // back to false.
            view.FindViewById(Resource.Id.filterTypesLinearLayout).Click += (sender, args) =>
            {
                ViewModel.IsFilterTypes = !ViewModel.IsFilterTypes;
            };

            view.FindViewById(Resource.Id.filterDateLinearLayout).Click += (sender, args) =>
            {
                ViewModel.IsFilterDate = !ViewModel.IsFilterDate;
            };

            view.FindViewById<TextView>(Resource.Id.filterDateStartTextView).Click += (sender, args) =>
            {
                // A tap is dropped when FastClickLock.CanClick returns false; the same check
                // guards all four pickers.
                if (!VALNOTEC.Config.Two.Android.Utils.FastClickLock.CanClick())
                    return;

                // The current end date goes in as the second argument, and the chosen value
                // replaces FilterDateStart.
                var datePickerFragment = DatePickerFragment.NewInstance(
                    (time) => ViewModel.FilterDateStart = time,
                    ViewModel.FilterDateEnd);
                // Shown through the host activity's support fragment manager with the tag
                // "dialog"; all four pickers use that same tag.
                datePickerFragment.Show(Activity.SupportFragmentManager, "dialog");
            };

            view.FindViewById<TextView>(Resource.Id.filterTimeStartTextView).Click += (sender, args) =>
            {
                if (!VALNOTEC.Config.Two.Android.Utils.FastClickLock.CanClick())
                    return;

                // Time pickers are created with only the callback and no bounds; the chosen value
                // replaces FilterTimeStart.
                var timePickerFragment = TimePickerFragment.NewInstance(
                    (time) => ViewModel.FilterTimeStart = time);
                timePickerFragment.Show(Activity.SupportFragmentManager, "dialog");
            };

            view.FindViewById<TextView>(Resource.Id.filterDateEndTextView).Click += (sender, args) =>
            {
                if (!VALNOTEC.Config.Two.Android.Utils.FastClickLock.CanClick())
                    return;

                // The start date is passed by name as minDate for the end picker, and the chosen
                // value replaces FilterDateEnd.
                var datePickerFragment = DatePickerFragment.NewInstance(
                    (time) => ViewModel.FilterDateEnd = time,
                    minDate: ViewModel.FilterDateStart);
                datePickerFragment.Show(Activity.SupportFragmentManager, "dialog");
            };

            view.FindViewById<TextView>(Resource.Id.filterTimeEndTextView).Click += (sender, args) =>
            {
                if (!VALNOTEC.Config.Two.Android.Utils.FastClickLock.CanClick())
                    return;

                var timePickerFragment = TimePickerFragment.NewInstance(
                    (time) => ViewModel.FilterTimeEnd = time);
                timePickerFragment.Show(Activity.SupportFragmentManager, "dialog");
            };
        }
    }
}
