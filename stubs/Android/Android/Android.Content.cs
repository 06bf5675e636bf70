// Stand-in for Android (host): Android.Content, .Res, .PM. Context keeps the app's files and SharedPreferences in a
// folder of this machine: env var ANDROID_STUB_HOME, else <temp>/android-stub-home (files/, shared_prefs/, cache/, external/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2,
        NoHistory = 1073741824,
        SingleTop = 536870912,
        NewTask = 268435456,
        MultipleTask = 134217728,
        ClearTop = 67108864,
        ClearTask = 32768,
        ReorderToFront = 131072
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnDismissListener : IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>
    /// SharedPreferences kept in a small XML file (the same shape Android writes:
    /// &lt;map&gt;&lt;string name="k"&gt;v&lt;/string&gt;&lt;int name="k" value="1"/&gt;...&lt;/map&gt;).
    /// </summary>
    internal sealed class FileSharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly object Sync = new object();
        private readonly string _path;

        public FileSharedPreferences(string path)
        {
            _path = path;
        }

        public IDictionary<string, object> All => Load();

        public bool Contains(string key) => Load().ContainsKey(key);

        /// <summary>
        /// A stored value of another type gives the default here, unlike Android, which throws
        /// ClassCastException.
        /// </summary>
        public string GetString(string key, string defValue) => Load().TryGetValue(key, out var v) && v is string s ? s : defValue;
        public int GetInt(string key, int defValue) => Load().TryGetValue(key, out var v) && v is int i ? i : defValue;
        public long GetLong(string key, long defValue) => Load().TryGetValue(key, out var v) && v is long l ? l : defValue;
        public float GetFloat(string key, float defValue) => Load().TryGetValue(key, out var v) && v is float f ? f : defValue;
        public bool GetBoolean(string key, bool defValue) => Load().TryGetValue(key, out var v) && v is bool b ? b : defValue;

        public ISharedPreferencesEditor Edit() => new Editor(this);

        /// <summary>
        /// Every read parses the file again into a fresh map, whereas Android loads the file once
        /// and serves reads from memory.
        /// </summary>
        private Dictionary<string, object> Load()
        {
            lock (Sync)
            {
                var values = new Dictionary<string, object>();
                if (!System.IO.File.Exists(_path))
                    return values;
                foreach (var element in XDocument.Load(_path).Root.Elements())
                {
                    var name = (string)element.Attribute("name");
                    var value = (string)element.Attribute("value");
                    switch (element.Name.LocalName)
                    {
                        case "string": values[name] = element.Value; break;
                        case "int": values[name] = int.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                        case "long": values[name] = long.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                        case "float": values[name] = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                        case "boolean": values[name] = value == "true"; break;
                    }
                }
                return values;
            }
        }

        private void Save(Dictionary<string, object> values)
        {
            lock (Sync)
            {
                var root = new XElement("map");
                foreach (var pair in values)
                {
                    switch (pair.Value)
                    {
                        case string s: root.Add(new XElement("string", new XAttribute("name", pair.Key), s)); break;
                        case int i: root.Add(Typed("int", pair.Key, i.ToString(System.Globalization.CultureInfo.InvariantCulture))); break;
                        case long l: root.Add(Typed("long", pair.Key, l.ToString(System.Globalization.CultureInfo.InvariantCulture))); break;
                        case float f: root.Add(Typed("float", pair.Key, f.ToString(System.Globalization.CultureInfo.InvariantCulture))); break;
                        case bool b: root.Add(Typed("boolean", pair.Key, b ? "true" : "false")); break;
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                using (var writer = new StreamWriter(_path, false, new System.Text.UTF8Encoding(false)))
                    new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root).Save(writer);
            }
        }

        private static XElement Typed(string type, string name, string value) =>
            new XElement(type, new XAttribute("name", name), new XAttribute("value", value));

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly FileSharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            private readonly HashSet<string> _removed = new HashSet<string>();
            private bool _clear;

            public Editor(FileSharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key)
            {
                _changes.Remove(key);
                _removed.Add(key);
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                _clear = true;
                return this;
            }

            /// <summary>
            /// Commit always writes synchronously, and a failed write throws an exception instead
            /// of returning false as on Android.
            /// </summary>
            public bool Commit()
            {
                lock (Sync)
                {
                    var values = _clear ? new Dictionary<string, object>() : _owner.Load();
                    foreach (var key in _removed)
                        values.Remove(key);
                    foreach (var pair in _changes)
                    {
                        if (pair.Value == null)
                            values.Remove(pair.Key);
                        else
                            values[pair.Key] = pair.Value;
                    }
                    _owner.Save(values);
                }
                return true;
            }

            /// <summary>
            /// Apply writes to disk before it returns, while Android's Apply updates memory at once
            /// and writes in the background.
            /// </summary>
            public void Apply() => Commit();

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _removed.Remove(key);
                _changes[key] = value;
                return this;
            }
        }
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";
        public const string VibratorService = "vibrator";

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>Folder standing for the device storage of the app (ANDROID_STUB_HOME or a default under the temp dir).</summary>
        public static string StubHome
        {
            get
            {
                var home = Environment.GetEnvironmentVariable("ANDROID_STUB_HOME");
                if (string.IsNullOrEmpty(home))
                    home = Path.Combine(Path.GetTempPath(), "android-stub-home");
                Directory.CreateDirectory(home);
                return home;
            }
        }

        public abstract Context ApplicationContext { get; }
        public abstract string PackageName { get; }
        public abstract Resources Resources { get; }
        public abstract Resources.Theme Theme { get; }
        public abstract ContentResolver ContentResolver { get; }
        public abstract AssetManager Assets { get; }
        public abstract Java.IO.File FilesDir { get; }
        public abstract Android.Content.PM.PackageManager PackageManager { get; }
        public abstract ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode);
        public abstract Java.IO.File GetExternalFilesDir(string type);
        public abstract Java.Lang.Object GetSystemService(string name);
        public abstract void StartActivity(Intent intent);
        public abstract void SetTheme(int resid);
        public abstract Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter);
        public abstract void UnregisterReceiver(BroadcastReceiver receiver);

        public string GetString(int resId) => Resources.GetString(resId);
    }

    public class ContextWrapper : Context
    {
        private readonly Dictionary<string, Java.Lang.Object> _services = new Dictionary<string, Java.Lang.Object>();
        private readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> _receivers = new List<(BroadcastReceiver, IntentFilter)>();
        private Resources _resources;
        private Resources.Theme _theme;
        private ContentResolver _contentResolver;
        private AssetManager _assets;
        private Android.Content.PM.PackageManager _packageManager;

        public ContextWrapper()
        {
        }

        public ContextWrapper(Context baseContext)
        {
            BaseContext = baseContext;
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>Called for every StartActivity of any context; the host (or MvvmCross presenter stand-in) sets it.</summary>
        public static Action<Context, Intent> ActivityStarter { get; set; }

        public Context BaseContext { get; private set; }

        protected virtual void AttachBaseContext(Context @base) => BaseContext = @base;

        public int ThemeResId { get; private set; }

        /// <summary>
        /// Without a base context these members fall back to local values, while an Android
        /// ContextWrapper with no base context throws.
        /// </summary>
        public override Context ApplicationContext => BaseContext?.ApplicationContext ?? Android.App.Application.Context ?? this;

        public override string PackageName => BaseContext?.PackageName
            ?? Environment.GetEnvironmentVariable("ANDROID_STUB_PACKAGE") ?? "com.valnotec.config.two";

        public override Resources Resources => BaseContext?.Resources ?? (_resources ??= new Resources(this));

        public override Resources.Theme Theme => _theme ??= new Resources.Theme(Resources);

        public override ContentResolver ContentResolver => BaseContext?.ContentResolver ?? (_contentResolver ??= new ContentResolver(this));

        public override AssetManager Assets => BaseContext?.Assets ?? (_assets ??= new AssetManager(Path.Combine(StubHome, "assets")));

        public override Java.IO.File FilesDir => Dir("files");

        public override Android.Content.PM.PackageManager PackageManager => BaseContext?.PackageManager ?? (_packageManager ??= new Android.Content.PM.PackageManager());

        public override Java.IO.File GetExternalFilesDir(string type) =>
            Dir(string.IsNullOrEmpty(type) ? Path.Combine("external", "files") : Path.Combine("external", "files", type));

        /// <summary>
        /// The mode is ignored, and each call makes a new object over the same file, while Android
        /// returns one shared instance per name.
        /// </summary>
        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            new FileSharedPreferences(Path.Combine(StubHome, "shared_prefs", name + ".xml"));

        public override Java.Lang.Object GetSystemService(string name)
        {
            if (BaseContext != null)
                return BaseContext.GetSystemService(name);
            if (!_services.TryGetValue(name, out var service))
            {
                service = CreateSystemService(name);
                if (service != null)
                    _services[name] = service;
            }
            return service;
        }

        protected virtual Java.Lang.Object CreateSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case AlarmService: return new Android.App.AlarmManager();
                case VibratorService: return new Android.OS.Vibrator();
                default: return null;
            }
        }

        /// <summary>
        /// Only the ActivityStarter hook sees the intent, and with no hook set nothing happens,
        /// while Android throws ActivityNotFoundException when no activity matches.
        /// </summary>
        public override void StartActivity(Intent intent) => ActivityStarter?.Invoke(this, intent);

        public override void SetTheme(int resid)
        {
            ThemeResId = resid;
            Theme.ApplyStyle(resid, true);
        }

        /// <summary>Hands the intent to every receiver registered here whose filter has the intent's action (the host calls it, e.g. for ACTION_FOUND).</summary>
        public void DeliverBroadcast(Intent intent)
        {
            foreach (var (receiver, filter) in _receivers.ToArray())
            {
                if (filter == null || filter.HasAction(intent.Action))
                    receiver.OnReceive(this, intent);
            }
        }

        /// <summary>
        /// Registered receivers get only what the host passes to DeliverBroadcast, and no system
        /// broadcasts arrive. A sticky intent is never returned.
        /// </summary>
        public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            _receivers.Add((receiver, filter));
            return null;
        }

        public override void UnregisterReceiver(BroadcastReceiver receiver)
        {
            _receivers.RemoveAll(r => r.Receiver == receiver);
        }


        private Java.IO.File Dir(string relative)
        {
            var path = Path.Combine(StubHome, relative);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            AddAction(action);
        }

        public void AddAction(string action) => _actions.Add(action);
        public bool HasAction(string action) => _actions.Contains(action);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";

        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();
        private readonly List<string> _categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>An explicit intent: the activity type to start.</summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Type Component { get; set; }
        public ICollection<string> Categories => _categories;
        public IReadOnlyDictionary<string, object> Extras => _extras;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddCategory(string category) { _categories.Add(category); return this; }

        public Intent PutExtra(string name, string value) { _extras[name] = value; return this; }
        public Intent PutExtra(string name, long value) { _extras[name] = value; return this; }
        public Intent PutExtra(string name, IParcelable value) { _extras[name] = value; return this; }
        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) { _extras[name] = value; return this; }

        public long GetLongExtra(string name, long defaultValue) => _extras.TryGetValue(name, out var value) && value is long l ? l : defaultValue;
        public Java.Lang.Object GetParcelableExtra(string name) => _extras.TryGetValue(name, out var value) ? value as Java.Lang.Object : null;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent("android.intent.action.CHOOSER");
            chooser._extras["android.intent.extra.INTENT"] = target;
            chooser._extras["android.intent.extra.TITLE"] = title;
            return chooser;
        }
    }

    /// <summary>
    /// Content URIs of this stand-in name files of this machine by their path (content://authority/path or file://path);
    /// reading opens the file, a query gives its display name, size and path.
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
        public ContentResolver(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(uri.Path);

        /// <summary>
        /// The projection, selection and sort order are ignored: the cursor always has these three
        /// columns and at most one row, and a missing file gives an empty cursor.
        /// </summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var columns = new[] { Android.Provider.OpenableColumns.DisplayName, Android.Provider.OpenableColumns.Size, "_data" };
            if (uri?.Path == null || !System.IO.File.Exists(uri.Path))
                return new Android.Database.RowCursor(columns);
            var info = new FileInfo(uri.Path);
            return new Android.Database.RowCursor(columns,
                new[] { info.Name, info.Length.ToString(System.Globalization.CultureInfo.InvariantCulture), info.FullName });
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    public enum Permission
    {
        Granted = 0,
        Denied = -1
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }

    /// <summary>Package data of the installed app; its version name is the setting ANDROID_STUB_VERSION_NAME (default "1.0").</summary>
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Any package name gets an info object and the flags are ignored, unlike Android, which
        /// throws NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo
        {
            PackageName = packageName,
            VersionName = Environment.GetEnvironmentVariable("ANDROID_STUB_VERSION_NAME") ?? "1.0"
        };
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2
    }

    /// <summary>Device configuration: a portrait phone unless the host changes it.</summary>
    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public int ScreenWidthDp { get; set; } = 411;
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        public int[][] States { get; }
        public int[] Colors { get; }
        public int DefaultColor => Colors != null && Colors.Length > 0 ? Colors[0] : 0;
    }

    /// <summary>
    /// Resource lookups by id. The values come from resolver hooks that the resources step fills (from the app's
    /// Resources/values files); without them, lookups give empty values (0, "", transparent).
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        /// <summary>Hook: string resource id -> text (null when unknown).</summary>
        public static Func<int, string> StringResolver { get; set; }

        /// <summary>Hook: colour resource id -> ARGB (null when unknown).</summary>
        public static Func<int, int?> ColorResolver { get; set; }

        /// <summary>Hook: (name, type such as "color"/"drawable"/"id") -> resource id (0 when unknown).</summary>
        public static Func<string, string, int> IdentifierResolver { get; set; }

        /// <summary>Hook: (theme style id, attribute id) -> resource id the theme gives the attribute (0 when unknown).</summary>
        public static Func<int, int, int> AttributeResolver { get; set; }

        public Resources(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public Configuration Configuration { get; } = new Configuration();

        /// <summary>
        /// An unknown id gives an empty string here, unlike Android, which throws
        /// Resources.NotFoundException.
        /// </summary>
        public virtual string GetString(int id) => StringResolver?.Invoke(id) ?? string.Empty;

        public virtual Android.Graphics.Color GetColor(int id) => GetColor(id, null);

        /// <summary>
        /// The theme is ignored, and an unknown id gives colour 0 (transparent) instead of the
        /// NotFoundException that Android throws.
        /// </summary>
        public virtual Android.Graphics.Color GetColor(int id, Theme theme) => new Android.Graphics.Color(ColorResolver?.Invoke(id) ?? 0);

        /// <summary>
        /// The list always has one empty state and a single colour, whatever states the resource
        /// defines.
        /// </summary>
        public virtual ColorStateList GetColorStateList(int id) => new ColorStateList(new[] { new int[0] }, new[] { GetColor(id).ToArgb() });

        public virtual int GetIdentifier(string name, string defType, string defPackage) => IdentifierResolver?.Invoke(name, defType) ?? 0;

        /// <summary>
        /// This never fails: it returns a drawable that carries only the id, even for an id that
        /// does not exist, where Android would throw.
        /// </summary>
        public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => new Android.Graphics.Drawables.Drawable { ResourceId = id };

        public class Theme : Java.Lang.Object
        {
            public Theme(Resources resources)
            {
                Resources = resources;
            }

            public Resources Resources { get; }

            /// <summary>Style resource the theme was built from (Context.SetTheme).</summary>
            public int AppliedStyle { get; private set; }

            public void ApplyStyle(int resId, bool force) => AppliedStyle = resId;

            /// <summary>Resolves a theme attribute to the resource id the applied style gives it (false when unknown).</summary>
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                // resolveRefs is ignored and outValue's type is left unset, while Android sets the
                // type and, with resolveRefs, follows references to the final value.
                var id = AttributeResolver?.Invoke(AppliedStyle, resid) ?? 0;
                outValue.ResourceId = id;
                outValue.Data = id;
                return id != 0;
            }
        }
    }

    /// <summary>Assets are files under &lt;ANDROID_STUB_HOME&gt;/assets.</summary>
    public class AssetManager : Java.Lang.Object
    {
        private readonly string _root;

        public AssetManager(string root)
        {
            _root = root;
        }

        public Stream Open(string fileName) => System.IO.File.OpenRead(Path.Combine(_root, fileName));
    }
}
