/*
 * Dialog for choosing and ordering connection channels, presented over the main view model. The
 * channel list is set up through Functions.InitGroup; when the device reports channel-priority
 * support, this class passes itself as the drag listener and, if the returned adapter can handle
 * moves, attaches an ItemTouchHelper to the list so rows can be dragged. OnStartDrag then hands
 * the pressed row to that helper.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Button = Android.Widget.Button;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxDialogFragmentPresentation(true, typeof(MainViewModel))]
    public class ConnectionChannelsView : BaseDialogFragment<ConnectionChannelsViewModel>, IOnStartDragListener
    {
        protected override int FragmentId => Resource.Layout.ConnectionChannelsView;
        
        /// <summary>
        /// Created only when channel priorities are supported and the adapter implements
        /// IItemTouchHelperAdapter; otherwise it stays unset.
        /// </summary>
        private ItemTouchHelper _touchHelper;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);
            InitGroups(rootView);
            InitLocale(rootView);
            return rootView;
        }

        private void InitLocale(View view)
        {
            var cancelButton = view.FindViewById<Button>(Resource.Id.cancel);
            cancelButton.Text = Application.Core.Resources.Resource.Cancel2;
            
            var saveButton = view.FindViewById<Button>(Resource.Id.save);
            saveButton.Text = Application.Core.Resources.Resource.Save;
        }
        
        private void InitGroups(View view)
        {
            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.activeChannels);

            // Without priority support null is passed instead of this, so no drag requests come
            // back to OnStartDrag.
            var adapter = Functions.InitGroup(Activity, view, ViewModel.ChannelsGroup, Resource.Id.activeChannels, (ViewModel.DeviceProperties.Support.ChannelPriorities ? this : null));

            if (ViewModel.DeviceProperties.Support.ChannelPriorities)
            {
                if (adapter is IItemTouchHelperAdapter itemTouchHelperAdapter)
                {
                    var callback = new SimpleItemTouchHelperCallback(itemTouchHelperAdapter);
                    _touchHelper = new ItemTouchHelper(callback);
                    _touchHelper.AttachToRecyclerView(recyclerView);    
                }
            }
        }

        public void OnStartDrag(RecyclerView.ViewHolder viewHolder)
        {
            // Starts a manual drag of the given row, relying on the helper created in InitGroups.
            _touchHelper.StartDrag(viewHolder);
        }
    }
}
