/*
 * Hosts the screen for adding a connection. It titles the toolbar from the view model, localises
 * two labels, binds the connection-type list and tints four SVG icons. It then keeps the list and
 * the add button in step with the view model through PropertyChanged handlers. Menu and back
 * actions are forwarded to the view model's CloseCommand and AddConnectionCommand. Each resume
 * registers the activity as the current one in the shared application context.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.VectorDrawable.Graphics.Drawable;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using ConnectionsAdapter = VALNOTEC.Config.Two.Android.Adapters.ConnectionsAdapter;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "AddConnectionMobileView", Theme = "@style/Theme")]
    public class AddConnectionMobileView : MvxAppCompatActivity<AddConnectionAndroidViewModel>
    {
        /// <summary>
        /// Resolved once in the constructor from the MvvmCross IoC container and read only by
        /// InitButtons to get the icon tint colors.
        /// </summary>
        private readonly Application.Core.MvvmApp.Services.IColorService _colorService;
        /// <summary>
        /// Holds the handler that InitGroups attaches to ViewModel.PropertyChanged to reload the
        /// connection-type list.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler _viewModelOnPropertyChanged;

        public AddConnectionMobileView()
        {
            _colorService = Mvx.IoCProvider.Resolve<Application.Core.MvvmApp.Services.IColorService>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is applied before base.OnCreate and SetContentView so the inflated layout
            // picks up its styles. Any exception from base.OnCreate is swallowed and setup
            // continues.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            this.SetContentView(Resource.Layout.AddConnectionMobileView);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            // SupportActionBar is read only after the toolbar is installed here, so these calls
            // must stay in this order.
            this.SetSupportActionBar(toolbar);

            this.SupportActionBar.Title = ViewModel.Title;
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetHomeButtonEnabled(true);

            // Labels, list and icons are all looked up by id in the layout set above, so these
            // calls must follow SetContentView.
            InitLocale();
            InitGroups();
            InitButtons();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Each resume overwrites the shared CurrentActivity, so whichever of these views was
            // resumed last is the one the context holds.
            var androidApplicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            androidApplicationContext.CurrentActivity = this;
        }

        private void InitButtons()
        {
            // Settings icons use the primary color and add icons use the list-item foreground
            // color. Each icon is drawn at size 50.
            var color = _colorService.GetColorString("PrimaryHueMidBrush");
            var foregroundColor = _colorService.GetColorString("ListItemIconForeground");

            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.addConnectionMobileOsmSettingsImageView), "Osm", color, 50);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.addConnectionMobileOsmAddImageView), "Osm", foregroundColor, 50);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.addConnectionMobilMiniSettingsImageView), "Mini", color, 50);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.addConnectionMobilMiniAddImageView), "Mini", foregroundColor, 50);
        }

        private void InitGroups()
        {
            var adapter = Functions.InitGroup(this, ViewModel.ConnectionDefinitionGroup, Resource.Id.connectionTypes);

            var _ = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.connectionTypes);

            // Only a replacement of ConnectionDefinitionGroup reloads the adapter; notifications
            // for any other property return at once.
            _viewModelOnPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName != "ConnectionDefinitionGroup") return;
                adapter.ChangeCollection(ViewModel.ConnectionDefinitionGroup);
            };
            ViewModel.PropertyChanged += _viewModelOnPropertyChanged;
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.addConnectionMobileOsmServerLabel).Text = Application.Core.Resources.Resource.OsmServer;
            FindViewById<TextView>(Resource.Id.addConnectionMobileMiniProgLabel).Text = Application.Core.Resources.Resource.MiniProg;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.OneAddMenu, menu);
            Functions.InitMenu(this.Resources, this.Theme, menu, this.PackageName);
            var addMenuItem = menu.FindItem(Resource.Id.buttonAdd);
            addMenuItem.SetTitle(Application.Core.Resources.Resource.Add);

            // Sets the add button's initial state from CanAdd. The handler below repeats the same
            // call whenever CanAdd is raised, so the button keeps tracking the view model after
            // the menu is built.
            Functions.SetDialogCheckState(this.Resources, this.Theme, ViewModel.CanAdd, addMenuItem, this.PackageName);

            ViewModel.PropertyChanged += (sender, args) =>
             {
                 if(args.PropertyName != "CanAdd") return;
                 Functions.SetDialogCheckState(this.Resources, this.Theme, ViewModel.CanAdd, addMenuItem, this.PackageName);
             };

            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home blocks until CloseCommand's task completes. Neither branch returns early, so
            // base.OnOptionsItemSelected still runs for both ids.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand(null).Wait();
            }
            if (item.ItemId == Resource.Id.buttonAdd)
            {
                ViewModel.AddConnectionCommand();
            }
            return base.OnOptionsItemSelected(item);
        }
        
        /// <summary>
        /// Back is routed to CloseCommand instead of base.OnBackPressed, so the default back
        /// handling doesn't run here.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.CloseCommand(null).Wait();
        }
    }
}
