namespace Application.Core.Services
{
    /// <summary>
    /// First free index and capacity for wired outputs; check the current count against the maximum
    /// before adding one.
    /// </summary>
    public interface IWiredOutputService
    {
        /// <summary>
        /// Gets the first index.
        /// </summary>
        /// <returns></returns>
        ushort GetFirstIndex();

        /// <summary>
        /// Gets the maximum wired output count.
        /// </summary>
        /// <returns></returns>
        int GetMaxCountWired();

        /// <summary>
        /// Gets the current wired output count.
        /// </summary>
        /// <returns></returns>
        int GetCurrentCountWired();
    }
}
