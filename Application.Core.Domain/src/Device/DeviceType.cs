/*
 * Lists device models with explicit codes from 0 to 36, so a model keeps its code even if members
 * are reordered.
 */
using System.ComponentModel;
using Application.Core.Utils.Attributes;

namespace Application.Core.Domain.Device
{
    /// <summary>
    /// Only None and three models have a Description attribute; the others have none.
    /// </summary>
    public enum DeviceType
    {
        [Description("None")]
        None = 0,
        LX10 = 1,
        LX20 = 2,
        PX100N = 3,
        PX100D = 4,
        ActiveGuard = 5,
        EX20 = 6,
        PX200N = 7,
        LX20G = 8,
        LX20GL = 9,
        EX10 = 10,
        GD30 = 11,
        LX20S = 12,
        GD30v2 = 13,
        LX2N = 14,
        ActiveTrack = 15,
        TALROLOR200N = 16,
        TALROLOR200NW = 17,
        FPX = 18,
        RPX = 19,
        LX2NB = 20,
        LX1NB = 21,
        TALROLOR200NWB = 22,
        /// <summary>
        /// Here the Description text differs from the member name, so code that reads the attribute
        /// shows different text from ToString.
        /// </summary>
        [Description("CallistoW")]
        TALROLOR200NB = 23,
        PX200NB = 24,
        EPX400 = 25,
        LX20B = 26,
        ActiveTrack2 = 27,
        TALROLOR220NWB = 28,
        [Description("Callisto32")]
        TALROLOR230NWB = 29,
        WX2NB = 30,
        /// <summary>
        /// TALROLOR300W (code 31) is the value the Talrolor300w class returns as its Type; ToString
        /// gives the member name, not this Description.
        /// </summary>
        [Description("DeviceTypeTALROLOR300")]
        TALROLOR300W = 31,
        ActiveTrackBP = 32,
        TPTv2 = 33,
        EPX400XC = 34,
        Monitor = 35,
        TALROLOR_4 = 36,
    }
}
