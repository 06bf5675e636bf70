/*
 * Error codes 0 to 9 plus Unknown at 0xFF. Zero is ERROR_F, so a default value reads as that error
 * rather than Unknown.
 */
namespace Application.Core.Domain.Snap.Packets
{
    public enum SnapL_Error
    {
        ERROR_F = 0,
        ERROR_N = 1,
        ERROR_I = 2,
        ERROR_S = 3,
        ERROR_T = 4,
        ERROR_E = 5,
        ERROR_C = 6,
        ERROR_R = 7,
        ERROR_D = 8,
        ERROR_H = 9,

        Unknown = 0xFF,
    }
}
