// Stand-in for MvvmCross's Android part: data binding (MvvmCross.Binding.*, MvvmCross.Platforms.Android.Binding.*).
// A small reflective binder: a fluent binding set, or a layout's local:MvxBind attribute when the layout is inflated by
// BindingInflate, binds a target of a view to a property path of the binding context's data context (the view model),
// optionally through a value converter. It watches INotifyPropertyChanged along the path and the data context (and a
// bound collection's INotifyCollectionChanged), sets the target whenever the value changes, and for two-way targets
// (EditText Text, CompoundButton Checked, the app's FocusText) writes the view's changes back. Targets: a registered
// named target, Click (a command), or a property.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }

    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}

namespace MvvmCross.Binding.Extensions
{
    /// <summary>
    /// Placeholder for MvvmCross's binding extension helpers (the app only imports the namespace).
    /// </summary>
    public static class MvxBindingExtensions
    {
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        void SubscribeToEvents();
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        private readonly WeakReference _target;

        protected MvxTargetBinding(object target)
        {
            _target = new WeakReference(target);
        }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        protected object Target => _target.Target;

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public abstract void SetValue(object value);

        public virtual void SubscribeToEvents()
        {
        }

        protected virtual void FireValueChanged(object newValue)
        {
            ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }

    /// <summary>
    /// Sets the value through SetValueImpl; changes the target reports while it is being set are not fired back.
    /// </summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        private bool _isUpdatingTarget;

