/*
 * Renders one TimetableTriggerViewModel by building its timetable group inside the row's main
 * layout with the shared Functions.InitGroup helper, using the Activity given at construction.
 */
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Adapters.Timetable.ViewHolders
{
    public class TimetableTriggerViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private Activity _activity;

        public View MainLayout { get; }

        public TimetableTriggerViewHolder(Activity activity, View view) : base(view)
        {
            // The Activity is stored before the null check, so it is kept even when no view is
            // given.
            _activity = activity;
            if (view == null) return;

            MainLayout = view.FindViewById(Resource.Id.main_layout);
        }

        public void OnBindListItem(object listItem)
        {
            var viewModel = listItem as TimetableTriggerViewModel;
            if (viewModel == null)
                return;

            // The row content is rebuilt from TimetableGroup on every bind. Items of any other
            // type are ignored.
            Functions.InitGroup(_activity, MainLayout, viewModel.TimetableGroup, Resource.Id.group_items, null);
        }

    }
}
