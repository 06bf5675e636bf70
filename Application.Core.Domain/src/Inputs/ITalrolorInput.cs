using Application.Core.Domain.Snap.Packets;
using System;
using System.Collections.Generic;

namespace Application.Core.Domain.Inputs
{
    /// <summary>
    /// Zone settings for TALROLOR inputs, including interlocking, entry delay, chime and SNAP-L section
    /// values.
    /// </summary>
    public interface ITalrolorInput : IInput, ICloneable
    {
        InputResponseType ResponseType { get; set; }
        bool IsInterlocking { get; set; }
        /// <summary>
        /// Limited to the byte range 0 to 255.
        /// </summary>
        byte InterlockingDisruptions { get; set; }
        uint Sensitivity { get; set; }
        bool IsInterlockingPermanent { get; set; }
        bool IsInterlockingAfterTimeForExit { get; set; }
        uint Delay { get; set; }
        bool IsAlarmAfterTimeForExit { get; set; }
        bool IsIgnoreDuringArming { get; set; }
        bool IsChime { get; set; }
        ICollection<SectionValue> SnapLSections { get; set; }
    }
}
