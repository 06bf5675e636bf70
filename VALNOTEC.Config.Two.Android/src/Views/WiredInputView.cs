/*
 * Shows the wired-input detail screen as a portrait-only MvvmCross activity and delegates
 * localized text and group setup to a WiredInputBaseView. In landscape it closes its view model
 * through the navigation service and returns before any view or toolbar work. It registers itself
 * as the current activity on resume. Its options menu adds a remove item that calls the view
 * model's Remove, next to an Up button that waits for the close command.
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

using FFImageLoading.Views;

using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;
using static VALNOTEC.Config.Two.Android.Utils.Functions;
using Android.Content.PM;

namespace VALNOTEC.Config.Two.Android.Views
{
	[MvxActivityPresentation]
	[Activity(Label = "WiredInputView", Theme = "@style/Theme")]
	public class WiredInputView : MvxAppCompatActivity<WiredInputViewModel>
	{


		private WiredInputBaseView _wiredInputBaseView;

		protected override void OnCreate(Bundle bundle)
		{
			Functions.SetTheme(this);
			// Exceptions from the base OnCreate are ignored, so the content view is still set.
			try
			{

				base.OnCreate(bundle);
			}
			catch
			{
				// ignored
			}
			
			

			SetContentView(Resource.Layout.WiredPortView);

			// A landscape start closes the view model and skips the rest, so the base view and
			// toolbar are never created.
			if (!IsPortrait(Resources))
			{
				IMvxNavigationService navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
				navigationService.Close(ViewModel);
				return;
			}

			var view = FindViewById<RelativeLayout>(Resource.Id.mainLayout); 
			 
			_wiredInputBaseView = new WiredInputBaseView(ViewModel);
			_wiredInputBaseView.InitLocale(view);
			_wiredInputBaseView.InitGroups(this, view);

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
			// Each resume makes this activity the one the shared application context reports as
			// current.
			Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == global::Android.Resource.Id.Home)
			{
				// Blocks until the close task completes; the item still reaches the base handler
				// afterwards.
				ViewModel.CloseCommand().Wait();
			}

			if (item.ItemId == Resource.Id.removeButton)
			{
				// Remove is called directly, and the menu event then continues to the base handler
				// as well.
				ViewModel.Remove();
			}

			return base.OnOptionsItemSelected(item);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// The DetailsMenu resource must contain removeButton, because the result of FindItem
			// is used right away to set its localized title.
			MenuInflater.Inflate(Resource.Menu.DetailsMenu, menu);
			Functions.InitMenu(Resources, Theme, menu, PackageName);
			menu.FindItem(Resource.Id.removeButton).SetTitle(Application.Core.Resources.Resource.Remove);

			return base.OnCreateOptionsMenu(menu);
		}
	}

}
