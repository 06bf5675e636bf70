/*
 * An activity where the user enters a name and starts listening for events through
 * StartEventsListeningAndroidViewModel. OnCreate applies the theme and sets the layout. It then
 * registers the activity as the current one, attaches a FileNameTextWatcher to the name field,
 * fills the captions and sets up the toolbar. The options menu provides a start item whose
 * selection calls StartListening, and the up button finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AppResources = Application.Core.Resources.Resource;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using AndroidX.AppCompat.Widget;
using MvvmCross;
using Android.Widget;
using Android.Text;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "StartEventsListeningAndroidView", Theme = "@style/Theme")]
    public class StartEventsListeningAndroidView : MvxAppCompatActivity<StartEventsListeningAndroidViewModel>
    {
        private readonly IFileService _fileService;

        private EditText _nameEditText;

        public StartEventsListeningAndroidView()
        {
            // Resolved from the MvvmCross IoC container when the activity is constructed.
            _fileService = Mvx.IoCProvider.Resolve<IFileService>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Runs before base.OnCreate and SetContentView, so any theme it applies is in effect
            // when the layout is inflated.
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
            }

            SetContentView(Resource.Layout.startEventsListeningView);

            // Set here as well as in OnResume, so the application context points at this activity
            // from creation onward.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;

            _nameEditText = FindViewById<EditText>(Resource.Id.titleEditText);
            // The watcher is given the same EditText it listens to.
            var fileNameTextWatcher = new FileNameTextWatcher(_nameEditText);
            _nameEditText.AddTextChangedListener(fileNameTextWatcher);

            InitLocale();

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.titleTextView).Text = AppResources.Name;
            FindViewById<TextView>(Resource.Id.editText).Text = AppResources.Advanced;
            FindViewById<TextView>(Resource.Id.typesTextView).Text = AppResources.SaveAsType;
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.deviceActivityMenu, menu);

            // InitMenu runs on the menu after it has been inflated, and the monitorStart title is
            // set from the shared resources after that.
            Functions.InitMenu(Resources, Theme, menu, PackageName);

            menu.FindItem(Resource.Id.monitorStart).SetTitle(AppResources.MonitorStart);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            if (item.ItemId == Resource.Id.monitorStart)
            {
                // Selecting the start item calls StartListening; like the up button, it then
                // continues to the base handler.
                ViewModel.StartListening();
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
