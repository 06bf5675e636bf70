/*
 * Shows a monitored device item in a dialog fragment. After the base inflates the
 * ControlPanelZoneDialogView layout, it fills the title from the item's ToString and each field
 * label from localized resources, then sets up two recycler views. The partition info list gets a
 * margin decoration and an adapter loaded from the item's PartitionInfo. The partition list only
 * gets a horizontal layout manager here.
 */
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Core.Models;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views.AndroidViews.ControlPanel
{
    public class ControlPanelZoneDialogView : BaseDialogFragment<MonitorDeviceItem>
    {

        #region Whole Class

        #endregion
        #region Constructor

        #endregion
        #region Class Properties

        protected override int FragmentId => Resource.Layout.ControlPanelZoneDialogView;

        #endregion

        #region Interface Implementation

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // Labels are set first and the lists second; both steps need the inflated view.
            InitLocale(view);

            InitGroups(view);
            return view;

        }
        private void InitGroups(View view)
        {
            RecyclerView partitionRecycle = view.FindViewById<RecyclerView>(Resource.Id.PartitionRecycle);
            // The layout is horizontal and not reversed; this class sets no adapter on this list.
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false);
            partitionRecycle.SetLayoutManager(layoutManager);


            RecyclerView partitionInfoRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.PartitionInfoRecycler);
            MarginItemDecoration itemDecoration = new MarginItemDecoration();
            PartitionInfoAdapter adapter = new PartitionInfoAdapter();
            // The adapter is filled from ViewModel.PartitionInfo when the view is created.
            adapter.ChangeCollection(ViewModel.PartitionInfo);
            // The decoration is added before the adapter is attached.
            partitionInfoRecyclerView.AddItemDecoration(itemDecoration);
            partitionInfoRecyclerView.SetAdapter(adapter);
        
        }

        /// <summary>
        /// Each id must exist in the layout as a TextView. A missing id gives null and throws on
        /// the Text assignment, and a view of another type throws on the cast.
        /// </summary>
        private void InitLocale(View view)
        {
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Title)).Text = ViewModel.ToString();
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Name_Value)).Text = Application.Core.Resources.Resource.ZoneType;
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Time_Value)).Text = Application.Core.Resources.Resource.ZoneMode ;
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Type_Value)).Text = Application.Core.Resources.Resource.DeviceType;
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Event_Value)).Text = Application.Core.Resources.Resource.SerialNumber ;         
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Response_Value)).Text = Application.Core.Resources.Resource.ResponseType;
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Strength_Value)).Text = Application.Core.Resources.Resource.SignalStrength ;
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Partition_Value)).Text = Application.Core.Resources.Resource.Partitions;
            ((TextView)view.FindViewById(Resource.Id.ZoneView_State_Value)).Text = Application.Core.Resources.Resource.State;
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Output_Value)).Text = Application.Core.Resources.Resource.OutputNumber;
        }

        #endregion
    }
}