        protected MvxConvertingTargetBinding(object target)
            : base(target)
        {
        }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null)
            {
                return;
            }
            var safeValue = MakeSafeValue(value);
            if (ShouldSkipSetValueForViewSpecificReasons(target, safeValue))
            {
                return;
            }
            try
            {
                _isUpdatingTarget = true;
                SetValueImpl(target, safeValue);
            }
            finally
            {
                _isUpdatingTarget = false;
            }
        }

        protected abstract void SetValueImpl(object target, object value);

        protected virtual object MakeSafeValue(object value) => value;

        protected virtual bool ShouldSkipSetValueForViewSpecificReasons(object target, object value) => false;

        protected override void FireValueChanged(object newValue)
        {
            if (!_isUpdatingTarget)
            {
                base.FireValueChanged(newValue);
            }
        }
    }

    /// <summary>
    /// A property of the view, set by reflection (an equal value is not set again). Two-way by default for EditText
    /// Text and CompoundButton Checked: typing (TextChanged) and ticking (CheckedChange) report the new value.
    /// </summary>
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        private readonly PropertyInfo _property;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property)
            : base(target)
        {
            _property = property;
        }

        public override Type TargetType => _property.PropertyType;

        public override MvxBindingMode DefaultMode =>
            (Target is EditText && _property.Name == nameof(TextView.Text)) || (Target is CompoundButton && _property.Name == nameof(CompoundButton.Checked))
                ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override object MakeSafeValue(object value) => Coerce(value, TargetType);

        protected override bool ShouldSkipSetValueForViewSpecificReasons(object target, object value) => Equals(_property.GetValue(target), value);

        protected override void SetValueImpl(object target, object value) => _property.SetValue(target, value);

        public override void SubscribeToEvents()
        {
            if (Target is TextView text && _property.Name == nameof(TextView.Text))
            {
                text.TextChanged += OnTextChanged;
            }
            if (Target is CompoundButton check && _property.Name == nameof(CompoundButton.Checked))
            {
                check.CheckedChange += OnCheckedChange;
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (Target is TextView text)
            {
                text.TextChanged -= OnTextChanged;
            }
            if (Target is CompoundButton check)
            {
                check.CheckedChange -= OnCheckedChange;
            }
        }

        private void OnTextChanged(object sender, global::Android.Text.TextChangedEventArgs e) => FireValueChanged(((TextView)sender).Text);

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(e.IsChecked);

        internal static object Coerce(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(string))
            {
                return System.Convert.ToString(value, CultureInfo.CurrentUICulture);
            }
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            return underlying.IsEnum ? Enum.ToObject(underlying, value) : System.Convert.ChangeType(value, underlying, CultureInfo.CurrentUICulture);
        }
    }

    /// <summary>"Click": a tap runs the command (without parameter) when it can execute; the view is enabled as it can.</summary>
    public class MvxViewClickBinding : MvxTargetBinding
    {
        private ICommand _command;

        public MvxViewClickBinding(View view)
            : base(view)
        {
            view.Click += OnClick;
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value)
        {
            if (_command != null)
            {
                _command.CanExecuteChanged -= OnCanExecuteChanged;
            }
            _command = value as ICommand;
            if (_command != null)
            {
                _command.CanExecuteChanged += OnCanExecuteChanged;
            }
            OnCanExecuteChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (Target is View view)
            {
                view.Click -= OnClick;
            }
            if (_command != null)
            {
                _command.CanExecuteChanged -= OnCanExecuteChanged;
            }
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            if (Target is View view)
            {
                view.Enabled = _command != null && _command.CanExecute(null);
            }
        }

        private void OnClick(object sender, EventArgs e)
        {
            if (_command != null && _command.CanExecute(null))
            {
                _command.Execute(null);
            }
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target)
            : base(target)
        {
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class;
    }

    /// <summary>Named target bindings by view type, for layouts' MvxBind.</summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly List<(Type ViewType, string Name, Func<object, IMvxTargetBinding> Creator)> _factories =
            new List<(Type, string, Func<object, IMvxTargetBinding>)>();

        public void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class
        {
            _factories.Add((typeof(TView), customName, target => creator((TView)target)));
        }

        /// <summary>The binding of the view's named target: a registered one, Click, or the view's property (null: none).</summary>
        internal IMvxTargetBinding CreateBinding(object target, string name)
        {
            var custom = _factories.LastOrDefault(f => f.Name == name && f.ViewType.IsInstanceOfType(target));
            if (custom.Creator != null)
            {
                return custom.Creator(target);
            }
            if (name == "Click" && target is View view)
            {
                return new MvxViewClickBinding(view);
            }
            var property = MvvmCross.Binding.BindingContext.MvxPropertyPath.FindProperty(target.GetType(), name);
            return property == null ? null : new MvxPropertyInfoTargetBinding(target, property);
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        event EventHandler DataContextChanged;
        void RegisterBinding(object target, IDisposable binding);
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<(object Target, IDisposable Binding)> _bindings = new List<(object, IDisposable)>();
        private object _dataContext;

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value))
                {
                    return;
                }
                _dataContext = value;
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Bindings are only added to this list and nothing here disposes them. MvvmCross's context
        /// clears and disposes its registered bindings through ClearAllBindings.
        /// </summary>
        public void RegisterBinding(object target, IDisposable binding) => _bindings.Add((target, binding));
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
        }
    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource>
        where TOwner : class, IMvxBindingContextOwner
    {
        private readonly TOwner _owner;
        private readonly List<Action> _descriptions = new List<Action>();

        public MvxFluentBindingDescriptionSet(TOwner owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(_owner, target);
            _descriptions.Add(description.Apply);
            return description;
        }

        /// <summary>Makes every described binding live against the owner's current (and later) data context.</summary>
        public void Apply()
        {
            foreach (var description in _descriptions)
            {
                description();
            }
            _descriptions.Clear();
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private string _targetName;
        private string[] _sourcePath = Array.Empty<string>();
        private IMvxValueConverter _converter;
        private object _converterParameter;

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            _targetName = string.Join(".", MvxPropertyPath.Of(targetProperty));
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _sourcePath = MvxPropertyPath.Of(sourceProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            _converter = converter;
            _converterParameter = converterParameter;
            return this;
        }

        /// <summary>
        /// The target must be a plain property of the view. Registered named targets are not looked
        /// up, a missing For throws, and the mode is always the target's default. MvvmCross
        /// resolves targets through its target binding factories and default binding names, and
        /// lets the fluent description set the mode.
        /// </summary>
        internal void Apply()
        {
            var property = MvxPropertyPath.FindProperty(_target.GetType(), _targetName ?? string.Empty)
                ?? throw new ArgumentException($"{_target.GetType().Name} has no property {_targetName} to bind");
            var binding = new MvxPropertyBinding(_owner.BindingContext, new MvxPropertyInfoTargetBinding(_target, property), _sourcePath, _converter, _converterParameter, MvxBindingMode.Default);
            _owner.BindingContext.RegisterBinding(_target, binding);
        }
    }

    internal static class MvxPropertyPath
    {
        /// <summary>The member names of a lambda body such as v => v.A.B (boxing conversions skipped).</summary>
        public static string[] Of(LambdaExpression expression)
        {
            var names = new List<string>();
            var body = expression.Body;
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }
            while (body is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                body = member.Expression;
            }
            if (!(body is ParameterExpression))
            {
                throw new ArgumentException($"Binding path must be a property chain: {expression}");
            }
            return names.ToArray();
        }

        /// <summary>"A.B[Key].C" -> A, B, [Key], C; an empty path or "." is the data context itself.</summary>
        public static string[] Parse(string path)
        {
            var names = new List<string>();
            foreach (var part in (path ?? string.Empty).Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var bracket = part.IndexOf('[');
                if (bracket != 0)
                {
                    names.Add(bracket < 0 ? part : part.Substring(0, bracket));
                }
                if (bracket >= 0)
                {
                    names.Add(part.Substring(bracket));
                }
            }
            return names.ToArray();
        }

        /// <summary>The public instance property of that name, the most derived one when a class hides another.</summary>
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>The value of one path step: a property, or "[Key]" of the object's indexer.</summary>
        public static object Read(object source, string name)
        {
            if (!name.StartsWith("["))
            {
                return FindProperty(source.GetType(), name)?.GetValue(source);
            }
            var indexer = source.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1);
            var key = name.Substring(1, name.Length - 2).Trim('\'', ' ');
            return indexer?.GetValue(source, new[] { System.Convert.ChangeType(key, indexer.GetIndexParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
        }
    }

    /// <summary>One binding of an MvxBind text: "Target Path[, Converter=Name][, ConverterParameter=Value][, Mode=TwoWay]".</summary>
    internal sealed class MvxBindingDescription
    {
        public string Target { get; private set; }
        public string[] SourcePath { get; private set; }
        public string Converter { get; private set; }
        public object ConverterParameter { get; private set; }
        public MvxBindingMode Mode { get; private set; }

        /// <summary>The bindings of an MvxBind text, separated by ';' (values may be quoted with ').</summary>
        public static IEnumerable<MvxBindingDescription> Parse(string text)
        {
            foreach (var binding in Split(text, ';'))
            {
                var parts = Split(binding, ',');
                var head = parts[0].Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                var description = new MvxBindingDescription { Target = head[0], SourcePath = MvxPropertyPath.Parse(head.Length > 1 ? head[1] : null) };
                foreach (var option in parts.Skip(1))
                {
                    var equals = option.IndexOf('=');
                    var value = option.Substring(equals + 1).Trim().Trim('\'');
                    // Any option other than these three throws, so FallbackValue, which MvvmCross
                    // accepts, fails here. A ConverterParameter also stays text, where MvvmCross's
                    // parser reads numbers and booleans as typed values.
                    switch (equals < 0 ? option : option.Substring(0, equals).Trim())
                    {
                        case "Converter":
                            description.Converter = value;
                            break;
                        case "ConverterParameter":
                            description.ConverterParameter = value;
                            break;
                        case "Mode":
                            description.Mode = Enum.Parse<MvxBindingMode>(value);
                            break;
                        default:
                            throw new FormatException($"MvxBind \"{binding}\": unknown option {option}");
                    }
                }
                yield return description;
            }
        }

        private static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var quoted = false;
            var start = 0;
            for (var i = 0; i <= text.Length; i++)
            {
                if (i < text.Length && text[i] == '\'')
                {
                    quoted = !quoted;
                }
                else if (i == text.Length || (text[i] == separator && !quoted))
                {
                    var part = text.Substring(start, i - start).Trim();
                    if (part.Length > 0)
                    {
                        parts.Add(part);
                    }
                    start = i + 1;
                }
            }
            return parts;
        }
    }

    /// <summary>
    /// One live binding: follows the source path from the data context, listening to PropertyChanged on every
    /// object on the way and to CollectionChanged of a value that is a collection, and pushes the (converted) value to
    /// the target; in two-way mode the target's changes are converted back and set on the path's last property.
    /// </summary>
    internal sealed class MvxPropertyBinding : IDisposable
    {
        private readonly IMvxBindingContext _context;
        private readonly IMvxTargetBinding _target;
        private readonly string[] _sourcePath;
        private readonly IMvxValueConverter _converter;
        private readonly object _converterParameter;
        private readonly MvxBindingMode _mode;
        private readonly List<(INotifyPropertyChanged Source, string Name)> _listening = new List<(INotifyPropertyChanged, string)>();
        private object _leaf;
        private INotifyCollectionChanged _collection;
        private bool _disposed;

        public MvxPropertyBinding(IMvxBindingContext context, IMvxTargetBinding target, string[] sourcePath, IMvxValueConverter converter, object converterParameter, MvxBindingMode mode)
        {
            _context = context;
            _target = target;
            _sourcePath = sourcePath;
            _converter = converter;
            _converterParameter = converterParameter;
            _mode = mode == MvxBindingMode.Default ? target.DefaultMode : mode;

            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                _target.SubscribeToEvents();
                _target.ValueChanged += OnTargetValueChanged;
            }
            _context.DataContextChanged += OnDataContextChanged;
            Update();
        }

        public void Dispose()
        {
            _disposed = true;
            _context.DataContextChanged -= OnDataContextChanged;
            _target.ValueChanged -= OnTargetValueChanged;
            _target.Dispose();
            lock (_listening)
            {
                StopListening();
            }
        }

        private void OnDataContextChanged(object sender, EventArgs e) => Update();

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool changed;
            lock (_listening)
            {
                changed = _listening.Any(l => ReferenceEquals(l.Source, sender) && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == l.Name));
            }
            if (changed)
            {
                Update();
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            bool changed;
            lock (_listening)
            {
                changed = ReferenceEquals(sender, _collection);
            }
            if (changed)
            {
                Update();
            }
        }

        // View models raise changes from worker threads too: the path is walked under a lock.
        private void Update()
        {
            var value = _context.DataContext;
            lock (_listening)
            {
                StopListening();
                _leaf = null;
                if (_disposed || value == null)
                {
                    return;
                }
                for (var i = 0; i < _sourcePath.Length && value != null; i++)
                {
                    var name = _sourcePath[i];
                    if (value is INotifyPropertyChanged notifying && _mode != MvxBindingMode.OneTime)
                    {
                        notifying.PropertyChanged += OnSourcePropertyChanged;
                        _listening.Add((notifying, name.StartsWith("[") ? "Item[]" : name));
                    }
                    _leaf = i == _sourcePath.Length - 1 ? value : null;
                    value = MvxPropertyPath.Read(value, name);
                }
                _collection = _mode == MvxBindingMode.OneTime ? null : value as INotifyCollectionChanged;
                if (_collection != null)
                {
                    _collection.CollectionChanged += OnSourceCollectionChanged;
                }
            }
            if (_mode == MvxBindingMode.OneWayToSource)
            {
                return;
            }
            if (_converter != null)
            {
                value = _converter.Convert(value, _target.TargetType, _converterParameter, CultureInfo.CurrentUICulture);
                // UnsetValue is handled like DoNothing and leaves the target unchanged, whereas
                // MvvmCross sets the target to the binding's fallback value.
                if (value == MvxBindingConstant.DoNothing || value == MvxBindingConstant.UnsetValue)
                {
                    return;
                }
            }
            _target.SetValue(value);
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            var property = _leaf == null ? null : MvxPropertyPath.FindProperty(_leaf.GetType(), _sourcePath.Last());
            if (property == null || !property.CanWrite)
            {
                return;
            }
            var value = e.Value;
            if (_converter != null)
            {
                value = _converter.ConvertBack(value, property.PropertyType, _converterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing || value == MvxBindingConstant.UnsetValue)
                {
                    return;
                }
            }
            try
            {
                property.SetValue(_leaf, MvxPropertyInfoTargetBinding.Coerce(value, property.PropertyType));
            }
            catch (TargetInvocationException exception)
            {
                // As MvvmCross: a source setter's exception is logged and the view goes on.
                System.Diagnostics.Trace.TraceError($"Setting {_sourcePath.Last()} from the view failed: {exception.InnerException}");
            }
        }

        private void StopListening()
        {
            if (_collection != null)
            {
                _collection.CollectionChanged -= OnSourceCollectionChanged;
                _collection = null;
            }
            foreach (var listening in _listening)
            {
                listening.Source.PropertyChanged -= OnSourcePropertyChanged;
            }
            _listening.Clear();
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    using MvvmCross.Binding;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Binding.Bindings.Target.Construction;

    /// <summary>The binding context of an Android view, which also keeps the layout inflater its layouts use.</summary>
    public class MvxAndroidBindingContext : MvxBindingContext
    {
        public LayoutInflater LayoutInflater { get; set; }

        /// <summary>Inflates the layout, binding each view's local:MvxBind to this context.</summary>
        public View BindingInflate(int resourceId, ViewGroup viewGroup) => BindingInflate(resourceId, viewGroup, viewGroup != null);

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflater ?? throw new InvalidOperationException("BindingInflate before OnCreateView: no layout inflater yet");
            return new MvxLayoutInflater(inflater.Context, this).Inflate(resourceId, viewGroup, attachToRoot);
        }
    }

    /// <summary>
    /// The inflater of BindingInflate: each view's local:MvxBind
    /// ("Target Path[, Converter=Name][, ConverterParameter=Value][, Mode=TwoWay|OneWay|OneTime]; ...") is bound to the
    /// binding context, targets from the registry (named ones, Click, properties), converters by their registered name.
    /// </summary>
    internal sealed class MvxLayoutInflater : LayoutInflater
    {
        private const string ResAuto = "http://schemas.android.com/apk/res-auto";
        private readonly IMvxBindingContext _bindingContext;

        public MvxLayoutInflater(Context context, IMvxBindingContext bindingContext)
            : base(context)
        {
            _bindingContext = bindingContext;
        }

        protected override void OnViewCreated(View view, IAttributeSet attrs)
        {
            var text = attrs.GetAttributeValue(ResAuto, "MvxBind");
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            var ioc = Mvx.IoCProvider;
            var targets = (ioc.CanResolve<IMvxTargetBindingFactoryRegistry>() ? ioc.Resolve<IMvxTargetBindingFactoryRegistry>() : null) as MvxTargetBindingFactoryRegistry
                ?? new MvxTargetBindingFactoryRegistry();
            var converters = ioc.CanResolve<IMvxValueConverterRegistry>() ? ioc.Resolve<IMvxValueConverterRegistry>() : null;
            foreach (var description in MvxBindingDescription.Parse(text))
            {
                var target = targets.CreateBinding(view, description.Target);
                var converter = description.Converter == null ? null : converters?.Find(description.Converter);
                if (target == null || (description.Converter != null && converter == null))
                {
                    System.Diagnostics.Trace.TraceWarning($"MvxBind \"{text}\" on {view.GetType().Name}: no target {description.Target} or converter {description.Converter}");
                    continue;
                }
                _bindingContext.RegisterBinding(view, new MvxPropertyBinding(_bindingContext, target, description.SourcePath, converter, description.ConverterParameter, description.Mode));
            }
        }
    }

    public static class MvxAndroidBindingContextHelpers
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return ((MvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);
        }
    }
}
