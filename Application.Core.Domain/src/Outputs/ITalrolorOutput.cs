using Application.Core.Domain.Snap.Packets;
using System;
using System.Collections.Generic;

namespace Application.Core.Domain.Outputs
{
    /// <summary>
    /// TALROLOR output settings; IsBistable has only a getter, so it is derived rather than set.
    /// </summary>
    public interface ITalrolorOutput : IOutput, ICloneable
    {
        string Name { get; set; }
        OutputType Type { get; set; }
        uint Duration { get; set; }
        bool IsEmergencyButtonFire { get; set; }
        bool IsEmergencyButtonHelp { get; set; }
        bool IsEmergencyButtonPanic { get; set; }
        bool IsBistable { get; }
        ICollection<SectionValue> SnapLSections { get; set; }
    }
}
