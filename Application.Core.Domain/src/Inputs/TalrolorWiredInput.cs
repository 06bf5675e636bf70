/*
 * Wired TALROLOR input whose only code of its own is Clone, which copies each Input property into
 * a new instance.
 */
using Application.Core.Domain.Snap.Packets;
using Application.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Domain.Inputs
{
    /// <summary>
    /// Wired zone input of the TALROLOR panel; all state lives in Input.
    /// </summary>
    public class TalrolorWiredInput : Input
    {
        public const int SNAPL_ID_OFFSET = 1000;

        #region ICloned
        public override object Clone()
        {
            // Values are read through the ITalrolorInput view. The partitions go into a new
            // dictionary and each SnapL section is cloned, so editing the copy's collections
            // leaves the original alone. A section whose Clone is not a SectionValue becomes null
            // through the as cast.
            var i = (ITalrolorInput)this;
            return new TalrolorWiredInput
            {
                Delay = i.Delay,
                Id = i.Id,
                InterlockingDisruptions = i.InterlockingDisruptions,
                IsAlarmAfterTimeForExit = i.IsAlarmAfterTimeForExit,
                IsChime = i.IsChime,
                IsIgnoreDuringArming = i.IsIgnoreDuringArming,
                IsInterlocking = i.IsInterlocking,
                IsInterlockingAfterTimeForExit = i.IsInterlockingAfterTimeForExit,
                IsInterlockingPermanent = i.IsInterlockingPermanent,
                Mode= i.Mode,
                Name = Functions.StringClone(i.Name),
                ResponseType = i.ResponseType,
                Sensitivity = i.Sensitivity,
                Partitions = new Dictionary<short, bool>(i.Partitions),
                SnapLSections = SnapLSections.Select(e => e.Clone() as SectionValue).ToList()
            };
        }
        #endregion
    }
}
