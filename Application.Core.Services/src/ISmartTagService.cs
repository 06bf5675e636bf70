namespace Application.Core.Services
{
    /// <summary>
    /// Free index and capacity checks for smart tags; compare current and maximum counts before
    /// adding one.
    /// </summary>
    public interface ISmartTagService
    {
        /// <summary>
        /// Gets the first index.
        /// </summary>
        /// <returns></returns>
        uint GetFirstIndex();

        /// <summary>
        /// Determines whether it is possible to add new smartTag.
        /// </summary>
        /// <returns></returns>
        bool CanAddSmartTag();

        /// <summary>
        /// Gets the maximum smart tags count.
        /// </summary>
        /// <returns></returns>
        int GetMaxCountSmartTags();

        /// <summary>
        /// Gets the current smart tags count.
        /// </summary>
        /// <returns></returns>
        int GetCurrentCountSmartTags();
    }
}
