using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR.CustomParams
{
    /// <summary>
    /// Binds the generic watchdog settings to the TALROLOR timeout and options parameter types; the
    /// watchdog type picks which watchdog is configured.
    /// </summary>
    public class TalrolorWatchdogSettingsParam : WatchdogSettingsParam<TalrolorWatchdogTimeoutParam, TalrolorWatchdogOptionsParam>
    {
        public TalrolorWatchdogSettingsParam(WatchdogType watchdogType) : base(watchdogType)
        {
        }
    }
}
