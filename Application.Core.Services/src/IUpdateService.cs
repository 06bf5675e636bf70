/*
 * Defines application updates: getting the available version, comparing versions, running Update
 * and skipping a version, with IsUpdating as a settable status.
 */
using Application.Core.Models;

namespace Application.Core.Services
{
    public interface IUpdateService
    {
        string GetAvaliableVersion();
        bool IsUpdating { get; set; }
        void Update();
        bool IsNewerVersionAvailable(bool isSkipVersion);
        /// <summary>
        /// Compares two explicit version strings instead of the current and available versions.
        /// </summary>
        bool IsNewerVersionAvailable(string currentVersion, string newVersion);
        void SkipVersion();
    }
}
