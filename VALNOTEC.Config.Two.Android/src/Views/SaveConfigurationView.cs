/*
 * Activity for naming a configuration and then saving or sharing it. OnCreate applies the theme,
 * registers the activity as current, attaches a FileNameTextWatcher to the name field, localizes
 * the labels and sets up the toolbar. The options menu offers share and save. Share passes this
 * activity to ShareConfiguration, while save shows the progress container and runs
 * TrySaveConfiguration on a background task. The _isSaved flag limits saving to once per activity
 * instance.
 */
using System.Threading.Tasks;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using CoreResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "SaveConfigurationView", Theme = "@style/Theme")]
    public class SaveConfigurationView : MvxAppCompatActivity<SaveConfigurationAndroidViewModel>
    {
        private readonly IFileService _fileService;
        private EditText _nameEditText;
        /// <summary>
        /// Set on the first save tap and never cleared, so any later save tap does no more than the
        /// base handling.
        /// </summary>
        private bool _isSaved;

        public SaveConfigurationView()
        {
            _fileService = Mvx.IoCProvider.Resolve<IFileService>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            
            SetContentView(Resource.Layout.activity_save_configuration);

            // The activity is registered here as well as in OnResume, so the context already
            // points at this activity while OnCreate is still running.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
            
            _nameEditText = FindViewById<EditText>(Resource.Id.activity_save_configuration_field_file_name);
            // The watcher is given the same EditText that it listens to.
            var fileNameTextWatcher = new FileNameTextWatcher(_nameEditText);
            _nameEditText.AddTextChangedListener(fileNameTextWatcher);
            InitLocale();

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.activity_new_configuration_title).Text = CoreResource.Name;
            FindViewById<TextView>(Resource.Id.activity_new_configuration_advanced_eta2ss_title).Text = CoreResource.Advanced;
            FindViewById<TextView>(Resource.Id.activity_new_configuration_save_as_title).Text = CoreResource.SaveAsType;
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.save_configuration_options, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.item_share).SetTitle(CoreResource.Share);
            menu.FindItem(Resource.Id.item_save).SetTitle(CoreResource.Save);
            return base.OnCreateOptionsMenu(menu);
        }
        
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // When CanClick returns false, the item goes straight to the base handler and none of
            // the actions below run.
            if (!FastClickLock.CanClick())
            {
                return base.OnOptionsItemSelected(item);
            }

            // These are independent ifs, and after each one the item still reaches the base
            // handler.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            if (item.ItemId == Resource.Id.item_share)
            {
                ViewModel.ShareConfiguration(this);
            }

            if (item.ItemId == Resource.Id.item_save)
            {
                // The progress view is shown on the UI thread first. The save then runs on a
                // thread-pool task so the UI thread is not held up while it works.
                if (!_isSaved)
                {
                    FindViewById<LinearLayout>(Resource.Id.activity_new_configuration_progress_container).Visibility = ViewStates.Visible;

                    Task.Run(() =>
                    {
                        ViewModel.TrySaveConfiguration();
                    });
                }

                _isSaved = true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
