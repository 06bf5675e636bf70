/*
 * Shows the stored firmware files of FirmwareUpdateAndroidViewModel, lets the user select, delete
 * and share them, and imports a new file picked with the system content chooser. InitList connects
 * a FileAdapter to the recycler view, keeps it in step with FirmwareFiles through a
 * PropertyChanged handler, and attaches selection and share handlers that OnDestroy later removes.
 * An import flows from the menu item to the picker, then to OnActivityResult. There the name is
 * checked, the bytes are read on a worker task, and both are handed to ImportFirmware on the GUI
 * thread while a loading overlay shows.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;

using VALNOTEC.Config.Two.Android.Adapters.Files;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Core.Utils;

using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using View = Android.Views.View;

using CoreResource = Application.Core.Resources.Resource;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [global::Android.App.ActivityAttribute(Label = nameof(MobileFirmwareUpdateView), Theme = "@style/Theme")]
    public class MobileFirmwareUpdateView : BaseActivity<FirmwareUpdateAndroidViewModel>
    {
        /// <summary>
        /// Links the picker result in OnActivityResult back to the import menu action; results with
        /// any other code go to the base class.
        /// </summary>
        private const int RequestCodeOpenDirectory = 1;

        /// <summary>
        /// Bar with the selection actions; the adapter's end-of-animation callback makes it
        /// visible.
        /// </summary>
        private View _selectingButtonsLayout;
        /// <summary>
        /// This handler and the share handler are kept in fields so OnDestroy can remove the exact
        /// delegate instances it added.
        /// </summary>
        private PropertyChangedEventHandler _viewModelOnPropertyChanged;
        private View _shareButton;
        /// <summary>
        /// Overlay shown while an import is being read; the adapter also receives it.
        /// </summary>
        private LinearLayout _loadingLayout;

        private EventHandler _shareButtonEvent;
        /// <summary>
        /// Button and handler pairs returned by Functions.InitBasicGroupSelectingButtons, later
        /// passed back to OnDestroyBasicGroupSelectingButtons so each button's handler is removed.
        /// </summary>
        private ICollection<(View deleteButton, EventHandler deleteButtonEvent)> _firmwareFileGroupEvents;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch { }

            // The FindViewById calls below search this layout, so it must be set first.
            SetContentView(Resource.Layout.firmware_update_view);
            _selectingButtonsLayout = FindViewById(Resource.Id.selecting_buttons_layout);
            _shareButton = FindViewById(Resource.Id.share_item_menu_button_layout);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            InitLocale();

            InitList();
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.firmware_update_list_title_text_view).Text = CoreResource.FirmwareList;
            FindViewById<TextView>(Resource.Id.empty_list_text_view).Text = CoreResource.EmptyList;
        }

        private void InitList()
        {
            _loadingLayout = FindViewById<LinearLayout>(Resource.Id.loading_layout);
            var firmwareFilesRecyclerView = FindViewById<RecyclerView>(Resource.Id.configuration_files_recycler_view);
            var dividerItemDecoration = new DividerItemDecoration(this);

            // Passed to the adapter as a callback. It receives the recycler view but only reveals
            // the selection buttons.
            void ButtonEndAnimation(RecyclerView recyclerView)
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
            }
            
            var adapter = new FileAdapter
                              (
                                  ViewModel,
                                  firmwareFilesRecyclerView, 
                                  _loadingLayout, 
                                  ButtonEndAnimation
                              );
            // Fills the adapter once with the current list. Later replacements of the list arrive
            // through the PropertyChanged handler below.
            adapter.Add(ViewModel.FirmwareFiles);
            firmwareFilesRecyclerView.AddItemDecoration(dividerItemDecoration);
            firmwareFilesRecyclerView.SetAdapter(adapter);
            // Auto-measure lets the list size itself to its items, and nested scrolling is off so
            // it does not scroll apart from its parent.
            firmwareFilesRecyclerView.NestedScrollingEnabled = false;
            LinearLayoutManager layoutManager = new LinearLayoutManager(this, (int)global::Android.Widget.Orientation.Vertical, false) { AutoMeasureEnabled = true };
            firmwareFilesRecyclerView.SetLayoutManager(layoutManager);

            _viewModelOnPropertyChanged = (sender, args) =>
            {
                // Reacts only when the FirmwareFiles property itself is raised; ChangeCollection
                // then gives the adapter the new collection.
                if (args.PropertyName == nameof(FirmwareUpdateAndroidViewModel.FirmwareFiles))
                {
                    adapter.ChangeCollection(ViewModel.FirmwareFiles);
                }
            };

            ViewModel.PropertyChanged += _viewModelOnPropertyChanged;

            var selectAllButton = FindViewById(Resource.Id.select_all_button);

            // The delete callback gets the selected items as an untyped object, casts each one to
            // FileBase and asks the view model to remove them.
            _firmwareFileGroupEvents = Functions.InitBasicGroupSelectingButtons(adapter, selectAllButton,
                items =>
                {
                    var files = ((IEnumerable)items).Cast<FileBase>().ToArray();
                    if (files == null)
                    {
                        return;
                    }

                    ViewModel.Remove(files);
                });

            // Share takes every item currently selected in the adapter and passes it to
            // Functions.ShareFiles under the fixed name shared_firmwares.
            _shareButtonEvent = (sender, args) =>
            {
                var files = adapter.GetAllSelectedItems();
                Functions.ShareFiles(this, "shared_firmwares", files);
            };

            _shareButton.Click += _shareButtonEvent;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on every resume, so the app context points at the screen that is visible.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Removes the view model, selection-button and share handlers so none of them calls
            // into this activity after it is destroyed.
            ViewModel.PropertyChanged -= _viewModelOnPropertyChanged;
            Functions.OnDestroyBasicGroupSelectingButtons(_firmwareFileGroupEvents);
            _shareButton.Click -= _shareButtonEvent;
        }


        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.firmware_update_menu_items, menu);
            // InitMenu runs on the inflated menu before the import item gets its localized title.
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.import).SetTitle(CoreResource.Import);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Home first tells the view model to close and then finishes the activity. The
                // import check below runs on its own, and every path ends in the base handler.
                ViewModel.CloseCommand();
                Finish();
            }

            if (item.ItemId == Resource.Id.import)
            {
                // GET_CONTENT with CATEGORY_OPENABLE asks for a file that can be opened as a
                // stream. The MIME type is generic binary, so the name check in OnActivityResult
                // does the filtering.
                var intent = new Intent(Intent.ActionGetContent);
                intent.AddCategory(Intent.CategoryOpenable);
                intent.SetType("application/octet-stream");

                StartActivityForResult(intent, RequestCodeOpenDirectory);
            }

            return base.OnOptionsItemSelected(item);
        }


        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            var context = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();

            if (requestCode == RequestCodeOpenDirectory)
            {
                // A cancelled picker returns no Uri, which ends handling here.
                if (data?.Data != null)
                {
                    var uri = data.Data;

                    // For content URIs GetPath returns the display name, which is used both for
                    // the suffix check and as the name given to ImportFirmware.
                    var filePath = GetPath(context.Context, uri);
                    // A name that does not end in efi2 is dropped without a message: fw.efi2
                    // passes, while fw.efi and a null name fail.
                    if (!IsEfiFile(filePath))
                    {
                        return;
                    }

                    _loadingLayout.Visibility = ViewStates.Visible;

                    // The stream is read off the UI thread. Hiding the overlay and calling
                    // ImportFirmware are posted back to the GUI thread because both change view
                    // state.
                    Task.Run(() =>
                    {
                        var readedBuffer = LoadBinaryFile(uri);

                        WindowHelper.ExecuteOnGuiThread(() =>
                        {
                            _loadingLayout.Visibility = ViewStates.Invisible;

                            ViewModel.ImportFirmware(filePath, readedBuffer);
                        });
                    });
                }
            }
            else
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        private bool IsEfiFile(string fileName)
        {
            // Case-sensitive suffix match on the raw name; no dot is required before the suffix.
            return fileName != null && fileName.EndsWith("efi2");
        }

        /// <summary>
        /// Opens the picked content through the content resolver; the BinaryReader in the overload
        /// below disposes the stream.
        /// </summary>
        public byte[] LoadBinaryFile(global::Android.Net.Uri uri)
        {
            var stream = BaseContext.ContentResolver.OpenInputStream(uri);
            return LoadBinaryFile(stream);
        }

        /// <summary>
        /// Reads one byte at a time until ReadByte throws, which it does with EndOfStreamException
        /// at the end. For a 3-byte stream, three reads succeed, the fourth throws, and the 3 bytes
        /// are returned. Any other read error also ends the loop with the bytes read so far.
        /// </summary>
        private byte[] LoadBinaryFile(Stream stream)
        {
            var result = new List<byte>();
            using (BinaryReader reader = new BinaryReader(stream))
            {
                while (true)
                {
                    try
                    {
                        var b = reader.ReadByte();
                        result.Add(b);
                    }
                    catch
                    {
                        return result.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Gets a name for the picked Uri. For content URIs this is the provider's _display_name,
        /// or failing that the last segment of the _data column; for file URIs it is the path; for
        /// any other scheme it is null.
        /// </summary>
        public string GetPath(Context context, global::Android.Net.Uri uri)
        {
            string result = null;
            switch (uri.Scheme)
            {
                case "content":
                    var cursor = context.ContentResolver.Query(uri, null, null, null, null);
                    // The first query asks for all columns and takes _display_name from the first
                    // row if there is one.
                    if (cursor.MoveToFirst())
                    {
                        result = cursor.GetString(cursor.GetColumnIndex("_display_name"));
                    }

                    if (result != null)
                    {
                        break;
                    }

                    string[] filePathColumn = { "_data" };
                    var newCursor = context.ContentResolver.Query(uri, filePathColumn, null, null, null);
                    if (!newCursor.MoveToFirst())
                    {
                        break;
                    }

                    string fileName = newCursor.GetString(newCursor.GetColumnIndex(filePathColumn[0]));
                    // Keeps only the text after the last slash: for /storage/x/fw.efi2, lastIndex
                    // is 11 and the result is fw.efi2.
                    if (fileName.Contains("/"))
                    {
                        int lastIndex = fileName.LastIndexOf("/") + 1;
                        fileName = fileName.Substring(lastIndex, fileName.Length - lastIndex);
                    }
                    result = fileName;
                    break;
                case "file":
                    // A file URI yields its whole path, and the suffix check works on that as
                    // well.
                    result = uri.Path;
                    break;
            }

            return result;
        }
    }
}
