/*
 * Lists stored configuration files in a RecyclerView, lets the user select several to remove or
 * share, and imports a new file picked through Android's content chooser. InitList connects the
 * adapter to the view model's ConfigurationFiles and swaps in the new collection whenever that
 * property changes. It keeps its handlers in fields so OnDestroy can detach them. Import has two
 * steps: the menu item starts the chooser, then OnActivityResult resolves a file name, drops names
 * not ending in emi or cmi, reads the bytes on a background task and passes name and bytes to the
 * view model on the GUI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.App;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Adapters.Files;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;
using System.Threading.Tasks;
using Android.Widget;
using Uri = Android.Net.Uri;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [ActivityAttribute(Label = "OpenConfigurationView", Theme = "@style/Theme")]
    public class OpenConfigurationView : MvxAppCompatActivity<OpenConfigurationAndroidViewModel>
    {
        /// <summary>
        /// This request code is passed to StartActivityForResult for the chooser and checked again
        /// in OnActivityResult. Results with any other code go to the base class.
        /// </summary>
        private const int RequestCodeOpenDirectory = 1;

        private RecyclerView _configurationFilesRecyclerView;

        private LinearLayout _loadingLayout;
        private View _selectingButtonsLayout;

        /// <summary>
        /// Handlers are kept in fields so OnDestroy can remove the same delegate instances that
        /// were subscribed. An inline lambda could not be unsubscribed later.
        /// </summary>
        private PropertyChangedEventHandler _viewModelOnPropertyChanged;

        private View _shareButton;
        private EventHandler _shareButtonEvent;

        /// <summary>
        /// Holds the view and click handler pairs returned by InitBasicGroupSelectingButtons, which
        /// are given back to OnDestroyBasicGroupSelectingButtons in OnDestroy.
        /// </summary>
        private ICollection<(View, EventHandler)> _configurationFilesGroupEvents;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                // ignored - workaround for 'The specified child already has a parent. You must call removeView() on the child's parent first.'
                // https://stackoverflow.com/questions/6895029/the-specified-child-already-has-a-parent-you-must-call
            }

            SetContentView(Resource.Layout.activity_open_configuration);

            // These fields are filled before InitList runs, because the adapter callback and the
            // share handler created there use them.
            _selectingButtonsLayout = FindViewById(Resource.Id.selectingButtonsLayout);
            _shareButton = FindViewById(Resource.Id.shareButton);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            InitList();
        }

        private void InitList()
        {
            var applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();

            _configurationFilesRecyclerView = FindViewById<RecyclerView>(Resource.Id.fileList);
            _loadingLayout = FindViewById<LinearLayout>(Resource.Id.loadingLayout);

            Decorators.DividerItemDecoration dividerItemDecoration = new Decorators.DividerItemDecoration(this);


            // This callback is handed to the adapter. When it runs, it makes the selecting buttons
            // layout visible.
            Action<RecyclerView> onRecyclerViewAttached = recyclerView =>
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
            };


            FileAdapter adapter = new FileAdapter(ViewModel, _configurationFilesRecyclerView, _loadingLayout, onRecyclerViewAttached);


            // The adapter is filled with the current list here. Later replacements come through
            // the PropertyChanged handler set up below.
            adapter.Add(ViewModel.ConfigurationFiles);

            _configurationFilesRecyclerView.AddItemDecoration(dividerItemDecoration);
            _configurationFilesRecyclerView.SetAdapter(adapter);
            _configurationFilesRecyclerView.NestedScrollingEnabled = false;


            var linearLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };

            _configurationFilesRecyclerView.SetLayoutManager(linearLayoutManager);


            _viewModelOnPropertyChanged = (sender, args) =>
            {
                // Only a change to the ConfigurationFiles property itself is handled. Each such
                // change gives the adapter the view model's current collection.
                if (args.PropertyName == nameof(ViewModel.ConfigurationFiles))
                {
                    adapter.ChangeCollection(ViewModel.ConfigurationFiles);
                }
            };

            ViewModel.PropertyChanged += _viewModelOnPropertyChanged;


            View groupSelectingButtons = FindViewById(Resource.Id.groupSelectingButtonsLayout);

            _configurationFilesGroupEvents = Functions.InitBasicGroupSelectingButtons(
                adapter,
                groupSelectingButtons,
                (items) =>
                {
                    // The selection arrives untyped, and Cast<FileBase> expects every item to be a
                    // FileBase. The resulting array is passed to ViewModel.Remove.
                    FileBase[] sharedConfigurations = ((IEnumerable)items).Cast<FileBase>().ToArray();

                    if (sharedConfigurations == null)
                        return;

                    ViewModel.Remove(sharedConfigurations);
                });


            // The selection is read when the button is clicked, not when the handler is created.
            // Whatever is selected at that moment is passed to ShareFiles together with the fixed
            // string "shared_configurations".
            _shareButtonEvent = (sender, args) =>
            {
                var collection = adapter.GetAllSelectedItems();

                Functions.ShareFiles(this, "shared_configurations", collection);
            };

            _shareButton.Click += _shareButtonEvent;
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.toolbarTitle).Text = Application.Core.Resources.Resource.ConfigurationList;
            FindViewById<TextView>(Resource.Id.emptyListText).Text = Application.Core.Resources.Resource.EmptyList;
        }

        protected override void OnResume()
        {
            base.OnResume();

            IAndroidApplicationContext applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            // On every resume this activity is recorded as the current one in the shared
            // application context.
            applicationContext.CurrentActivity = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Each handler created in InitList is detached here: the view model's PropertyChanged,
            // the share button's Click, and the group selecting buttons.
            ViewModel.PropertyChanged -= _viewModelOnPropertyChanged;

            _shareButton.Click -= _shareButtonEvent;

            Functions.OnDestroyBasicGroupSelectingButtons(_configurationFilesGroupEvents);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.import_menu, menu);

            Functions.InitMenu(Resources, Theme, menu, PackageName);

            var importItem = menu.FindItem(Resource.Id.import);
            importItem.SetTitle(Application.Core.Resources.Resource.Import);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            if (item.ItemId == Resource.Id.import)
            {
                // The chooser intent is built and started from a thread-pool task. Its result
                // still comes back to OnActivityResult with RequestCodeOpenDirectory.
                Task.Run(() =>
                {
                    Intent intent = new Intent(Intent.ActionGetContent);

                    intent.AddCategory(Intent.CategoryOpenable);
                    // The chooser asks for openable content of the generic binary type
                    // application/octet-stream. The file name's ending is checked only after a
                    // file comes back.
                    intent.SetType("application/octet-stream");

                    StartActivityForResult(intent, RequestCodeOpenDirectory);
                });
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            var applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();

            if (requestCode == RequestCodeOpenDirectory)
            {
                // If the chooser was dismissed or returned no URI, data or data.Data is null, and
                // a result with this request code then does nothing.
                if (data?.Data != null)
                {
                    Uri documentsUri = data.Data;

                    // Only the file's name is resolved here. The bytes are read from the URI
                    // itself later, and the name is used for the extension check and passed on to
                    // the view model.
                    string filePath = GetPath(applicationContext.Context, documentsUri);


                    if (IsConfigurationFile(filePath) == false)
                        return;

                    // The loading layout is shown on the UI thread before reading starts. It is
                    // hidden again inside ExecuteOnGuiThread, because view properties are changed
                    // only from the GUI thread.
                    _loadingLayout.Visibility = ViewStates.Visible;

                    Task.Run(() =>
                    {
                        byte[] binaryFile = LoadBinaryFile(documentsUri);

                        WindowHelper.ExecuteOnGuiThread(() =>
                        {
                            _loadingLayout.Visibility = ViewStates.Invisible;
                            ViewModel.ImportConfiguration(filePath, binaryFile);
                        });
                    });
                }
            }
            else
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        private bool IsConfigurationFile(string fileName)
        {
            // The match is on the name's ending only, case-sensitive and without a dot. "site.emi"
            // and "site.cmi" pass, "site.EMI" and "notes.txt" fail, and a null name returns false.
            return fileName != null
                   && (fileName.EndsWith("emi")
                       || fileName.EndsWith("cmi"));
        }

        public byte[] LoadBinaryFile(Uri uri)
        {
             // Opens the content stream through the content resolver. The BinaryReader in the
             // overload below disposes the stream when it is done.
             Stream stream = BaseContext.ContentResolver.OpenInputStream(uri);

             return LoadBinaryFile(stream);
        }

        private byte[] LoadBinaryFile(Stream stream)
        {
            var bytes = new List<byte>();

            using (var reader = new BinaryReader(stream))
            {
                // Reads one byte at a time until ReadByte throws, which at the end of the stream
                // is EndOfStreamException. Any exception ends the loop and returns the bytes
                // collected so far. For a 3-byte file, the fourth ReadByte throws and a 3-element
                // array is returned.
                while (true)
                {
                    try
                    {
                        var b = reader.ReadByte();

                        bytes.Add(b);
                    }
                    catch
                    {
                        return bytes.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a display file name for a content URI or the path for a file URI. It returns
        /// null for any other scheme, or when neither column query yields a name.
        /// </summary>
        public string GetPath(Context context, Uri uri)
        {
            string filePath = null;
            var uriString = uri.Scheme;

            if (uriString == "content")
            {
                ICursor cursor = context.ContentResolver.Query(uri, null, null, null, null);
                
                if ((cursor != null) && cursor.MoveToFirst())
                {
                    // The _display_name column is tried first, which gives a bare name such as
                    // "site.emi".
                    filePath = cursor.GetString(cursor.GetColumnIndex("_display_name"));
                }

                if (filePath == null)
                {
                    // The fallback is the _data column, which holds a file system path. Only the
                    // part after the last slash is kept, so "/sdcard/x/site.cmi" becomes
                    // "site.cmi".
                    var projection = new [] { "_data" };

                    ICursor cursorData = context.ContentResolver.Query(uri, projection, null, null, null);
                    
                    if ((cursorData != null) && cursorData.MoveToFirst())
                    {
                        string tempfilePath = cursorData.GetString(cursorData.GetColumnIndex("_data"));

                        if (tempfilePath.Contains("/"))
                        {
                            int tempPosition = tempfilePath.LastIndexOf("/") + 1;

                            tempfilePath = tempfilePath.Substring(tempPosition, tempfilePath.Length - tempPosition);
                        }

                        filePath = tempfilePath;
                    }
                }
            }
            else if (uriString == "file")
            {
                // For a file URI the whole path is returned. IsConfigurationFile checks only its
                // ending, so the directories in it do not affect that check.
                filePath = uri.Path;
            }

            return filePath;
        }
    }
}
