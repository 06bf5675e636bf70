/*
 * Watchdog link types coded 0 to 3, with Unknown as 0xFF (255).
 */
namespace Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams
{
    public enum WatchdogType
    {
        Gsm = 0,
        Gprs = 1,
        Ethernet = 2,
        Wifi = 3,
        Unknown = 0xFF,
    }
}
