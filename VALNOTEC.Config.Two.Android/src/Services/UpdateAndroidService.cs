/*
 * Leaves updates switched off. No available version is reported, both newer-version checks return
 * false, and Update and SkipVersion do nothing. IsUpdating is a plain flag that nothing here sets.
 */
using Application.Core.Services;

namespace VALNOTEC.Config.Two.Android.Services
{
    public class UpdateAndroidService : IUpdateService
    {
        public bool IsUpdating { get; set; }

        public string GetAvaliableVersion()
        {
            return string.Empty;
        }

        public void Update()
        {
        }

        public bool IsNewerVersionAvailable(bool isSkipVersion)
        {
            return false;
        }

        public bool IsNewerVersionAvailable(string currentVersion, string newVersion)
        {
            return false;
        }

        public void SkipVersion()
        {
        }
    }
}
