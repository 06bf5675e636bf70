using System.Collections.Generic;

namespace Application.Core.Services
{
    /// <summary>
    /// Finds free line numbers and reports limits and current counts for wired and wireless inputs.
    /// </summary>
    public interface IInputService
    {
        /// <summary>
        /// Gets the available wired input index.
        /// </summary>
        /// <returns></returns>
        short GetAvailableWiredLineId();

        /// <summary>
        /// Gets the available wireless input index.
        /// </summary>
        /// <returns></returns>
        uint GetAvailableWirelessLineId();

        /// <summary>
        /// Lists every free wired line; GetAvailableWiredLineId returns only one of them.
        /// </summary>
        IEnumerable<short> GetAvailableWiredLines();
        
        /// <summary>
        /// Lists every free wireless line; the ids are uint, while wired line ids are short.
        /// </summary>
        IEnumerable<uint> GetAvailableWirelessLines();

        /// <summary>
        /// Gets the maximum wired input count.
        /// </summary>
        /// <returns></returns>
        int GetMaxCountWired();

        /// <summary>
        /// Gets the maximum radio detector input count.
        /// </summary>
        /// <returns></returns>
        int GetMaxCountDetectors();

        /// <summary>
        /// Gets the maximum radio detector Pircam input count.
        /// </summary>
        /// <returns></returns>
        int GetMaxCountDetectorsPircam();

        /// <summary>
        /// Gets the maximum radio detector KeyPad input count.
        /// </summary>
        /// <returns></returns>
        int GetMaxCountKeypads();

        /// <summary>
        /// Gets the maximum wireless siren input count.
        /// </summary>
        /// <returns></returns>
        int GetMaxCountSirens();

        /// <summary>
        /// Gets the current wired stock Count.
        /// </summary>
        /// <returns></returns>
        int GetCurrentCountWired();

        /// <summary>
        /// Gets the current radio detectors count.
        /// </summary>
        /// <returns></returns>
        int GetCurrentCountDetectors();

        /// <summary>
        /// Gets the current radio keypads count.
        /// </summary>
        /// <returns></returns>
        int GetCurrentCountKeypads();

        /// <summary>
        /// Gets the current radio sirens count.
        /// </summary>
        /// <returns></returns>
        int GetCurrentCountSirens();

        /// <summary>
        /// Gets the current Pircam radio detectors count.
        /// </summary>
        /// <returns></returns>
        int GetCurrentCountDetectorsPircam();

        /// <summary>
        /// Determines whether it is possible to add new wireless input.
        /// </summary>
        /// <returns></returns>
        bool IsAvailableWirelessLine();
    }
}
