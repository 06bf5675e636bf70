// Stand-in for Android (host): what aapt and the framework's LayoutInflater/MenuInflater/Resources do on a device,
// done from the app's Resources folder. AndroidResources.Load fills the hooks of LayoutInflater, MenuInflater and
// Resources: layout id -> Resources/layout/<name>.xml -> a view tree (element name -> .NET view type), menu id ->
// Resources/menu/<name>.xml items, string/colour ids -> values/*.xml, theme attributes -> values/styles.xml,
// android:background="@drawable/x" -> Resources/drawable/x.xml (a <shape> is a GradientDrawable), a TextView's
// android:text (literal or "@string/x") -> its text.
// Ids and names are joined through the app's Resource class (Resource.Layout, .Id, .Menu, .Color, .Attribute, ...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Content.Res
{
    public static class AndroidResources
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static readonly object Sync = new object();

        // resource type ("layout", "id", "attr", ...) -> name -> id, and back
        private static readonly Dictionary<string, Dictionary<string, int>> Ids = new Dictionary<string, Dictionary<string, int>>();
        private static readonly Dictionary<string, Dictionary<int, string>> Names = new Dictionary<string, Dictionary<int, string>>();
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> Colors = new Dictionary<string, string>();
        private static readonly Dictionary<string, XElement> Styles = new Dictionary<string, XElement>();
        private static readonly Dictionary<string, Type> ViewTypes = new Dictionary<string, Type>();
        private static readonly Dictionary<string, XDocument> Documents = new Dictionary<string, XDocument>();
        private static List<Type> _knownViews = new List<Type>();
        private static string _folder;
        private static string _defaultTheme;

        /// <summary>Folder the resources were loaded from (the app's Resources folder).</summary>
        public static string ResourcesFolder => _folder;

        /// <summary>
        /// Reads the resource folder and the Resource class once and sets the resolver hooks. View types are looked
        /// up in this stand-in, the Resource class's assembly and the assemblies it references, and viewAssemblies.
        /// </summary>
        public static void Load(string resourcesFolder, Type resourceClass, params Assembly[] viewAssemblies)
        {
            lock (Sync)
            {
                _folder = Path.GetFullPath(resourcesFolder);
                ReadResourceClass(resourceClass);
                ReadValues();
                ReadManifestTheme();
                _knownViews = CollectViewTypes(resourceClass.Assembly, viewAssemblies);
                ViewTypes.Clear();
                Documents.Clear();
            }
            LayoutInflater.LayoutResolver = InflateLayout;
            MenuInflater.MenuResolver = InflateMenu;
            Resources.StringResolver = GetString;
            Resources.ColorResolver = GetColor;
            Resources.IdentifierResolver = GetIdentifier;
            Resources.AttributeResolver = ResolveAttribute;
        }

        /// <summary>Resource id of (type, name), e.g. ("id", "toolbar"); 0 when the Resource class has none.</summary>
        public static int GetIdentifier(string name, string type) =>
            name != null && Ids.TryGetValue(type ?? "", out var byName) && byName.TryGetValue(name.Replace('.', '_'), out var id) ? id : 0;

        /// <summary>Name of a resource id of the given type ("layout", "id", ...); null when unknown.</summary>
        public static string GetName(int id, string type) =>
            Names.TryGetValue(type, out var byId) && byId.TryGetValue(id, out var name) ? name : null;

        public static string GetString(int id)
        {
            var name = GetName(id, "string");
            return name != null && Strings.TryGetValue(name, out var text) ? text : null;
        }

        public static int? GetColor(int id)
        {
            var name = GetName(id, "color");
            return name == null ? null : ParseColor("@color/" + name, 0);
        }

        /// <summary>The resource id the theme style gives the attribute; the manifest's application theme when no style is set.</summary>
        public static int ResolveAttribute(int themeStyleId, int attrId)
        {
            var attr = GetName(attrId, "attr");
            var style = GetName(themeStyleId, "style") ?? _defaultTheme;
            for (var depth = 0; attr != null && style != null && depth < 16; depth++)
            {
                if (!Styles.TryGetValue(style, out var element))
                    return 0;
                var item = element.Elements("item").FirstOrDefault(i => (string)i.Attribute("name") == attr);
                if (item != null)
                    return Reference(item.Value.Trim());
                // parent="X" or the dotted name's prefix (Theme.Dark -> Theme)
                var parent = (string)element.Attribute("parent");
                style = parent != null ? parent.Replace("@style/", "").Replace('.', '_')
                    : style.Contains('_') ? style.Substring(0, style.LastIndexOf('_')) : null;
            }
            return 0;
        }

        /// <summary>
        /// Builds the view tree of the layout (not attached to parent); null when the layout has no file. Each view
        /// built is handed to viewCreated with its attributes before its children are built (a LayoutInflater factory).
        /// </summary>
        public static View InflateLayout(int layoutId, Context context, ViewGroup parent, Action<View, IAttributeSet> viewCreated)
        {
            var name = GetName(layoutId, "layout");
            var document = name == null ? null : Document("layout", name);
            if (document == null)
                return null;
            return Build(document.Root, context, name, viewCreated);
        }

        /// <summary>Adds the menu's items (ids, titles, visibility, checked state, icons) to the menu.</summary>
        public static void InflateMenu(int menuId, IMenu menu, Context context)
        {
            var name = GetName(menuId, "menu");
            var document = name == null ? null : Document("menu", name);
            if (document == null)
                return;
            var order = 0;
            foreach (var element in document.Root.Elements())
            {
                var groupId = element.Name.LocalName == "group" ? IdOf(element, 0) : 0;
                var items = element.Name.LocalName == "group" ? element.Elements("item") : new[] { element }.Where(e => e.Name.LocalName == "item");
                foreach (var item in items)
                {
                    var title = Text(Attr(item, "title"));
                    var menuItem = menu.Add(groupId, IdOf(item, 0), order++, title);
                    if (Attr(item, "visible") == "false")
                        menuItem.SetVisible(false);
                    if (Attr(item, "enabled") == "false")
                        menuItem.SetEnabled(false);
                    if (Attr(item, "checked") == "true")
                        menuItem.SetChecked(true);
                    if (Attr(item, "icon") != null)
                        menuItem.SetIcon(Reference(Attr(item, "icon")));
                }
            }
        }

        private static View Build(XElement element, Context context, string layout, Action<View, IAttributeSet> viewCreated)
        {
            var type = ViewType(element.Name.LocalName);
            if (type == null)
                throw new InvalidOperationException($"layout/{layout}.xml: no view type for <{element.Name.LocalName}>");
            View view;
            var attrs = new XmlAttributeSet(element);
            try
            {
                view = Create(type, context, attrs);
            }
            catch (TargetInvocationException e)
            {
                throw new InvalidOperationException($"layout/{layout}.xml: constructing {type.FullName} failed: {e.InnerException?.Message}", e.InnerException);
            }
            if (view.Context == null)
                view.Context = context;
            view.Id = IdOf(element, View.NoId);
            // Always MarginLayoutParams, whatever the parent. The framework inflater asks the
            // parent's generateLayoutParams, so a LinearLayout child there gets
            // LinearLayout.LayoutParams.
            view.LayoutParameters = new ViewGroup.MarginLayoutParams(Size(Attr(element, "layout_width")), Size(Attr(element, "layout_height")));
            if (Attr(element, "background")?.StartsWith("@drawable/") == true)
                view.Background = LoadDrawable(Attr(element, "background").Substring(10));
            if (view is Android.Widget.LinearLayout linear && Attr(element, "orientation") != null)
                linear.Orientation = Attr(element, "orientation") == "vertical" ? Android.Widget.Orientation.Vertical : Android.Widget.Orientation.Horizontal;
            if (view is Android.Widget.TextView textView && Attr(element, "text") != null)
                textView.Text = Text(Attr(element, "text"));
            viewCreated?.Invoke(view, attrs);
            foreach (var child in element.Elements())
            {
                if (!(view is ViewGroup group))
                    throw new InvalidOperationException($"layout/{layout}.xml: <{element.Name.LocalName}> is not a ViewGroup but has children");
                group.AddView(Build(child, context, layout, viewCreated));
            }
            return view;
        }

        // The constructor the view has, as the framework would pick: (Context), (Context, IAttributeSet), then the JNI one.
        private static View Create(Type type, Context context, IAttributeSet attrs)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            // The (Context) constructor wins when a view has both. The framework LayoutInflater
            // always calls (Context, AttributeSet), so here such a view never sees its XML
            // attributes.
            var byContext = type.GetConstructor(flags, null, new[] { typeof(Context) }, null);
            if (byContext != null)
                return (View)byContext.Invoke(new object[] { context });
            var byAttrs = type.GetConstructor(flags, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            if (byAttrs != null)
                return (View)byAttrs.Invoke(new object[] { context, attrs });
            var byHandle = type.GetConstructor(flags, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            if (byHandle != null)
                return (View)byHandle.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer });
            throw new InvalidOperationException($"{type.FullName} has no view constructor");
        }

        // Element name -> view type: simple names are framework widgets; dotted names are Java classes ([Register] name,
        // else the same simple name in the namespace that matches the package best) or lower-cased .NET full names.
        private static Type ViewType(string element)
        {
            lock (Sync)
            {
                if (ViewTypes.TryGetValue(element, out var known))
                    return known;
                Type type;
                if (!element.Contains('.'))
                {
                    type = typeof(View).Assembly.GetType("Android.Widget." + element) ?? typeof(View).Assembly.GetType("Android.Views." + element);
                }
                else
                {
                    var javaName = element.Replace('.', '/');
                    var simple = element.Substring(element.LastIndexOf('.') + 1);
                    var package = element.Split('.');
                    type = _knownViews.FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == javaName)
                        ?? _knownViews.FirstOrDefault(t => string.Equals(t.FullName, element, StringComparison.OrdinalIgnoreCase))
                        ?? _knownViews.Where(t => t.Name == simple)
                            .OrderByDescending(t => (t.Namespace ?? "").Split('.').Count(s => package.Contains(s.ToLowerInvariant())))
                            .FirstOrDefault();
                }
                ViewTypes[element] = type;
                return type;
            }
        }

        private static List<Type> CollectViewTypes(Assembly appAssembly, Assembly[] viewAssemblies)
        {
            var assemblies = new List<Assembly> { typeof(View).Assembly, appAssembly };
            foreach (var reference in appAssembly.GetReferencedAssemblies())
            {
                try
                {
                    assemblies.Add(Assembly.Load(reference));
                }
                catch (Exception)
                {
                    // an assembly that is not there has no views for us
                }
            }
            assemblies.AddRange(viewAssemblies ?? new Assembly[0]);
            var types = new List<Type>();
            foreach (var assembly in assemblies.Distinct())
            {
                Type[] all;
                try
                {
                    all = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types.Where(t => t != null).ToArray();
                }
                types.AddRange(all.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition));
            }
            return types;
        }

        private static void ReadResourceClass(Type resourceClass)
        {
            Ids.Clear();
            Names.Clear();
            foreach (var nested in resourceClass.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
            {
                var type = TypeName(nested.Name);
                var byName = Ids[type] = new Dictionary<string, int>();
                var byId = Names[type] = new Dictionary<int, string>();
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var id = (int)field.GetValue(null);
                    byName[field.Name] = id;
                    byId.TryAdd(id, field.Name);
                }
            }
        }

        // Resource.Attribute -> "attr", Resource.Animation -> "anim", Resource.Dimension -> "dimen"; others lower-cased.
        private static string TypeName(string nestedClass)
        {
            switch (nestedClass)
            {
                case "Attribute": return "attr";
                case "Animation": return "anim";
                case "Dimension": return "dimen";
                default: return nestedClass.ToLowerInvariant();
            }
        }

        private static void ReadValues()
        {
            Strings.Clear();
            Colors.Clear();
            Styles.Clear();
            var values = Path.Combine(_folder, "values");
            if (!Directory.Exists(values))
                return;
            foreach (var file in Directory.GetFiles(values, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                foreach (var element in XDocument.Load(file).Root.Elements())
                {
                    var name = ((string)element.Attribute("name"))?.Replace('.', '_');
                    if (name == null)
                        continue;
                    switch (element.Name.LocalName)
                    {
                        case "string": Strings[name] = element.Value.Replace("\\'", "'").Replace("\\n", "\n").Replace("\\\"", "\""); break;
                        case "color": Colors[name] = element.Value.Trim(); break;
                        case "style": Styles[name] = element; break;
                    }
                }
            }
        }

        private static void ReadManifestTheme()
        {
            var manifest = Path.Combine(Path.GetDirectoryName(_folder), "AndroidManifest.xml");
            var theme = File.Exists(manifest) ? (string)XDocument.Load(manifest).Root.Element("application")?.Attribute(AndroidNs + "theme") : null;
            _defaultTheme = theme?.Replace("@style/", "").Replace('.', '_');
        }

        private static XDocument Document(string folder, string name)
        {
            lock (Sync)
            {
                var key = folder + "/" + name;
                if (!Documents.TryGetValue(key, out var document))
                {
                    var path = Path.Combine(_folder, folder, name + ".xml");
                    document = File.Exists(path) ? XDocument.Load(path) : null;
                    Documents[key] = document;
                }
                return document;
            }
        }

        private static string Attr(XElement element, string name) => (string)element.Attribute(AndroidNs + name);

        private static int IdOf(XElement element, int none)
        {
            var id = Attr(element, "id");
            var value = id == null ? 0 : GetIdentifier(id.Substring(id.IndexOf('/') + 1), "id");
            return value != 0 ? value : none;
        }

        // "@type/name" -> the Resource class's id (0 when unknown or not a reference).
        private static int Reference(string value)
        {
            if (value == null || !value.StartsWith("@") || !value.Contains('/'))
                return 0;
            var slash = value.IndexOf('/');
            return GetIdentifier(value.Substring(slash + 1), value.Substring(1, slash - 1).TrimStart('+'));
        }

        // "@string/x" -> its text; anything else is the text itself.
        private static string Text(string value) =>
            value != null && value.StartsWith("@string/") && Strings.TryGetValue(value.Substring(8), out var text) ? text : value;

        // drawable/<name>.xml as the framework inflates it: a <shape> is a GradientDrawable in its solid colour.
        private static Android.Graphics.Drawables.Drawable LoadDrawable(string name)
        {
            var root = Document("drawable", name)?.Root;
            var drawable = root?.Name.LocalName == "shape" ? new Android.Graphics.Drawables.GradientDrawable() : new Android.Graphics.Drawables.Drawable();
            if (drawable is Android.Graphics.Drawables.GradientDrawable shape && ParseColor(Attr(root.Element("solid") ?? root, "color"), 0) is int color)
                shape.SetColor(color);
            drawable.ResourceId = GetIdentifier(name, "drawable");
            return drawable;
        }

        private static int Size(string value)
        {
            switch (value)
            {
                case null:
                case "wrap_content": return ViewGroup.LayoutParams.WrapContent;
                case "match_parent":
                case "fill_parent": return ViewGroup.LayoutParams.MatchParent;
                default:
                    // Leading digits are taken as pixels with the unit dropped: "16dp" and "16sp"
                    // both give 16. On a device dp and sp are scaled by the screen density.
                    var digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
                    return double.TryParse(digits, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var size)
                        ? (int)size : ViewGroup.LayoutParams.WrapContent;
            }
        }

        // #RGB, #ARGB, #RRGGBB, #AARRGGBB, or "@color/x" followed through colors.xml.
        private static int? ParseColor(string value, int depth)
        {
            if (value == null || depth > 8)
                return null;
            if (value.StartsWith("@color/"))
                return Colors.TryGetValue(value.Substring(7), out var target) ? ParseColor(target, depth + 1) : null;
            if (!value.StartsWith("#"))
                return null;
            var hex = value.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6)
                hex = "FF" + hex;
            return hex.Length == 8 && uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out var argb) ? unchecked((int)argb) : null;
        }

        /// <summary>The element's attributes as the (Context, IAttributeSet) constructors of views receive them.</summary>
        private sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly XAttribute[] _attributes;

            public XmlAttributeSet(XElement element)
            {
                _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
            }

            public int AttributeCount => _attributes.Length;
            public string GetAttributeName(int index) => _attributes[index].Name.LocalName;
            public string GetAttributeValue(int index) => _attributes[index].Value;
            public string GetAttributeValue(string namespaceUri, string name) =>
                _attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;

            // "@type/name" -> its id
            public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue) =>
                Reference(GetAttributeValue(namespaceUri, attribute)) is var id && id != 0 ? id : defaultValue;
        }
    }
}
