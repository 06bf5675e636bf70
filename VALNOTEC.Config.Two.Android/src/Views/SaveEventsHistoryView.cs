/*
 * Lets the user name an event-history export and then save or share it through
 * SaveEventsHistoryAndroidViewModel. The file service is resolved when the activity is
 * constructed. OnCreate marks the activity as current, attaches a file-name watcher to the name
 * field and sets up the toolbar. The share item calls ShareHistoryEvents. The save item shows a
 * loading overlay and runs TrySaveHistoryEvents on a worker task, at most once per activity
 * instance.
 */
using System.Threading.Tasks;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;

using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;

using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;

using CoreResource = Application.Core.Resources.Resource;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = nameof(SaveEventsHistoryView), Theme = "@style/Theme")]
    public class SaveEventsHistoryView : MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatActivity<SaveEventsHistoryAndroidViewModel>
    {
        private readonly IFileService _fileService;


        private EditText _nameEditText;
        /// <summary>
        /// Set on the first save tap and not cleared anywhere here, so each activity instance
        /// starts at most one save.
        /// </summary>
        private bool _isSaved;

        /// <summary>
        /// Resolved in the constructor, so the IoC container must already be set up when Android
        /// creates this activity.
        /// </summary>
        public SaveEventsHistoryView()
        {
            _fileService = Mvx.IoCProvider.Resolve<IFileService>();
        }


        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate and before the layout is inflated so the views use the
            // theme.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch { }

            SetContentView(Resource.Layout.save_events_history_view);

            // Registered here and again in OnResume, so the context points at this activity from
            // creation on.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;

            _nameEditText = FindViewById<EditText>(Resource.Id.name_edit_text);
            // The watcher is given the same EditText it listens to, so it can act on that field as
            // the user types.
            var validNameValidator = new FileNameTextWatcher(_nameEditText);
            _nameEditText.AddTextChangedListener(validNameValidator);
            
            InitLocale();

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.name_title_text_view).Text = CoreResource.Name;
            FindViewById<TextView>(Resource.Id.advanced_title_text_view).Text = CoreResource.Advanced;
            FindViewById<TextView>(Resource.Id.apply_required_on_device_title_text_view).Text = CoreResource.SaveAsType;
        }
        
        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }


        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.save_events_history_menu_items, menu);
            // InitMenu prepares the inflated items before the share and save titles are set from
            // CoreResource.
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.share_item_menu_button).SetTitle(CoreResource.Share);
            menu.FindItem(Resource.Id.save_item_menu_button).SetTitle(CoreResource.Save);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // FastClickLock.CanClick guards every item, Home included. A rejected tap skips all
            // handling here and goes straight to the base handler.
            if (!FastClickLock.CanClick())
            {
                return base.OnOptionsItemSelected(item);
            }

            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            
            if (item.ItemId == Resource.Id.share_item_menu_button)
            {
                ViewModel.ShareHistoryEvents(this);
            }

            if (item.ItemId == Resource.Id.save_item_menu_button)
            {
                if (!_isSaved)
                {
                    // The overlay is shown on the UI thread before the save starts, since the work
                    // below runs elsewhere.
                    FindViewById<LinearLayout>(Resource.Id.loading_layout).Visibility = global::Android.Views.ViewStates.Visible;

                    // The save runs on a worker thread so the menu tap returns at once.
                    Task.Run(() =>
                    {
                        ViewModel.TrySaveHistoryEvents();
                    });
                }
                
                // Set after the first tap as well as on later ones, so a repeated tap never starts
                // a second save task.
                _isSaved = true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
