/*
 * Stands alone rather than deriving from Input, so its equality and cloning repeat Input's pattern
 * over its own set of properties. Equals treats partitions as equal when the keys set to true
 * match, then compares each scalar property. Clone gives the copy its own partitions dictionary.
 */
using Application.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Domain.Inputs
{
    /// <summary>
    /// Wired input of a transmitter, with its own interlocking counters and lock flag instead of
    /// the TALROLOR timing options.
    /// </summary>
    public class TransmitterWiredInput : ITransmitterWiredInput
    {
        #region IInput implementation
        public short Id { get; set; }

        public string Name { get; set; }

        public InputMode Mode { get; set; }

        public InputResponseType ResponseType { get; set; }

        /// <summary>
        /// Maps partition ID to membership; Equals ignores entries whose value is false.
        /// </summary>
        public IDictionary<short, bool> Partitions { get; set; }

        public uint Sensitivity { get; set; }

        public bool IsInterlocking { get; set; }

        public uint InterlockingViolations { get; set; }

        public uint InterlockingDuration { get; set; }

        public bool IsLocked { get; set; }
        #endregion

        public override bool Equals(object obj)
        {
            // Subclasses of this type also match; an Input of any kind never does.
            var i = obj as TransmitterWiredInput;
            if (i == null)
            {
                return false;
            }

            // {2:true, 5:false} equals {2:true}. The true keys are compared pairwise in each
            // dictionary's enumeration order, so equal key sets enumerated in different orders
            // compare unequal.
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

            // Every property declared here takes part, including the two counters and the lock
            // flag.
            if (Id != i.Id ||
                Name != i.Name ||
                Sensitivity != i.Sensitivity ||
                IsInterlocking != i.IsInterlocking ||
                InterlockingViolations != i.InterlockingViolations ||
                InterlockingDuration != i.InterlockingDuration ||
                IsLocked != i.IsLocked ||
                ResponseType != i.ResponseType ||
                Mode != i.Mode)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #region ICloned
        /// <summary>
        /// Copies the ID, mode, response type, lock flag, name, partitions, sensitivity,
        /// interlocking and the violation and duration counters.
        /// </summary>
        public object Clone()
        {
            // Reads go through both the interface view and this; both refer to the same object, so
            // the values are the same. Name goes through Functions.StringClone, and the partitions
            // go into a new dictionary, so changes on the copy do not reach the original.
            var i = (ITransmitterWiredInput)this;
            return new TransmitterWiredInput
            {
                Id = i.Id,
                Mode = i.Mode,
                ResponseType = i.ResponseType,
                IsLocked = i.IsLocked,
                Sensitivity = this.Sensitivity,
                IsInterlocking = this.IsInterlocking,
                InterlockingViolations = this.InterlockingViolations,
                InterlockingDuration = this.InterlockingDuration,
                Name = Functions.StringClone(i.Name),
                Partitions = new Dictionary<short, bool>(i.Partitions)
            };
        }
        #endregion
    }
}
