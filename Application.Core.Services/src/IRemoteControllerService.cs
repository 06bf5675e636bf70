namespace Application.Core.Services
{
    /// <summary>
    /// Free index and capacity checks for remote controllers; compare current and maximum counts
    /// before adding one.
    /// </summary>
    public interface IRemoteControllerService
    {
        /// <summary>
        /// Gets the first index.
        /// </summary>
        /// <returns></returns>
        uint GetFirstIndex();

        /// <summary>
        /// Determines whether it is possible to add new remote controller.
        /// </summary>
        /// <returns></returns>
        bool CanAddRemoteController();

        /// <summary>
        /// Gets the maximum remote controller count.
        /// </summary>
        /// <returns></returns>
        int GetMaxCountRemotes();

        /// <summary>
        /// Gets the current remote controller count.
        /// </summary>
        /// <returns></returns>
        int GetCurrentCountRemotes();
    }
}
