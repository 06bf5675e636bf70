/*
 * Shows a partition screen that is used only in portrait. In landscape it closes its own view
 * model through the navigation service and stops setup. In portrait it creates a
 * PartitionTransmitterBaseView that shares the view model and builds the controls inside the
 * layout's RelativeLayout, then sets up the toolbar. The up button runs the view model's close
 * command.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using System;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentationAttribute]
    [Activity(Label = "PartitionView", Theme = "@style/Theme")]
    public class PartitionTransmitterView : BaseActivity<PartitionTransmitterViewModel>
    {
        /// <summary>
        /// This is created in OnCreate only on the portrait path, and it shares this activity's
        /// view model.
        /// </summary>
        private PartitionTransmitterBaseView _partitionBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            Utils.Functions.SetTheme(this);
            try { base.OnCreate(bundle); } catch (Exception) { }

            SetContentView(Resource.Layout.PartitionView);
            // The layout is inflated before this check, but in landscape the method returns before
            // the base view or the toolbar are set up.
            if (!Utils.Functions.IsPortrait(Resources))
            {
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(ViewModel);
                return;
            }

            RelativeLayout relativelayoutView = FindViewById<RelativeLayout>(Resource.Id.relativelayoutView);

            _partitionBaseView = new PartitionTransmitterBaseView(ViewModel);

            // Locale text is applied before the groups are built, and both steps work on the same
            // RelativeLayout.
            _partitionBaseView.InitLocale(relativelayoutView);
            _partitionBaseView.InitGroups(this, relativelayoutView);

            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // On every resume, this activity is recorded as the current one in the shared
            // application context.
            Mvx.IoCProvider.Resolve<ApplicationContext.IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
                ViewModel.CloseCommand().Wait();

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // The base view is still null after the landscape early return, so it is released
            // only when setup reached it.
            _partitionBaseView?.OnDestroy();
        }
    }
}
