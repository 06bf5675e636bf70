/*
 * Control panel modes numbered 0 to 5, with Normal at zero as the default.
 */
namespace Application.Core.Domain.Snap.Packets
{
    public enum SnapL_ControlPanelMode
    {
        Normal = 0,
        PairUnpair = 1,
        PairSmart = 2,
        UnpairSmart = 3,
        Detect = 4,
        DetectNext = 5,
    }
}
