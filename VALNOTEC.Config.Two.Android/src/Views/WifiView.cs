/*
 * Shows the Wi-Fi settings page as a fragment placed in MainViewModel's content frame. After the
 * base inflates the layout, four view-model groups are bound into their containers, and a shared
 * helper wires the advanced expander.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using static VALNOTEC.Config.Two.Android.Utils.Functions;

namespace VALNOTEC.Config.Two.Android.Views
{
	[MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame)]
	public class WifiView : BaseFragment<WifiViewModel>
	{
		protected override int FragmentId => Resource.Layout.CWifiView;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			InitGroups(view);
			// The expander helper runs after the groups are bound and receives the fragment's
			// Context rather than its Activity.
			AdvancedExpanderHelper.InitAdvancedExpander(Context, view);

			return view;
		}

		private void InitGroups(View view)
		{
			// Each call pairs one view-model group with the layout container of the matching id.
			InitGroup(Activity, view, ViewModel.NetworkParametersGroup, Resource.Id.NetworkParameters);
			InitGroup(Activity, view, ViewModel.ServersGroup, Resource.Id.Servers);
			InitGroup(Activity, view, ViewModel.ConnectionGroup, Resource.Id.Connection);
			InitGroup(Activity, view, ViewModel.CommunicationStabilityGroup, Resource.Id.CommunicationStability);
		}
	}
}
