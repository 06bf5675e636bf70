/*
 * Reports only the application version, read from the package manager. Every other member returns
 * an empty string or does nothing.
 */
using VALNOTEC.Config.Two.Android.ApplicationContext;
using Application.Core.Services;

namespace VALNOTEC.Config.Two.Android.Services
{
    public class ApplicationAndroidService : IApplicationService
    {
        private readonly IAndroidApplicationContext _androidApplicationContext;

        public ApplicationAndroidService(IAndroidApplicationContext androidApplicationContext)
        {
            _androidApplicationContext = androidApplicationContext;
        }

        public string GetVerion()
        {
            // A null Context gives a null version instead of an exception. Flags 0 asks for no
            // extra package details, only the basic fields such as VersionName.
            return _androidApplicationContext.Context?.PackageManager.GetPackageInfo(_androidApplicationContext.Context.PackageName, 0).VersionName;
        }

        public string GetBuildDate()
        {
            return string.Empty;
        }

        public string GetApplicationName()
        {
            return string.Empty;
        }

        public string GetBaseDirectory()
        {
            return string.Empty;
        }

        public void DoEvents()
        {
        }

        public void ShowReportWindow()
        {
        }     
    }
}
