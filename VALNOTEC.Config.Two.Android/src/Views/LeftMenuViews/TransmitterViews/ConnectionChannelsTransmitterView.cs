/*
 * Shows a cancelable dialog listing connection channels in a recycler view, with its cancel and
 * apply buttons relabelled from the shared core strings. When the device reports channel priority
 * support, the fragment passes itself as the drag-start listener to the group setup and attaches
 * an ItemTouchHelper to the list, so rows can be dragged to reorder them. The touch helper is kept
 * in a field because OnStartDrag, called back from the list's view holders, needs it to begin a
 * drag.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

using CoreResource = Application.Core.Resources.Resource;


namespace VALNOTEC.Config.Two.Android.Views.LeftMenuViews.TransmitterViews
{
    [MvxDialogFragmentPresentation(cancelable: true, typeof(MainViewModel))]
    public class
        ConnectionChannelsTransmitterView :
            BaseDialogFragment<ConnectionChannelsTransmitterViewModel>, IOnStartDragListener
    {
        protected override int FragmentId { get; } = Resource.Layout.dialog_connection_channels_transmitter_view;

        private ItemTouchHelper _touchHelper;

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);


            InitGroups(view);
            InitLocale(view);
            return view;
        }

        private void InitLocale(View view)
        {
            view.FindViewById<Button>(Resource.Id.cancel_btn).Text = CoreResource.Cancel2;
            view.FindViewById<Button>(Resource.Id.Apply_tv).Text = CoreResource.Save;
        }

        /// <summary>
        /// Priority support is read twice: once to choose the drag listener and once to attach the
        /// helper. If the returned adapter does not implement IItemTouchHelperAdapter, no helper is
        /// created.
        /// </summary>
        private void InitGroups(View view)
        {
            var rv = view.FindViewById<RecyclerView>(Resource.Id.channels_rv);

            var adapter = Functions.InitGroup(Activity, view, ViewModel.ChannelsGroup,
                Resource.Id.channels_rv, ViewModel.DeviceProperties.Support.ChannelPriorities ? this : null);

            if (ViewModel.DeviceProperties.Support.ChannelPriorities)
            {
                var callback = adapter as IItemTouchHelperAdapter;

                if (callback != null)
                {
                    var parameter = new SimpleItemTouchHelperCallback(callback);

                    _touchHelper = new ItemTouchHelper(parameter);
                    _touchHelper.AttachToRecyclerView(rv);
                }
            }
        }

        /// <summary>
        /// _touchHelper is only assigned when priority support is on and the adapter implements
        /// IItemTouchHelperAdapter; in every other case it stays null.
        /// </summary>
        public void OnStartDrag(RecyclerView.ViewHolder viewHolder)
        {
            _touchHelper.StartDrag(viewHolder);
        }
    }
}
