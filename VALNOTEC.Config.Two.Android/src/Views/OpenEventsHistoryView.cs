/*
 * Lists the saved event-history files of OpenEventsHistoryAndroidViewModel and lets the user
 * select, delete, share, open or import them. InitList binds a FileAdapter to the recycler view,
 * refreshes it when HistoryEventsFiles is replaced and wires the selection and share buttons. It
 * also gives the view model a callback that opens a file in another app. OnDestroy removes the
 * handlers stored in fields. An import starts from the menu with a text/csv picker, then
 * OnActivityResult accepts names ending in csv or log and reads the stream on a worker task. It
 * passes name and bytes to ImportHistoryEvents on the GUI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;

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

using CoreResource = Application.Core.Resources.Resource;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = nameof(OpenEventsHistoryView), Theme = "@style/Theme")]
    public class OpenEventsHistoryView : MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatActivity<OpenEventsHistoryAndroidViewModel>
    {
        /// <summary>
        /// Matches the picker result in OnActivityResult to the import action; other request codes
        /// go to the base class.
        /// </summary>
        private const int RequestCodeOpenDirectory = 1;

        /// <summary>
        /// Revealed by the adapter's end-of-animation callback once the selection buttons should
        /// show.
        /// </summary>
        private View _selectingButtonsLayout;
        /// <summary>
        /// Stored so OnDestroy can unsubscribe the same delegate from the view model.
        /// </summary>
        private PropertyChangedEventHandler _viewModelOnPropertyChanged;
        /// <summary>
        /// Shown while an imported file is read, hidden again on the GUI thread; the adapter also
        /// receives it.
        /// </summary>
        private LinearLayout _loadingLayout;

        private RecyclerView _configurationFilesRecyclerView;
        private View _shareButton;
        /// <summary>
        /// Kept so OnDestroy can detach the same click handler it attached.
        /// </summary>
        private EventHandler _shareButtonEvent;
        /// <summary>
        /// Button and handler pairs from Functions.InitBasicGroupSelectingButtons; OnDestroy passes
        /// them back so each handler is unhooked.
        /// </summary>
        private ICollection<(View deleteButton, EventHandler deleteButtonEvent)> _configurationFilesGroupEvents;


        protected override void OnCreate(Bundle bundle)
        {
            // The theme is set before the base call and before any view is inflated so the layout
            // picks it up.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            
            // Must come before the FindViewById lookups that follow, which search this layout.
            SetContentView(Resource.Layout.open_events_history_view);
            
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

        private void InitList()
        {
            _loadingLayout = FindViewById<LinearLayout>(Resource.Id.loading_layout);
            _configurationFilesRecyclerView = FindViewById<RecyclerView>(Resource.Id.configuration_files_recycler_view);
            var dividerItemDecoration = new DividerItemDecoration(this);

            // Callback for the adapter; the recycler view argument is ignored and only the
            // selection bar is shown.
            void ButtonEndAnimation(RecyclerView recyclerView)
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
            }
            
            var adapter = new FileAdapter
                              (
                                  ViewModel,
                                  _configurationFilesRecyclerView, 
                                  _loadingLayout, 
                                  ButtonEndAnimation
                              );
            // Initial fill from the view model. After this the adapter is refreshed only when the
            // whole HistoryEventsFiles property changes.
            adapter.Add(ViewModel.HistoryEventsFiles);

            _configurationFilesRecyclerView.AddItemDecoration(dividerItemDecoration);
            _configurationFilesRecyclerView.SetAdapter(adapter);
            _configurationFilesRecyclerView.NestedScrollingEnabled = false;
            // Vertical list that is not reversed. Auto-measure lets it size to its items, since
            // nested scrolling is turned off above.
            LinearLayoutManager layoutManager = new LinearLayoutManager(this, (int)global::Android.Widget.Orientation.Vertical, false) { AutoMeasureEnabled = true };
            _configurationFilesRecyclerView.SetLayoutManager(layoutManager);

            _viewModelOnPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName == nameof(OpenEventsHistoryAndroidViewModel.HistoryEventsFiles))
                {
                    // ChangeCollection gives the adapter the new collection rather than adding to
                    // the old one.
                    adapter.ChangeCollection(ViewModel.HistoryEventsFiles);
                }
            };

            ViewModel.PropertyChanged += _viewModelOnPropertyChanged;

            var selectAllButton = FindViewById(Resource.Id.select_all_button);

            // The delete callback casts each selected item to FileBase and hands the array to the
            // view model's Remove.
            _configurationFilesGroupEvents = Functions.InitBasicGroupSelectingButtons(adapter, selectAllButton,
                items =>
                {
                    var files = ((IEnumerable)items).Cast<FileBase>().ToArray();
                    if (files == null)
                    {
                        return;
                    }

                    ViewModel.Remove(files);
                });

            // Assigned, not added, so each new activity instance replaces the callback set by an
            // earlier one. The view model calls it with a single file, which is opened as text
            // under the name shared_history_events.
            ViewModel.OpenFileInExternalApp = file =>
            {
                Functions.OpenTextFileInExternalApp(this, "shared_history_events", file);
            };

            // Shares every item selected in the adapter at the time of the click.
            _shareButtonEvent = (sender, args) =>
            {
                var files = adapter.GetAllSelectedItems();
                Functions.ShareFiles(this, "shared_history_events", files);
            };

            _shareButton.Click += _shareButtonEvent;
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.events_history_list_title_text_view).Text = CoreResource.EventsHistoryList;
            FindViewById<TextView>(Resource.Id.empty_list_text_view).Text = CoreResource.EmptyList;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Marks this activity as current on every resume so the app context targets the
            // visible screen.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        protected override void OnDestroy()
        {
            // Removes the view model, selection and share handlers after the base teardown, so
            // none of them reaches this destroyed activity.
            base.OnDestroy();

            ViewModel.PropertyChanged -= _viewModelOnPropertyChanged;
            Functions.OnDestroyBasicGroupSelectingButtons(_configurationFilesGroupEvents);
            _shareButton.Click -= _shareButtonEvent;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.open_events_history_menu_items, menu);
            // InitMenu prepares the inflated items with the current resources and theme before the
            // import title is set.
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.import).SetTitle(CoreResource.Import);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home finishes the activity. The import check still runs, and every path returns the
            // base handler's result.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            if (item.ItemId == Resource.Id.import)
            {
                var intent = new Intent(Intent.ActionGetContent);
                intent.AddCategory(Intent.CategoryOpenable);
                // The picker is asked for text/csv, while the name check after it also admits
                // names ending in log.
                intent.SetType("text/csv");

                StartActivityForResult(intent, RequestCodeOpenDirectory);
            }

            return base.OnOptionsItemSelected(item);
        }
        

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            var context = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();

            if (requestCode == RequestCodeOpenDirectory)
            {
                // Nothing happens when the picker returns no Uri, as after a cancel.
                if (data?.Data != null)
                {
                    var uri = data.Data;

                    // For a content Uri this is the display name, used both for the check and as
                    // the name passed to ImportHistoryEvents.
                    var filePath = GetPath(context.Context, uri);
                    if (!IsSupportedEventsHisotryFile(filePath))
                    {
                        return;
                    }

                    _loadingLayout.Visibility = ViewStates.Visible;

                    // Reading happens on a worker thread. Only the overlay change and the import
                    // call go back to the GUI thread.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        var readedBuffer = LoadBinaryFile(uri);

                        WindowHelper.ExecuteOnGuiThread(() =>
                        {
                            _loadingLayout.Visibility = ViewStates.Invisible;

                            ViewModel.ImportHistoryEvents(filePath, readedBuffer);
                        });
                    });
                }
            }
            else
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        private bool IsSupportedEventsHisotryFile(string fileName)
        {
            // Case-sensitive suffix match with no dot required: events.csv and device.log pass,
            // while events.txt and a null name fail.
            return fileName != null && (fileName.EndsWith("csv") || fileName.EndsWith("log"));
        }

        public byte[] LoadBinaryFile(global::Android.Net.Uri uri)
        {
            // The BinaryReader in the overload below disposes this stream.
            var stream = BaseContext.ContentResolver.OpenInputStream(uri);
            return LoadBinaryFile(stream);
        }

        /// <summary>
        /// Collects bytes until ReadByte throws at the end of the stream, then returns them; an
        /// empty stream gives an empty array.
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
        /// Returns the provider's display name for content URIs, falling back to the last part of
        /// the _data column, the full path for file URIs, or null for other schemes.
        /// </summary>
        private string GetPath(Context context, global::Android.Net.Uri uri)
        {
            string result = null;
            switch (uri.Scheme)
            {
                case "content":
                    var cursor = context.ContentResolver.Query(uri, null, null, null, null);
                    if (cursor.MoveToFirst())
                    {
                        result = cursor.GetString(cursor.GetColumnIndex("_display_name"));
                    }

                    // A display name found by the first query ends the search; the _data query
                    // runs only without one.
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
                    // Cuts everything up to the last slash: /data/logs/a.csv gives a.csv.
                    if (fileName.Contains("/"))
                    {
                        int lastIndex = fileName.LastIndexOf("/") + 1;
                        fileName = fileName.Substring(lastIndex, fileName.Length - lastIndex);
                    }
                    result = fileName;
                    break;
                case "file":
                    // File URIs return the whole path, which still ends in the file's own name.
                    result = uri.Path;
                    break;
            }

            return result;
        }
    }
}
