/*
 * Binds the generic watchdog settings to the transmitter's own timeout and options parameter
 * types, passing the watchdog type straight to the base.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;

namespace Application.Core.Domain.MemoryMap.Parameters.Transmitter.CustomParams
{
    public class TransmitterWatchdogSettingsParam : WatchdogSettingsParam<TransmitterWatchdogTimeoutParam, TransmitterWatchdogOptionsParam>
    {
        public TransmitterWatchdogSettingsParam(WatchdogType watchdogType)
            : base(watchdogType)
        {
        }
    }
}
