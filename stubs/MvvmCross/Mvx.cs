// Stand-in for MvvmCross: the global entry point to the IoC container (MvvmCross.Mvx).
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>
        /// The global container; made on first use unless MvxIoCProvider.Initialize set one up.
        /// </summary>
        public static IMvxIoCProvider IoCProvider => MvxIoCProvider.Instance;
    }
}
