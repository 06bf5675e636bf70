// Stand-in for MvvmCross: the IoC container (MvvmCross.IoC.IMvxIoCProvider / MvxIoCProvider).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        T IoCConstruct<T>() where T : class;
        T IoCConstruct<T>(object arguments) where T : class;
        object IoCConstruct(Type type);
        object IoCConstruct(Type type, object arguments);
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;
        void RegisterType(Type tFrom, Type tTo);
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterSingleton(Type tInterface, object theObject);
        TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        void CallbackWhenRegistered<T>(Action action);
    }

    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Thread-safe container: each registered type maps to a resolver (fixed instance, new instance
    /// per resolve, or lazily built singleton). Construction injects the greediest public ctor.
    /// </summary>
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private static readonly object _instanceLock = new object();
        private static MvxIoCProvider _instance;

        private readonly object _lock = new object();
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        private readonly Dictionary<Type, List<Action>> _callbacks = new Dictionary<Type, List<Action>>();

        /// <summary>
        /// When no container exists yet, this stub creates an empty one on first read. In
        /// MvvmCross, the singleton instance stays null until a provider has been created.
        /// </summary>
        public static IMvxIoCProvider Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    return _instance ?? (_instance = new MvxIoCProvider());
                }
            }
        }

        /// <summary>
        /// Replaces the global container with an empty one (setup start, test isolation).
        /// </summary>
        public static IMvxIoCProvider Initialize()
        {
            lock (_instanceLock)
            {
                // This stub discards any existing container on each call. MvvmCross's Initialize
                // returns the existing provider once one has been created.
                _instance = new MvxIoCProvider();
                return _instance;
            }
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (_lock)
            {
                return _resolvers.ContainsKey(type);
            }
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_lock)
            {
                if (!_resolvers.TryGetValue(type, out resolver))
                {
                    throw new MvxIoCResolveException($"Failed to resolve type {type.FullName}");
                }
            }
            return resolver();
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        public T IoCConstruct<T>(object arguments) where T : class => (T)IoCConstruct(typeof(T), arguments);

        public object IoCConstruct(Type type) => IoCConstruct(type, null);

        /// <summary>
        /// The public properties of arguments (by name) supply constructor parameters of the same
        /// name; the other parameters are resolved from the container.
        /// </summary>
        public object IoCConstruct(Type type, object arguments)
        {
            var named = new Dictionary<string, object>();
            foreach (var property in arguments?.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public) ?? Array.Empty<PropertyInfo>())
            {
                named[property.Name] = property.GetValue(arguments);
            }

            var constructor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public)
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
            {
                throw new MvxIoCResolveException($"Failed to find constructor for type {type.FullName}");
            }

            var values = new List<object>();
            foreach (var parameter in constructor.GetParameters())
            {
                if (named.TryGetValue(parameter.Name, out var value))
                {
                    values.Add(value);
                }
                else if (CanResolve(parameter.ParameterType))
                {
                    values.Add(Resolve(parameter.ParameterType));
                }
                else if (parameter.IsOptional)
                {
                    values.Add(parameter.HasDefaultValue ? parameter.DefaultValue : null);
                }
                else
                {
                    throw new MvxIoCResolveException(
                        $"Failed to resolve parameter {parameter.Name} of type {parameter.ParameterType.Name} when creating {type.FullName}");
                }
            }

            try
            {
                return constructor.Invoke(values.ToArray());
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            RegisterType(typeof(TFrom), typeof(TTo));
        }

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            Register(typeof(TInterface), () => constructor());
        }

        public void RegisterType(Type tFrom, Type tTo)
        {
            Register(tFrom, () => IoCConstruct(tTo));
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            RegisterSingleton(typeof(TInterface), theObject);
        }

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            Register(typeof(TInterface), new LazySingleton(() => theConstructor(), typeof(TInterface)).Get);
        }

        public void RegisterSingleton(Type tInterface, object theObject)
        {
            Register(tInterface, () => theObject);
        }

        public TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            var instance = (TInterface)IoCConstruct(typeof(TType));
            RegisterSingleton(instance);
            return instance;
        }

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            Register(typeof(TInterface), new LazySingleton(() => IoCConstruct(typeof(TType)), typeof(TType)).Get);
        }

        /// <summary>
        /// One lazy instance shared by all the given service types (RegisterAsLazySingleton).
        /// </summary>
        public void LazyConstructAndRegisterSingleton(IEnumerable<Type> serviceTypes, Type implementationType)
        {
            var singleton = new LazySingleton(() => IoCConstruct(implementationType), implementationType);
            foreach (var serviceType in serviceTypes)
            {
                Register(serviceType, singleton.Get);
            }
        }

        public void CallbackWhenRegistered<T>(Action action)
        {
            lock (_lock)
            {
                if (!_resolvers.ContainsKey(typeof(T)))
                {
                    if (!_callbacks.TryGetValue(typeof(T), out var list))
                    {
                        _callbacks[typeof(T)] = list = new List<Action>();
                    }
                    list.Add(action);
                    return;
                }
            }
            action();
        }

        private void Register(Type type, Func<object> resolver)
        {
            List<Action> callbacks;
            lock (_lock)
            {
                _resolvers[type] = resolver;
                if (_callbacks.TryGetValue(type, out callbacks))
                {
                    _callbacks.Remove(type);
                }
            }
            callbacks?.ForEach(callback => callback());
        }

        /// <summary>
        /// Builds its instance once, on first Get; a second Get from inside the construction on the
        /// same thread is a circular reference and throws instead of recursing.
        /// </summary>
        private class LazySingleton
        {
            private readonly object _lock = new object();
            private readonly Func<object> _factory;
            private readonly Type _type;
            private object _instance;
            private int _constructingThreadId;

            public LazySingleton(Func<object> factory, Type type)
            {
                _factory = factory;
                _type = type;
            }

            public object Get()
            {
                lock (_lock)
                {
                    if (_instance != null)
                    {
                        return _instance;
                    }
                    if (_constructingThreadId == Environment.CurrentManagedThreadId)
                    {
                        throw new MvxIoCResolveException($"Circular reference while constructing singleton {_type.FullName}");
                    }
                    _constructingThreadId = Environment.CurrentManagedThreadId;
                    try
                    {
                        _instance = _factory();
                    }
                    finally
                    {
                        _constructingThreadId = 0;
                    }
                    return _instance;
                }
            }
        }
    }
}
