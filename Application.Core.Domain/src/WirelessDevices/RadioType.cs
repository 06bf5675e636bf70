/*
 * Radio kinds numbered 0 to 4, with Undefined last rather than at zero.
 */
namespace Application.Core.Domain.WirelessDevices
{
    public enum RadioType
    {
        Radio433 = 0,
        Radio868 = 1,
        Wired = 2,
        OldType = 3,
        Undefined = 4,
    }
}
