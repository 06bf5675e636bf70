/*
 * Models a wireless output: a TalrolorOutput tied to a WirelessDevice, with equality and cloning
 * extended to cover the device. Equals checks the device first and then falls back to the
 * TalrolorOutput comparison. Clone copies the base fields and clones the device and each SnapL
 * section.
 */
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Utils;
using System.Linq;

namespace Application.Core.Domain.Outputs
{
	/// <summary>
	/// Беспроводной выход TALROLOR.
	/// </summary>
    public class WirelessOutput : TalrolorOutput, ITalrolorWirelessOutput
    {
        #region Implementation of ITalrolorWirelessOutput

        /// <summary>
        /// Беспроводное устройство.
        /// </summary>
        public WirelessDevice WirelessDevice { get; set; }

        #endregion Implementation of ITalrolorWirelessOutput

        #region Implementation of ICloneable
        public override bool Equals(object obj)
        {
            var other = obj as WirelessOutput;
            if (other == null)
            {
                return false;
            }

            // WirelessDevice must not be null on this object. Only after it matches is the shared
            // TalrolorOutput comparison run.
            if (!WirelessDevice.Equals(other.WirelessDevice))
            {
                return false;
            }
            // The base comparison checks the keys of partitions set to true, in enumeration order,
            // then Id, Name, Type, Duration and the three emergency-button flags. SnapL sections
            // are not compared.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // TalrolorOutput returns object's default hash, so this value does not depend on field
            // values.
            return base.GetHashCode();
        }

        public override object Clone()
        {
            var other = this as ITalrolorWirelessOutput;
            // Both this object's WirelessDevice and its SnapL sections are cloned, so a null
            // device throws. The partition dictionary is copied into a new one, so the clone's
            // partitions can change independently.
            return new WirelessOutput
            {
                Id = other.Id,
                Duration = other.Duration,
                Name = Functions.StringClone(other.Name),
                Partitions = new System.Collections.Generic.Dictionary<short, bool>(other.Partitions),
                Type = other.Type,
                IsEmergencyButtonFire = IsEmergencyButtonFire,
                IsEmergencyButtonHelp = IsEmergencyButtonHelp,
                IsEmergencyButtonPanic = IsEmergencyButtonPanic,
                WirelessDevice = other.WirelessDevice.Clone() as WirelessDevice,
                // SnapLSections.
                SnapLSections = SnapLSections.Select(e => e.Clone() as SectionValue).ToList()
            };
        }
        #endregion Implementation of ICloneable
    }
}
