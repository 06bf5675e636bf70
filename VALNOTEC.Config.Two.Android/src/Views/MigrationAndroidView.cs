/*
 * Activity that imports configuration files and migrates them to a chosen target device type.
 * OnCreate sets the theme, content view and toolbar, and InitList wires two lists. The file list
 * is a FileAdapter over ViewModel.ConfigurationFiles, with selection buttons for removing files.
 * The device list is a DeviceAdapter over ViewModel.Devices in a centered flexbox layout, and a
 * click on a device sets the migration target. The add button opens the system file picker.
 * OnActivityResult filters the chosen file by extension, reads its bytes on a background task and
 * hands them to ViewModel.ImportConfiguration on the GUI thread. The toolbar menu starts migration
 * and shows device info, and the property-change handlers kept in fields are detached in
 * OnDestroy.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using System.Text;
using Android.Views;
using Android.Content.Res;
using System.ComponentModel;
using System.Collections.Generic;
using Application.Core.Resources;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Core.Utils;
using NLog;
using MvvmCross;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Adapters.Files;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Device;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Decorators;
using System.Linq;
using Android.Net;
using Android.Provider;
using System.IO;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "MigrationAndroidView", Theme = "@style/Theme")]
    public class MigrationAndroidView : MvxAppCompatActivity<MigrationAndroidViewModel>
	{
		/// <summary>
		/// Request code passed to StartActivityForResult by the add button and matched in
		/// OnActivityResult; results with any other code go to the base implementation.
		/// </summary>
		private const int RequestCodeOpenDirectory = 1;

		/// <summary>
		/// Handler registered in InitList that refills the two adapters; it is kept in a field so
		/// OnDestroy can detach it.
		/// </summary>
		private PropertyChangedEventHandler _viewModelOnPropertyChanged;
		/// <summary>
		/// Handler from OnCreateOptionsMenu that keeps the migrate item's check state in step with
		/// CanMigrate.
		/// </summary>
		private PropertyChangedEventHandler _canMigrateOnPropertyChanged;
		/// <summary>
		/// Pairs returned by Functions.InitBasicGroupSelectingButtons, handed back to
		/// Functions.OnDestroyBasicGroupSelectingButtons in OnDestroy.
		/// </summary>
		private ICollection<(View, EventHandler)> _configurationFilesGroupEvents;
		/// <summary>
		/// Loading overlay shown while a picked file is read or a migration starts; it is assigned
		/// in InitList, and OnOptionsItemSelected checks it for null before use.
		/// </summary>
		private LinearLayout _loadingLayout;
        /// <summary>
        /// Made visible, with _standardButtons hidden, when the file list enters selection mode.
        /// </summary>
        private View _selectingButtonsLayout;
		private View _standardButtons;

		protected override void OnCreate(Bundle bundle)
		{
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch (Exception xe)
            {
            }

            // SetContentView must come before the FindViewById calls below, since they look up
            // views in this layout.
            SetContentView(Resource.Layout.activity_migration);

            _selectingButtonsLayout = FindViewById(Resource.Id.SelectingButtonsLayout);
            _standardButtons = FindViewById(Resource.Id.StandardButtonsLayout);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.MigrationToolbar);

            SetSupportActionBar(toolbar);
            // Up navigation is enabled here and handled in OnOptionsItemSelected, which finishes
            // the activity.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            InitList();
            var button = FindViewById<ImageButton>(Resource.Id.AddConfigurationFilesButton);

            // The picker asks for openable content of type application/octet-stream; its result
            // arrives in OnActivityResult under RequestCodeOpenDirectory.
            button.Click += (events, args) =>
            {
                Task.Run(() =>
                {
                    var intent = new Intent(Intent.ActionGetContent);
                    intent.AddCategory(Intent.CategoryOpenable);
                    intent.SetType("application/octet-stream");

                    StartActivityForResult(intent, RequestCodeOpenDirectory);
                });
            };
        }

		/// <summary>
		/// Fills the labels from the shared resource strings; both empty-list labels use the same
		/// EmptyList text.
		/// </summary>
		private void InitLocale()
		{
			FindViewById<TextView>(Resource.Id.ConfigurationFilesTextView).Text = Application.Core.Resources.Resource.Configuration;
			FindViewById<TextView>(Resource.Id.TargetDeviceTypeTextView).Text = Application.Core.Resources.Resource.TargetDeviceType;
			FindViewById<TextView>(Resource.Id.GroupEmptyTextView).Text = Application.Core.Resources.Resource.EmptyList;
			FindViewById<TextView>(Resource.Id.DevicesEmptyTextView).Text = Application.Core.Resources.Resource.EmptyList;
		}

		private void InitList()
		{
			var _applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();

			var _rvConfigurationFiles = FindViewById<RecyclerView>(Resource.Id.ConfigurationFilesGroupRecyclerView);
            _loadingLayout = FindViewById<LinearLayout>(Resource.Id.LoadingLayout);
            var itemDecoration = new Decorators.DividerItemDecoration(this);
			// Called by the file adapter when selection starts; it swaps the standard buttons for
			// the selection buttons.
			Action<RecyclerView> onSelecting = (recyclerView) =>
			{
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            };
			// The adapter also receives the loading layout and the selection callback, and it is
			// filled with the current files before the list is attached.
			var fileAdapter = new FileAdapter(ViewModel, _rvConfigurationFiles, _loadingLayout, onSelecting);

            fileAdapter.Add(ViewModel.ConfigurationFiles);
			_rvConfigurationFiles.AddItemDecoration(itemDecoration);
            _rvConfigurationFiles.SetAdapter(fileAdapter);
            _rvConfigurationFiles.NestedScrollingEnabled = false;
            var linearLayout = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };
            _rvConfigurationFiles.SetLayoutManager(linearLayout);

            var rootGroup = FindViewById(Resource.Id.GroupLayout);
            // The removal callback receives the selected items as an object, casts each item to
            // FileBase and passes the resulting array to ViewModel.Remove.
            _configurationFilesGroupEvents = Functions.InitBasicGroupSelectingButtons(fileAdapter, rootGroup, (items) => {
                var files = ((System.Collections.IEnumerable)items).Cast<FileBase>().ToArray();

                if (files == null) return;
                ViewModel.Remove(files);
            });



            var rvDevices = FindViewById<RecyclerView>(Resource.Id.DevicesGroupRecyclerView);
			// A click on a device sets it as the migration target through SetTargetDeviceCommand.
			var deviceAdapter = new DeviceAdapter(device =>
            {
                ViewModel.SetTargetDeviceCommand(device);
            }, rvDevices, null);

            deviceAdapter.ChangeCollection(ViewModel.Devices);
            rvDevices.SetAdapter(deviceAdapter);
            rvDevices.NestedScrollingEnabled = false;
            
            // Devices flow left to right in rows and are centered, rather than stacked vertically
            // like the file list.
            var flowLayout = new global::Android.Flexbox.FlexboxLayoutManager(ApplicationContext)
            {
                FlexDirection = global::Android.Flexbox.FlexDirection.Row,
                JustifyContent = global::Android.Flexbox.JustifyContent.Center
            };
            FindViewById<RecyclerView>(Resource.Id.DevicesGroupRecyclerView).SetLayoutManager(flowLayout);

            // The adapters are refilled only when the view model reports a new ConfigurationFiles
            // or Devices value; all other property names are ignored.
            _viewModelOnPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.ConfigurationFiles))
                {
                    fileAdapter.ChangeCollection(ViewModel.ConfigurationFiles);
                }

                if (args.PropertyName == nameof(ViewModel.Devices))
                {
                    deviceAdapter.ChangeCollection(ViewModel.Devices);
                }
            };

            ViewModel.PropertyChanged += _viewModelOnPropertyChanged;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Registers this activity as the current one in the shared application context each
            // time it comes to the front.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(VALNOTEC.Config.Two.Android.Resource.Menu.toolbox_menu, menu);

            Functions.InitMenu(Resources, Theme, menu, PackageName);

            // The item's check state comes from CanMigrate through Functions.SetDialogCheckState,
            // once now and again from the handler below on every CanMigrate change.
            var migrateItem = menu.FindItem(Resource.Id.migration_menu_item);

            migrateItem.SetTitle(Application.Core.Resources.Resource.Migration);
            Functions.SetDialogCheckState(Resources, Theme, ViewModel.CanMigrate, migrateItem, PackageName);
            // The handler from an earlier menu is replaced, and OnDestroy detaches the current one.
            ViewModel.PropertyChanged -= _canMigrateOnPropertyChanged;
            _canMigrateOnPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.CanMigrate))
                {
                    Functions.SetDialogCheckState(Resources, Theme, ViewModel.CanMigrate, migrateItem, PackageName);
                }
            };
            ViewModel.PropertyChanged += _canMigrateOnPropertyChanged;

            menu.FindItem(Resource.Id.info_menu_item).SetTitle(Application.Core.Resources.Resource.Info);

            return base.OnCreateOptionsMenu(menu);
        }

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The three item checks are separate ifs, so every path, including Home after Finish,
			// still reaches the base call at the end.
			if (item.ItemId == global::Android.Resource.Id.Home)
			{
				Finish();
			}

			if (item.ItemId == Resource.Id.migration_menu_item)
			{
                // The loading overlay is made visible before MigrateCommand is called.
                if (_loadingLayout != null)
                {
                    _loadingLayout.Visibility = ViewStates.Visible;
                }
				ViewModel.MigrateCommand();	
			}

            if (item.ItemId == Resource.Id.info_menu_item)
            {
                // Info dialog built from the devices_info layout, whose text is ViewModel.Info,
                // with a single OK button that only closes it.
                var builder = new global::Android.App.AlertDialog.Builder(this);
                var view = LayoutInflater.Inflate(Resource.Layout.devices_info, null);
                var titleTextView = view.FindViewById<TextView>(Resource.Id.DevicesInfoTextView);

                titleTextView.Text = ViewModel.Info;

                builder.SetTitle(Application.Core.Resources.Resource.InformationsAboutDevice)
                    .SetView(view)
                    .SetPositiveButton(Application.Core.Resources.Resource.Ok, (s, e) => { });

                var alert = builder.Create();

                alert.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

                // If the dialog cannot be shown, the failure is logged rather than rethrown.
                try
                {
                    alert.Show();
                }
                catch (Exception xe)
                {
                    LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {xe}");
                }
            }

            return base.OnOptionsItemSelected(item);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Detaches the handlers from InitList and OnCreateOptionsMenu, the ones the fields hold.
			ViewModel.PropertyChanged -= _viewModelOnPropertyChanged;
			ViewModel.PropertyChanged -= _canMigrateOnPropertyChanged;
            // Releases the selection-button handlers gathered in InitList.
            Functions.OnDestroyBasicGroupSelectingButtons(_configurationFilesGroupEvents);
        }

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			var _applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();

			// Only picker results are handled here; a picker result with no data URI falls through
			// without reaching the base method.
			if (requestCode == RequestCodeOpenDirectory)
			{
				if (data?.Data != null)
				{
					var uri = data.Data;
					// The name from GetPath is used only for the extension check and as the name
					// passed to ImportConfiguration; the bytes themselves are read from the URI.
					var filePath = GetPath(_applicationContext.Context, uri);

					// Names that do not end in emi or cmi return here without any message; for
					// example, a.emi passes and a.txt stops.
					if (!IsConfigurationFile(filePath)) return;

					_loadingLayout.Visibility = ViewStates.Visible;
					// The file is read off the GUI thread, and both outcomes switch back to it to
					// hide the overlay; only a successful read leads to an import.
					Task.Run(() =>
					{
						byte[] readData;
						try
						{
							readData = LoadBinaryFile(uri);
						}
						catch (Exception xe)
						{
							LogManager.GetCurrentClassLogger().Error($"Cannot read file - {xe}");
							WindowHelper.ExecuteOnGuiThread(() =>
							{
								_loadingLayout.Visibility = ViewStates.Invisible;
							});
							return;
						}

						WindowHelper.ExecuteOnGuiThread(() =>
						{
							_loadingLayout.Visibility = ViewStates.Invisible;
							ViewModel.ImportConfiguration(filePath, readData);
						});
					});

					return;
				}
			}
			else
			{
				base.OnActivityResult(requestCode, resultCode, data);
			}
		}

		/// <summary>
		/// A plain suffix test that is case-sensitive and needs no dot, so any name ending in the
		/// letters emi or cmi passes; null returns false.
		/// </summary>
		private bool IsConfigurationFile(string fileName)
		{
			return fileName != null && (fileName.EndsWith("emi") || fileName.EndsWith("cmi"));
		}

		public byte[] LoadBinaryFile(global::Android.Net.Uri uri)
		{
			// Opens the content stream through the ContentResolver; the overload below reads it to
			// the end and disposes it together with the BinaryReader.
			var stream = BaseContext.ContentResolver.OpenInputStream(uri);

			return LoadBinaryFile(stream);
		}

		private byte[] LoadBinaryFile(Stream stream)
		{
			// Bytes are added one at a time, and the loop ends only when ReadByte throws; the
			// bytes collected up to that point are returned.
			var list = new List<byte>();

			using (BinaryReader reader = new BinaryReader(stream))
			{
				// Read the entire file
				while (true)
				{
					try
					{
						var data = reader.ReadByte();
						list.Add(data);
					}
					catch
					{
						return list.ToArray();
					}
				}
			}
		}

		/// <summary>
		/// Resolves a file name for a URI. For content URIs it is the provider's display name, or
		/// else the last segment of the _data column. For file URIs it is the full path, and any
		/// other scheme yields null, which IsConfigurationFile rejects.
		/// </summary>
		public string GetPath(Context context, global::Android.Net.Uri uri)
		{
			string result = null;

			switch (uri.Scheme)
			{
				case "content":
					var returnCursor = context.ContentResolver.Query(uri, null, null, null, null);
					if (returnCursor.MoveToFirst())
					{
						result = returnCursor.GetString(returnCursor.GetColumnIndex(OpenableColumns.DisplayName));
					}

					// The _data column is queried only when no display name was found.
					if (result != null) break;


					var projection = new string[] { "_data" };
					var cursor = context.ContentResolver.Query(uri, projection, null, null, null);

					if (cursor.MoveToFirst())
					{
						string path = cursor.GetString(cursor.GetColumnIndex("_data"));
						// Keeps the text after the last slash; for example, /storage/x/a.emi
						// becomes a.emi.
						if (path.Contains("/"))
						{
							int lastIndex = path.LastIndexOf("/") + 1;
							path = path.Substring(lastIndex, path.Length - lastIndex);
						}

						result = path;
					}
					break;
				case "file":
					result = uri.Path;
					break;
			}

			return result;
		}
	}
}
