/*
 * Single-bit values that combine with OR, e.g. ZoneViolated 0x1 with AcFailure 0x8 gives 0x9.
 * Ready is 0, and bit 0x40 has no member.
 */
namespace Application.Core.Domain.MonitoringEvent
{
    public enum MonitoringStateInHas
    {
        Ready               = 0x0,
        ZoneViolated        = 0x1,
        WdActiveOrFailure   = 0x2,
        IcFailureOrTamper   = 0x4,
        AcFailure           = 0x8,
        BatteryFailure      = 0x10,
        AtsFailure          = 0x20,
        OtherFailures       = 0x80,
        Armed               = 0x100,
        PremisesLocked      = 0x200
    }
}
