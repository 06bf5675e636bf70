// Stand-in for MvvmCross's Android part: data binding (MvvmCross.Binding.*, MvvmCross.Platforms.Android.Binding.*).
// A small reflective binder: a fluent binding set binds a target property (For) of a view to a property path (To) of
// the owner's view model, optionally through a value converter. It watches INotifyPropertyChanged along the path and
// sets the target whenever the value changes (one way). The target binding bases and the factory registry are there
// for the app's own named target (FocusText).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Android.Views;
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

    /// <summary>Named target bindings by view type (MvvmCross uses them for layouts' MvxBind; the app's layouts have none).</summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly List<(Type ViewType, string Name, Func<object, IMvxTargetBinding> Creator)> _factories =
            new List<(Type, string, Func<object, IMvxTargetBinding>)>();

        public void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class
        {
            _factories.Add((typeof(TView), customName, target => creator((TView)target)));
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

        internal void Apply()
        {
            var binding = new MvxPropertyBinding(_owner.BindingContext, _target, _targetName, _sourcePath, _converter, _converterParameter);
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
    }

    /// <summary>
    /// One live binding: follows the source path from the data context, listening to PropertyChanged on every
    /// object on the way, and pushes the (converted) value to the target.
    /// </summary>
    internal sealed class MvxPropertyBinding : IDisposable
    {
        private readonly IMvxBindingContext _context;
        private readonly object _target;
        private readonly string _targetName;
        private readonly string[] _sourcePath;
        private readonly IMvxValueConverter _converter;
        private readonly object _converterParameter;
        private readonly PropertyInfo _targetProperty;
        private readonly List<(INotifyPropertyChanged Source, string Name)> _listening = new List<(INotifyPropertyChanged, string)>();
        private bool _disposed;

        public MvxPropertyBinding(IMvxBindingContext context, object target, string targetName, string[] sourcePath, IMvxValueConverter converter, object converterParameter)
        {
            _context = context;
            _target = target;
            _targetName = targetName;
            _sourcePath = sourcePath;
            _converter = converter;
            _converterParameter = converterParameter;

            _targetProperty = target.GetType().GetProperty(targetName ?? string.Empty)
                ?? throw new ArgumentException($"{target.GetType().Name} has no property {targetName} to bind");
            _context.DataContextChanged += OnDataContextChanged;
            Update();
        }

        public void Dispose()
        {
            _disposed = true;
            _context.DataContextChanged -= OnDataContextChanged;
            StopListening();
        }

        private void OnDataContextChanged(object sender, EventArgs e) => Update();

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_listening.Any(l => ReferenceEquals(l.Source, sender) && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == l.Name)))
            {
                Update();
            }
        }

        private void Update()
        {
            if (_disposed)
            {
                return;
            }
            StopListening();
            var value = _context.DataContext;
            var found = value != null;
            foreach (var name in _sourcePath)
            {
                if (value == null)
                {
                    found = false;
                    break;
                }
                if (value is INotifyPropertyChanged notifying)
                {
                    notifying.PropertyChanged += OnSourcePropertyChanged;
                    _listening.Add((notifying, name));
                }
                value = value.GetType().GetProperty(name)?.GetValue(value);
            }
            if (!found && _context.DataContext == null)
            {
                return;
            }
            var targetType = _targetProperty.PropertyType;
            if (_converter != null)
            {
                value = _converter.Convert(value, targetType, _converterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing || value == MvxBindingConstant.UnsetValue)
                {
                    return;
                }
            }
            _targetProperty.SetValue(_target, Coerce(value, targetType));
        }

        private static object Coerce(object value, Type type)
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

        private void StopListening()
        {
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
    using MvvmCross.Binding.BindingContext;

    /// <summary>The binding context of an Android view, which also keeps the layout inflater its layouts use.</summary>
    public class MvxAndroidBindingContext : MvxBindingContext
    {
        public LayoutInflater LayoutInflater { get; set; }

        /// <summary>
        /// Inflates the layout. Layouts carry no MvxBind attributes here (the app binds in code), so nothing more is
        /// attached.
        /// </summary>
        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            var inflater = LayoutInflater ?? throw new InvalidOperationException("BindingInflate before OnCreateView: no layout inflater yet");
            return inflater.Inflate(resourceId, viewGroup);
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
