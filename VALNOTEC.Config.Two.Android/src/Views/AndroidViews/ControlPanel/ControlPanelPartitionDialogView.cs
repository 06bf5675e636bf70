/*
 * Shows a monitored partition item in a dialog fragment built from the
 * ControlPanelPartitionDialogView layout. After inflation it sets the armed-status label from
 * localized resources and the title from the item's ToString.
 */
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Android.Views.AndroidViews.ControlPanel
{
    public class ControlPanelPartitionDialogView : BaseDialogFragment<MonitorPartitionItem>
    {


        #region Whole Class

        #endregion
        #region Constructor

        #endregion
        #region Class Properties

        protected override int FragmentId => Resource.Layout.ControlPanelPartitionDialogView;



        #endregion

        #region Interface Implementation

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // This runs after the base inflates the layout, because the labels are looked up in
            // the returned view.
            InitLocale(view);

            return view;

        }
        /// <summary>
        /// ViewModel must already be set when the view is created, since the title reads its
        /// ToString.
        /// </summary>
        private void InitLocale(View view)
        {
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Partition_Value)).Text = Application.Core.Resources.Resource.ArmedStatus;
            ((TextView)view.FindViewById(Resource.Id.ZoneView_Title)).Text = ViewModel.ToString();
        }

        #endregion
    }
}
