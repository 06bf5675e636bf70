/*
 * Wires RecyclerViews to the app's list adapters, tints menu items with a color from the color
 * service, copies files into an app-specific external directory and hands them to other apps
 * through FileProvider intents, highlights search text, handles the soft keyboard and theme, and
 * wires a selection-mode button bar. Most list builders run in one order: find the RecyclerView by
 * id, log and return early if it is missing, fill a new adapter, then attach that adapter with a
 * divider and a vertical LinearLayoutManager. The menu helpers take the color from whichever
 * activity the IoC-resolved application context reports as current, so one must be current when
 * they run. The file helpers delete and recreate each target file before writing it, then expose
 * it through the package's ".fileprovider" authority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Adapters.ListItems;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using FFImageLoading;
using global::Android.Text.Style;
using global::Android.Widget;
using NLog;
using AppConfigurationAndroid = VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid;

namespace VALNOTEC.Config.Two.Android.Utils
{
    public static class Functions
    {
        /// <summary>
        /// Finds the RecyclerView inside the given view and fills a ListAdapter from group.Items.
        /// It subscribes to the group so that a later replacement of Items refills the same
        /// adapter. Returns null when the id is not found, so callers must check the result.
        /// </summary>
        public static RecyclerView.Adapter InitGroup(Activity activity, View view, GroupListItemModel group, int resourceId, IOnStartDragListener onStartDragListener = null)
        {
            var divider = new DividerItemDecoration(activity);
            var recyclerView = view.FindViewById<RecyclerView>(resourceId);

            // When the view is missing, the method returns before any adapter is created and
            // before the group handler is attached, so the group gets no subscription.
            if (recyclerView == null)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot init RecyclerView with id={resourceId}, activity={activity.Title}");
                return null;
            }

            var listBasicAdapter = new ListAdapter(activity, onStartDragListener);
            // This first fill is needed because the handler below reacts only to later property
            // changes, not to the current value.
            listBasicAdapter.ChangeCollection(group.Items);

            recyclerView.AddItemDecoration(divider);
            recyclerView.SetAdapter(listBasicAdapter);
            // Of the list builders in this class, only this one sets HasFixedSize.
            recyclerView.HasFixedSize = true;
            recyclerView.NestedScrollingEnabled = false;

            // AutoMeasureEnabled lets the layout manager size the list to its content, which pairs
            // with the disabled nested scrolling when the list sits inside another scrolling
            // parent.
            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };

            recyclerView.SetLayoutManager(layoutManager);

            // The subscription stays on the group after this method returns. Property names other
            // than Items fall through the switch and leave the adapter alone.
            group.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(ListItemModel.Items):
                        listBasicAdapter.ChangeCollection(group.Items);
                        break;
                }
            };

            return listBasicAdapter;
        }

        /// <summary>
        /// Builds an inline list inside the given view. Items are added once and nothing is
        /// subscribed, so later changes to the collection are not pushed here. The optional
        /// positive button is handed to the adapter as is.
        /// </summary>
        public static void InitInlineGroup(Activity activity, View view, ICollection<ListItemModel> items, int resourceId, Button positiveButton = null)
        {
            var divider = new DividerItemDecoration(activity);
            var recyclerView = view.FindViewById<RecyclerView>(resourceId);

            if (recyclerView == null)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot init RecyclerView with id={resourceId}, activity={activity.Title}");
                return;
            }

            var listInlineAdapter = new ListInlineAdapter(activity, positiveButton);
            listInlineAdapter.Add(items);

            recyclerView.AddItemDecoration(divider);
            recyclerView.SetAdapter(listInlineAdapter);
            recyclerView.NestedScrollingEnabled = false;

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };

            recyclerView.SetLayoutManager(layoutManager);
        }

        /// <summary>
        /// Recolors a menu item's title. A null item or null text leaves the item untouched.
        /// </summary>
        internal static void SetMenuItemTitle(IMenuItem menuItem, string text)
        {
            if (menuItem == null || text == null)
            {
                return;
            }
            // Both services are resolved on every call. The color is read from the current
            // activity's resources, not from the item's own context.
            var applicationContext = MvvmCross.Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            var colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();

            // The color service maps the numeric key to an actual color resource id, which is then
            // read from the current activity's resources.
            var color = applicationContext.CurrentActivity.Resources.GetColor(colorService.GetColorId(2130772524));

            var title = new SpannableString(text);

            // The span runs from 0 to Length (end exclusive), so it covers every character. For
            // "Save" it colors indexes 0 to 3.
            title.SetSpan(new ForegroundColorSpan(color), 0, title.Length(), 0);

            menuItem.SetTitle(title);
        }

        /// <summary>
        /// Overload that takes a plain item list and searches parentView when one is given,
        /// otherwise the whole activity. Unlike the group overload, it does not listen for later
        /// changes, so callers refill the returned adapter themselves.
        /// </summary>
        public static ListAdapter InitGroup(Activity activity, IList<ListItemModel> items, int resourceId,
            IOnStartDragListener onStartDragListener = null, View parentView = null)
        {
            var divider = new DividerItemDecoration(activity);
            // Searching parentView lets a fragment or dialog layout be used without the
            // RecyclerView being in the activity's content view.
            var recyclerView = parentView == null ? activity.FindViewById<RecyclerView>(resourceId) : parentView.FindViewById<RecyclerView>(resourceId);

            if (recyclerView == null)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot init RecyclerView with id={resourceId}, activity={activity.Title}");
                return null;
            }

            var listBasicAdapter = new ListAdapter(activity, onStartDragListener);
            listBasicAdapter.ChangeCollection(items);

            recyclerView.AddItemDecoration(divider);
            recyclerView.SetAdapter(listBasicAdapter);
            recyclerView.NestedScrollingEnabled = false;

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };

            recyclerView.SetLayoutManager(layoutManager);

            return listBasicAdapter;
        }

        /// <summary>
        /// Activity-level version of the inline list, with no positive button passed to the
        /// adapter.
        /// </summary>
        public static void InitInlineGroup(Activity activity, ICollection<ListItemModel> items, int resourceId)
        {
            var divider = new DividerItemDecoration(activity);
            var recyclerView = activity.FindViewById<RecyclerView>(resourceId);

            if (recyclerView == null)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot init RecyclerView with id={resourceId}, activity={activity.Title}");
                return;
            }

            var listInlineAdapter = new ListInlineAdapter(activity, null);
            listInlineAdapter.Add(items);

            recyclerView.AddItemDecoration(divider);
            recyclerView.SetAdapter(listInlineAdapter);
            recyclerView.NestedScrollingEnabled = false;

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };

            recyclerView.SetLayoutManager(layoutManager);
        }

        /// <summary>
        /// Builds a list of checkable wrappers found in the activity. Returns null when the id is
        /// missing.
        /// </summary>
        public static CheckableWrapperListAdapter InitGroup(Activity activity, IList<CheckableListItemWrapper> items, int resourceId)
        {
            var divider = new DividerItemDecoration(activity);
            var recyclerView = activity.FindViewById<RecyclerView>(resourceId);

            if (recyclerView == null)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot init RecyclerView with id={resourceId}, activity={activity.Title}");
                return null;
            }

            var adapter = new CheckableWrapperListAdapter(activity);
            adapter.ChangeCollection(items);

            recyclerView.AddItemDecoration(divider);
            recyclerView.SetAdapter(adapter);
            recyclerView.NestedScrollingEnabled = false;

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };

            recyclerView.SetLayoutManager(layoutManager);

            return adapter;
        }

        /// <summary>
        /// Same as the activity overload, but the RecyclerView is looked up inside the given view.
        /// </summary>
        public static CheckableWrapperListAdapter InitGroup(Activity activity, View view, IList<CheckableListItemWrapper> items, int resourceId)
        {
            var divider = new DividerItemDecoration(activity);
            var recyclerView = view.FindViewById<RecyclerView>(resourceId);

            if (recyclerView == null)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot init RecyclerView with id={resourceId}, activity={activity.Title}");
                return null;
            }

            var adapter = new CheckableWrapperListAdapter(activity);
            adapter.ChangeCollection(items);

            recyclerView.AddItemDecoration(divider);
            recyclerView.SetAdapter(adapter);
            recyclerView.NestedScrollingEnabled = false;

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };

            recyclerView.SetLayoutManager(layoutManager);

            return adapter;
        }

        /// <summary>
        /// Builds the zones-and-devices list. The adapter gets the RecyclerView itself, the
        /// startSelecting callback and the optional view model. Items are added before the adapter
        /// is attached. Returns null when the id is missing.
        /// </summary>
        public static ZonesAndDevicesObservableAdapter InitZonesAndDevicesObservableGroup(Activity activity, View view, ICollection<object> items, int resourceId,
           Action<RecyclerView> startSelecting, bool addStickyHeader = true, IHasConnectedDevicesViewModel hasConnectedDevicesViewModel = null)
        {
            var divider = new DividerItemDecoration(activity);
            var recyclerView = view.FindViewById<RecyclerView>(resourceId);

            if (recyclerView == null)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot init RecyclerView with id={resourceId}, activity={activity.Title}");
                return null;
            }

            var adapter = new ZonesAndDevicesObservableAdapter(recyclerView, hasConnectedDevicesViewModel, startSelecting);

            adapter.Add(items);

            recyclerView.SetAdapter(adapter);

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };
            recyclerView.SetLayoutManager(layoutManager);

            // The sticky header decoration is built from the adapter and added before the divider.
            // RecyclerView applies decorations in the order they are added, so headers come first.
            if (addStickyHeader)
            {
                var headersDecoration = new StickyHeaderDecoration(adapter);
                recyclerView.AddItemDecoration(headersDecoration);
            }

            recyclerView.AddItemDecoration(divider);
            recyclerView.NestedScrollingEnabled = false;

            return adapter;
        }

        /// <summary>
        /// Same steps as the zones-and-devices builder, using the transmitter inputs/outputs
        /// adapter, including the optional sticky header added ahead of the divider.
        /// </summary>
        public static TransmitterInputsOutputsObservableAdater InitTransmitterInputsOutputsObservableGroup(Activity activity, View view, ICollection<object> items, int resourceId,
            Action<RecyclerView> startSelecting, bool addStickyHeader = true, IHasConnectedDevicesViewModel hasConnectedDevicesViewModel = null)
        {
            var divider = new DividerItemDecoration(activity);
            var recyclerView = view.FindViewById<RecyclerView>(resourceId);

            if (recyclerView == null)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot init RecyclerView with id={resourceId}, activity={activity.Title}");
                return null;
            }

            var adapter = new TransmitterInputsOutputsObservableAdater(recyclerView, hasConnectedDevicesViewModel, startSelecting);

            adapter.Add(items);

            recyclerView.SetAdapter(adapter);

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };
            recyclerView.SetLayoutManager(layoutManager);

            if (addStickyHeader)
            {
                var headersDecoration = new StickyHeaderDecoration(adapter);
                recyclerView.AddItemDecoration(headersDecoration);
            }

            recyclerView.AddItemDecoration(divider);
            recyclerView.NestedScrollingEnabled = false;

            return adapter;
        }

        /// <summary>
        /// Tints the icon of every item in the menu with the same color the title helper uses. The
        /// color comes from the current activity through the IoC container.
        /// </summary>
        public static void InitMenu(Resources resources, Resources.Theme theme, IMenu menu, string packageName)
        {
            var applicationContext = MvvmCross.Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            var colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();

            var color = applicationContext.CurrentActivity.Resources.GetColor(colorService.GetColorId(2130772524));

            for (var i = 0; i < menu.Size(); i++)
            {
                // Items without an icon are skipped by the null-conditional call instead of
                // throwing.
                menu.GetItem(i).Icon?.SetColorFilter(color, PorterDuff.Mode.SrcIn);
            }
        }

        /// <summary>
        /// Loads the named vector drawable from the given package and tints it with the normal or
        /// the disabled color. It then sets the item's enabled state and icon to match isEnabled.
        /// </summary>
        public static void SetDialogCheckState(Resources resources, Resources.Theme theme, bool isEnabled,
            IMenuItem menuItem, string packageName, string iconName = "check")
        {
            var applicationContext = MvvmCross.Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            var colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();

            var color = applicationContext.CurrentActivity.Resources.GetColor(colorService.GetColorId(2130772524));
            var colorDisable = applicationContext.CurrentActivity.Resources.GetColor(colorService.GetColorId(2130772680));
            // GetIdentifier returns 0 when no drawable has that name. The ternary then skips
            // creation and leaves check null.
            var checkId = resources.GetIdentifier(iconName, "drawable", packageName);
            var check = checkId != 0 ? AndroidX.VectorDrawable.Graphics.Drawable.VectorDrawableCompat.Create(resources, checkId, theme) : null;

            // With no drawable, the method returns before touching the item, so neither its
            // enabled state nor its icon changes.
            if (check == null)
            {
                return;
            }

            if (isEnabled)
            {
                check.SetColorFilter(color, PorterDuff.Mode.SrcIn);
                menuItem.SetEnabled(true);
            }
            else
            {
                check.SetColorFilter(colorDisable, PorterDuff.Mode.SrcIn);
                menuItem.SetEnabled(false);
            }

            // The icon is set after tinting, so the item shows the tinted drawable.
            menuItem.SetIcon(check);
        }

        /// <summary>
        /// Loads the named vector drawable and sets it as the item's icon, tinted with the normal
        /// color. An unknown name leaves the item unchanged.
        /// </summary>
        public static void SetMenuItemIcon(Resources resources, Resources.Theme theme, IMenuItem menuItem, string packageName, string iconName)
        {
            var applicationContext = MvvmCross.Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            var colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();

            var color = applicationContext.CurrentActivity.Resources.GetColor(colorService.GetColorId(2130772524));
            var checkId = resources.GetIdentifier(iconName, "drawable", packageName);
            var check = checkId != 0 ? AndroidX.VectorDrawable.Graphics.Drawable.VectorDrawableCompat.Create(resources, checkId, theme) : null;

            if (check == null)
            {
                return;
            }

            check.SetColorFilter(color, PorterDuff.Mode.SrcIn);

            menuItem.SetIcon(check);
        }

        /// <summary>
        /// Writes the given bytes to a file under the app's external files directory and opens a
        /// chooser to send it to another app. Everything before the try block runs unguarded, so an
        /// I/O or FileProvider exception goes to the caller; only a failure while starting the
        /// chooser is logged.
        /// </summary>
        public static void ShareFile(Activity activity, string dictioranyName, string fileName, byte[] content)
        {
            // The cleaned name is used for the file on disk, the intent title and the chooser
            // title alike.
            fileName = CheckFilesName(fileName);

            var file = new Java.IO.File(activity.GetExternalFilesDir(""), dictioranyName);

            // Mkdir creates only this one folder inside the external files directory. Its return
            // value, false when the folder already exists, is ignored.
            file.Mkdir();

            var newFile = new Java.IO.File(file, fileName);

            // Deleting first means an earlier file with the same name is replaced rather than
            // appended to.
            if (newFile.Exists())
            {
                newFile.Delete();
            }

            newFile.CreateNewFile();

            var fileOutputStream = new Java.IO.FileOutputStream(newFile);

            fileOutputStream.Write(content);
            fileOutputStream.Flush();
            fileOutputStream.Close();

            // GetUriForFile needs a provider declared with this authority whose paths cover the
            // external files directory; otherwise no URI is produced.
            var uri = FileProvider.GetUriForFile(global::Android.App.Application.Context, global::Android.App.Application.Context.PackageName + ".fileprovider", newFile);

            try
            {
                var intent = new Intent();

                intent.SetType("plain/text");
                intent.SetAction("android.intent.action.SEND");
                intent.PutExtra("android.intent.extra.TITLE", fileName);
                intent.PutExtra("android.intent.extra.STREAM", uri);
                // GrantReadUriPermission lets the receiving app read the content URI. NewTask
                // allows the start to run outside the caller's task.
                intent.AddFlags(ActivityFlags.NewTask);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                activity.StartActivity(Intent.CreateChooser(intent, fileName));
            }
            catch
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot share files: {uri}");
            }
        }

        /// <summary>
        /// Copies the file's stored bytes into a shareable copy and opens it for viewing as plain
        /// text through a chooser. The caller's file object is changed, since its FileName is
        /// replaced with the cleaned name.
        /// </summary>
        public static void OpenTextFileInExternalApp(Activity activity, string dictioranyName, FileBase file)
        {
            file.FileName = CheckFilesName(file.FileName);

            var dictioranyFiles = new Java.IO.File(activity.GetExternalFilesDir(""), dictioranyName);

            dictioranyFiles.Mkdir();

            var fileService = MvvmCross.Mvx.IoCProvider.Resolve<IFileService>();
            var newFile = new Java.IO.File(dictioranyFiles, file.FileName);

            if (newFile.Exists())
            {
                newFile.Delete();
            }

            newFile.CreateNewFile();

            var fileOutputStream = new Java.IO.FileOutputStream(newFile);

            // The bytes are loaded from the original FilePath after the target was recreated and
            // opened, so the copy is written from scratch each time.
            var content = fileService.LoadBinaryFile(file.FilePath);

            fileOutputStream.Write(content);
            fileOutputStream.Flush();
            fileOutputStream.Close();

            var intentUri = FileProvider.GetUriForFile(global::Android.App.Application.Context, global::Android.App.Application.Context.PackageName + ".fileprovider", newFile);

            try
            {
                var intent = new Intent();

                // VIEW with data and type set together asks apps to display the content rather
                // than send it on.
                intent.SetAction("android.intent.action.VIEW");
                intent.SetDataAndType(intentUri, "text/plain");
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                activity.StartActivity(Intent.CreateChooser(intent, file.FileName));
            }
            catch
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot share files: {intentUri}");
            }
        }

        /// <summary>
        /// Copies each file into one shared folder, collects a content URI for each copy, and sends
        /// them all in a single SEND_MULTIPLE chooser.
        /// </summary>
        public static void ShareFiles(Activity activity, string dictioranyName, ICollection<FileBase> files)
        {
            // Names are cleaned in place on the caller's objects before any copy is made. If two
            // names end up the same, the later pass deletes and rewrites that file, so both URIs
            // point to the last content.
            CheckFilesNames(files);

            var dictioranyFiles = new Java.IO.File(activity.GetExternalFilesDir(""), dictioranyName);

            dictioranyFiles.Mkdir();

            var fileService = MvvmCross.Mvx.IoCProvider.Resolve<IFileService>();
            // PutParcelableArrayListExtra takes an IList of IParcelable, so the URIs are collected
            // under that type.
            IList<IParcelable> uris = new List<IParcelable>();

            foreach (var file in files)
            {
                var newFile = new Java.IO.File(dictioranyFiles, file.FileName);

                if (newFile.Exists())
                {
                    newFile.Delete();
                }

                newFile.CreateNewFile();

                var fileOutputStream = new Java.IO.FileOutputStream(newFile);

                var content = fileService.LoadBinaryFile(file.FilePath);

                fileOutputStream.Write(content);
                fileOutputStream.Flush();
                fileOutputStream.Close();

                var uri = FileProvider.GetUriForFile(global::Android.App.Application.Context, global::Android.App.Application.Context.PackageName + ".fileprovider", newFile);

                uris.Add(uri);
            }

            try
            {
                var intent = new Intent();

                intent.SetType("plain/text");
                intent.SetAction("android.intent.action.SEND_MULTIPLE");
                // The intent title and the chooser both use the localized "Files" resource string,
                // not a file name.
                intent.PutExtra("android.intent.extra.TITLE", Application.Core.Resources.Resource.Files);
                intent.PutParcelableArrayListExtra("android.intent.extra.STREAM", uris);
                intent.AddFlags(ActivityFlags.NewTask);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                activity.StartActivity(Intent.CreateChooser(intent, Application.Core.Resources.Resource.Files));
            }
            catch
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot share files: {uris}");
            }
        }

        /// <summary>
        /// Replaces each file's name with its cleaned form, changing the caller's objects.
        /// </summary>
        private static void CheckFilesNames(ICollection<FileBase> files)
        {
            foreach (var file in files)
            {
                file.FileName = file.FileName.RemoveSpecialCharacters();
            }
        }

        private static string CheckFilesName(string fileName)
        {
            return fileName.RemoveSpecialCharacters();
        }

        /// <summary>
        /// Returns the text with the first case-insensitive match of textToBold set in bold and
        /// underlined. If the filter is blank or not found, the text comes back plain. Both
        /// arguments must be non-null. Example: "Zone Kitchen" with "kit" gives startPos 5 and
        /// endPos 8, so "Kit" is styled.
        /// </summary>
        public static SpannableStringBuilder MakeSectionOfTextBold(string text, string textToBold)
        {
            var builder = new SpannableStringBuilder();

            // A filter of only spaces, such as "  ", fails the Trim check and goes to the
            // plain-text branch.
            if (textToBold.Length > 0 && textToBold.Trim() != "")
            {
                var realText = text.ToLower();
                var filter = textToBold.ToLower();

                // Both sides are lowercased before the search, so the positions found apply to the
                // original text as long as lowercasing keeps its length.
                var startPos = realText.IndexOf(filter);
                var endPos = startPos + filter.Length;

                // IndexOf returns -1 when there is no match, and the text is then returned without
                // spans.
                if (startPos < 0 || endPos < 0)
                {
                    builder.Append(text);

                    return builder;
                }

                if (startPos >= 0 && endPos >= 0)
                {
                    // The original text, not the lowercased copy, is appended, so the user sees
                    // its own casing with the spans laid over it.
                    builder.Append(text);

                    builder.SetSpan(new StyleSpan(TypefaceStyle.Bold), startPos, endPos, 0);
                    builder.SetSpan(new UnderlineSpan(), startPos, endPos, 0);
                }
            }
            else
            {
                builder.Append(text);

                return builder;
            }

            return builder;
        }

        /// <summary>
        /// Loads a colored SVG of the given size into the image through the shared pool. A null or
        /// empty resource name leaves the image as it was.
        /// </summary>
        public static void AddSvgImage(ImageView image, string iconResourceName, string color, int size = 50)
        {
            if (string.IsNullOrEmpty(iconResourceName))
            {
                return;
            }

            SvgImagePool
                .Get(iconResourceName,
                     color,
                     size)
                .Into(image);
        }

        /// <summary>
        /// StateAlwaysHidden sets the window's soft input mode, so the keyboard is kept hidden when
        /// the window gains focus rather than closed through the input manager.
        /// </summary>
        public static void HideKeyboard(Activity activity)
        {
            activity.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        /// <summary>
        /// Hides the keyboard for the window that the view belongs to. The view must be attached,
        /// since its WindowToken names that window.
        /// </summary>
        public static void HideKeyboardFrom(Context context, View view)
        {
            var inputMethodManager = (InputMethodManager)context.GetSystemService(Context.InputMethodService);

            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// ToggleSoftInput flips the keyboard state with a forced show, so calling this while the
        /// keyboard is already shown hides it.
        /// </summary>
        public static void ShowKeyboardFrom(Context context, View view)
        {
            var inputMethodManager = (InputMethodManager)context.GetSystemService(Context.InputMethodService);

            inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Extension that chooses the activity theme from the app configuration: Light gives
        /// SplashTheme and Dark gives SplashThemeOrange. Any other value leaves the current theme.
        /// It has to run before the activity inflates its views for the theme to take effect.
        /// </summary>
        public static void SetTheme(this Activity activity)
        {
            activity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // The configuration is cast to the Android type, so a configuration of any other type
            // throws here.
            switch (((AppConfigurationAndroid)MvvmCross.Mvx.IoCProvider.Resolve<IAppConfigurationService>().GetConfiguration()).Theme)
            {
                case Core.Models.ThemeColor.Light:
                {
                    activity.SetTheme(Resource.Style.SplashTheme);
                    break;
                }
                case Core.Models.ThemeColor.Dark:
                {
                    activity.SetTheme(Resource.Style.SplashThemeOrange);
                    break;
                }
            }
        }

        /// <summary>
        /// Fills a RecyclerView the caller supplies with partition info, using margin decorations.
        /// No layout manager is set here, so one must come from the layout or the caller.
        /// </summary>
        public static void SetPartitionInfo(RecyclerView partitionInfo, IList<ListItemPartitionModel> partitionPartitionInfo)
        {
            var divider = new MarginItemDecoration();
            var partitionInfoAdapter = new PartitionInfoAdapter();

            partitionInfoAdapter.ChangeCollection(partitionPartitionInfo);
            partitionInfo.AddItemDecoration(divider);
            partitionInfo.SetAdapter(partitionInfoAdapter);
        }

        /// <summary>
        /// A null view is ignored. TooltipText exists only from API level 26 (O), so on older
        /// devices the call does nothing.
        /// </summary>
        public static void ChangeTooltipText(this View view, string text)
        {
            if (view == null)
            {
                return;
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                view.TooltipText = text;
            }
        }

        /// <summary>
        /// Wires the selection-mode bar in the view to the adapter: delete, select all, unselect
        /// all and cancel. Returns each button paired with its click handler so the caller can
        /// unsubscribe later. Those four ids must exist, because their Click events are used
        /// without null checks. The share button only gets a tooltip and is not part of the result.
        /// </summary>
        public static ICollection<ValueTuple<View, EventHandler>> InitBasicGroupSelectingButtons<T>(IGroupSelectingAdapter<T> adapter, View view, Action<object> removeItems)
        {
            var selectingButtonsLayout = view.FindViewById(Resource.Id.selecting_buttons);
            var standardButtons = view.FindViewById(Resource.Id.standardButtons);
            var deleteButton = view.FindViewById(Resource.Id.delete);
            var selectAllButton = view.FindViewById(Resource.Id.select_all);
            var unselectAllButton = view.FindViewById(Resource.Id.unselect_all);
            var deselectButton = view.FindViewById(Resource.Id.cancel);
            var shareButton = view.FindViewById(Resource.Id.share);

            ChangeTooltipText(deleteButton, Application.Core.Resources.Resource.Remove);
            ChangeTooltipText(selectAllButton, Application.Core.Resources.Resource.SelectAll);
            ChangeTooltipText(unselectAllButton, Application.Core.Resources.Resource.UnselectAll);
            ChangeTooltipText(deselectButton, Application.Core.Resources.Resource.Cancel1);
            if (shareButton != null)
            {
                ChangeTooltipText(shareButton, Application.Core.Resources.Resource.Share);
            }       

            // The selected items are read and passed to removeItems before EndSelecting runs. Then
            // the selection bar is hidden and the standard buttons, if the layout has them, are
            // shown again.
            EventHandler deleteButtonClick = (sender, args) =>
            {
                var selectedItems = adapter.GetAllSelectedItems();

                removeItems(selectedItems);

                selectingButtonsLayout.Visibility = ViewStates.Gone;

                if (standardButtons != null)
                {
                    standardButtons.Visibility = ViewStates.Visible;
                }

                adapter.EndSelecting();
            };

            deleteButton.Click += deleteButtonClick;

            // Select all and unselect all swap visibility, so only one of the two is shown at a
            // time. Invisible keeps the hidden button's space, so the bar layout does not shift.
            EventHandler selectAllButtonClick = (sender, args) =>
            {
                adapter.SelectAll();

                selectAllButton.Visibility = ViewStates.Invisible;
                unselectAllButton.Visibility = ViewStates.Visible;
            };

            selectAllButton.Click += selectAllButtonClick;

            EventHandler unselectAllButtonClick = (sender, args) =>
            {
                adapter.UnselectAll();

                selectAllButton.Visibility = ViewStates.Visible;
                unselectAllButton.Visibility = ViewStates.Invisible;
            };

            unselectAllButton.Click += unselectAllButtonClick;

            // Cancel ends selection without removing anything and restores the standard bar the
            // same way delete does.
            EventHandler deselectButtonClick = (sender, args) =>
            {
                adapter.EndSelecting();

                selectingButtonsLayout.Visibility = ViewStates.Gone;

                if (standardButtons != null)
                {
                    standardButtons.Visibility = ViewStates.Visible;
                }
            };

            deselectButton.Click += deselectButtonClick;

            // The order of the pairs matches the subscriptions above. The share button has no
            // handler, so it has no pair.
            return new List<ValueTuple<View, EventHandler>> { (deleteButton, deleteButtonClick), (selectAllButton, selectAllButtonClick), (unselectAllButton, unselectAllButtonClick), (deselectButton, deselectButtonClick) };
        }

        public static void OnDestroyBasicGroupSelectingButtons(ICollection<ValueTuple<View, EventHandler>> events)
        {
        }

        /// <summary>
        /// Chooses by screen width in dp, not by the actual orientation. A 411dp-wide phone gives
        /// true, while a 720dp-wide tablet held upright gives false.
        /// </summary>
        public static bool IsPortrait(Resources resources)
        {
            return resources.Configuration.ScreenWidthDp < 710;
        }
    }
}
