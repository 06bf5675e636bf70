/*
 * Serial-port settings fragment that fills three lists from the view model (port settings, buffer
 * flushing and advanced port settings) and sets up the advanced-section expander after inflation.
 * It also listens to the view model's property changes so that the port settings list is redrawn
 * whenever IsActive changes. The handler is stored in a field so OnDestroyView can unsubscribe it,
 * and InitGroups removes any earlier handler before adding a new one, keeping at most one
 * subscription across view recreation.
 */
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

using Application.Core.Resources;


namespace VALNOTEC.Config.Two.Android.Views.LeftMenuViews.TransmitterViews
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.Container,
        popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    public class Rs232View : BaseFragment<Rs232ViewModel>
    {
     
        protected override int FragmentId { get; } = Resource.Layout.fragment_serial_port_view;
        /// <summary>
        /// Holds the current IsActive subscription; it is null when none is attached.
        /// </summary>
        private PropertyChangedEventHandler _isActiveChangedHandler;

        /// <summary>
        /// Unsubscribes before the base teardown so the view model no longer holds the handler and,
        /// through it, the list of the destroyed view.
        /// </summary>
        public override void OnDestroyView()
        {
            if (_isActiveChangedHandler != null)
            {
                ViewModel.PropertyChanged -= _isActiveChangedHandler;
                _isActiveChangedHandler = null;
            }
            base.OnDestroyView();
        }
        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            
            InitGroups(view);
            
            Utils.AdvancedExpanderHelper.InitAdvancedExpander(this.Context,view);
            
            return view;
        }
        
        private void InitGroups(View view)
        {
            var serialPortRv = Functions.InitGroup(Activity, view, ViewModel.SerialPortSettingsGroup,
                Resource.Id.serial_port_rv);

            Functions.InitGroup(Activity, view, ViewModel.BufferFlushingGroup,
                Resource.Id.bufferflush_rv);

            Functions.InitGroup(Activity, view, ViewModel.AdvancedPortSettingsGroup,
                Resource.Id.advanced_port_settings_rv);

            if (_isActiveChangedHandler != null)
                ViewModel.PropertyChanged -= _isActiveChangedHandler;
            // The lambda captures serialPortRv, so it must be replaced whenever the view and its
            // list are rebuilt; otherwise a list that is no longer on screen would be refreshed.
            _isActiveChangedHandler = (sender, args) =>
            {
                if (args.PropertyName == "IsActive")
                {
                    serialPortRv.NotifyDataSetChanged();
                }
            };
            ViewModel.PropertyChanged += _isActiveChangedHandler;
        }
            
    }
}
