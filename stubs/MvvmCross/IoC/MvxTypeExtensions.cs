// Stand-in for MvvmCross: the CreatableTypes().EndingWith().AsInterfaces().RegisterAsLazySingleton() chain (MvvmCross.IoC).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        /// <summary>
        /// Non-abstract, non-generic classes of the assembly with a public instance constructor.
        /// </summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            // GetTypes() throws ReflectionTypeLoadException if any type in the assembly fails to
            // load. MvvmCross's CreatableTypes goes through ExceptionSafeGetTypes instead and
            // keeps the types that did load.
            return assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters)
                .Where(t => t.GetConstructors(BindingFlags.Instance | BindingFlags.Public).Any());
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        {
            return types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));
        }

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        {
            return types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));
        }

        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            var provider = (MvxIoCProvider)Mvx.IoCProvider;
            foreach (var pair in pairs.Where(p => p.ServiceTypes.Count > 0))
            {
                provider.LazyConstructAndRegisterSingleton(pair.ServiceTypes, pair.ImplementationType);
            }
        }
    }
}
