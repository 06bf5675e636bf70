/*
 * Abstract base holding the zone input settings shared by TalrolorWiredInput and WirelessInput,
 * with value equality over those settings. Subclasses supply Clone. Equals compares the enabled
 * partitions first and then the scalar options, and WirelessInput calls it after its own checks.
 */
using Application.Core.Domain.Snap.Packets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Domain.Inputs
{
    /// <summary>
    /// Base for TALROLOR zone inputs, holding the settings shared by wired and wireless inputs.
    /// </summary>
    public abstract class Input : ITalrolorInput
    {
        #region IInput implementation
        /// <summary>
        /// Each subclass builds a new instance of its own type with copied values.
        /// </summary>
        public abstract object Clone();

        public short Id { get; set; }

        public string Name { get; set; }

        public InputMode Mode { get; set; }

        public InputResponseType ResponseType { get; set; }

        public bool IsInterlocking { get; set; }

        public byte InterlockingDisruptions { get; set; }

        public uint Sensitivity { get; set; }
        #endregion

        #region TalrolorInput implementation
        public bool IsInterlockingPermanent { get; set; }

        public bool IsInterlockingAfterTimeForExit { get; set; }

        public uint Delay { get; set; }

        public bool IsAlarmAfterTimeForExit { get; set; }
        
        public bool IsIgnoreDuringArming { get; set; }
        
        public bool IsChime { get; set; }

        /// <summary>
        /// Maps partition ID to membership; Equals looks only at entries whose value is true.
        /// </summary>
        public IDictionary<short, bool> Partitions { get; set; }
        #endregion

        #region SnapInput implementation
        /// <summary>
        /// Not part of Equals; the subclass clones copy it one section at a time.
        /// </summary>
        public ICollection<SectionValue> SnapLSections { get; set; } = new List<SectionValue>();
        #endregion

        public Input()
        {
            SnapLSections = new List<SectionValue>();
        }

        public override bool Equals(object obj)
        {
            // Any Input subclass matches here, so a wired and a wireless input with equal shared
            // settings compare equal through this method.
            var i = obj as Input;
            if (i == null)
            {
                return false;
            }

            // Only keys set to true count, so {1:true, 2:false} equals {1:true}. The keys are then
            // compared pairwise in the order each dictionary enumerates them.
            var p1 = Partitions.Where(e => e.Value).ToList();
            var p2 = i.Partitions.Where(e => e.Value).ToList();

            if (p1.Count() != p2.Count())
            {
                return false;
            }
            for (int j = 0; j < p1.Count(); j++)
            {
                if (p1.ElementAt(j).Key != p2.ElementAt(j).Key)
                {
                    return false;
                }
            }

            // Scalar settings only; false partition entries and SnapLSections play no part.
            if (Id != i.Id ||
                Name != i.Name ||
                Mode != i.Mode ||
                ResponseType != i.ResponseType ||
                IsInterlocking != i.IsInterlocking ||
                InterlockingDisruptions != i.InterlockingDisruptions ||
                Sensitivity != i.Sensitivity ||                
                IsInterlockingPermanent != i.IsInterlockingPermanent ||
                IsInterlockingAfterTimeForExit != i.IsInterlockingAfterTimeForExit ||
                Delay != i.Delay ||
                IsAlarmAfterTimeForExit != i.IsAlarmAfterTimeForExit ||
                IsIgnoreDuringArming != i.IsIgnoreDuringArming ||
                IsChime != i.IsChime)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
