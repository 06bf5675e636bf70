/*
 * Hosts the admin screen as a portrait-only activity. It applies the theme, inflates the portrait
 * layout and hands the main layout to an AdminBaseView, which fills in localized text and the
 * setting groups. In landscape it closes its view model through the navigation service and builds
 * nothing. While resumed, it registers itself as the current activity in the shared application
 * context, and the toolbar's Up button waits for the view model's close command.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using static VALNOTEC.Config.Two.Android.Utils.Functions;

namespace VALNOTEC.Config.Two.Android.Views
{
	[MvxActivityPresentation]
	[Activity(Label = "AdminView", Theme = "@style/Theme")]
	public class AdminView : BaseActivity<AdminViewModel>
	{
		private AdminBaseView _adminBaseView;

	

		protected override void OnCreate(Bundle bundle)
		{
			Functions.SetTheme(this);
			// Any exception from the base OnCreate is swallowed, so the layout and toolbar setup
			// below still run.
			try
			{
				base.OnCreate(bundle);
			}
			catch
			{
				// ignored
			}

			SetContentView(Resource.Layout.AdminPortView);

			// When started in landscape, the method returns right after the close request, so
			// _adminBaseView stays null; OnDestroy relies on a null-conditional call for that
			// case.
			if (!IsPortrait(Resources))
			{
				var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
				navigationService.Close(ViewModel);
				return;
			}

			var view = FindViewById<RelativeLayout>(Resource.Id.mainLayout);

			_adminBaseView = new AdminBaseView(ViewModel);
			_adminBaseView.InitLocale(view);
			_adminBaseView.InitGroups(this, view);

			// Toolbar conf
			var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);

			SupportActionBar.Title = ViewModel.Title;

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetHomeButtonEnabled(true);
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Runs on every resume, so the shared context points at whichever activity came to the
			// foreground last.
			Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			_adminBaseView?.OnDestroy();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == global::Android.Resource.Id.Home)
			{
				// Wait blocks the UI thread until the close task finishes; the item is then still
				// passed to the base handler.
				ViewModel.CloseCommand().Wait();
			}
			return base.OnOptionsItemSelected(item);
		}
	}
}
