/*
 * Creates output records for wired TALROLOR, wired transmitter and wireless outputs, each either
 * fresh from an id or a wireless device, or copied from an existing output read through its
 * interface. Copies build a new partition dictionary and new lists, cloning section values and the
 * wireless device, so edits to a copy stay out of the source. The methods are static and
 * stateless.
 */
using Application.Core.Domain.Outputs;
using Application.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Factories
{
    public static class OutputFactory
    {
        /// <summary>
        /// Only the id and an empty name are set; duration, type, partitions and emergency-button
        /// flags keep the type's defaults.
        /// </summary>
        public static TalrolorWiredOutput GetTalrolorWiredOutput(ushort id)
        {
            return new TalrolorWiredOutput {
                Id = id,
                Name = string.Empty
            };
        }

        public static TalrolorWiredOutput GetTalrolorWiredOutput(ITalrolorOutput output)
        {
            return new TalrolorWiredOutput {
                Id = output.Id,
                Duration = output.Duration,
                Name = output.Name.StringClone(),
                Partitions = new Dictionary<short, bool>(output.Partitions),
                Type = output.Type,
                SnapLSections = output.SnapLSections.Select(e => e.Clone() as Domain.Snap.Packets.SectionValue).ToList(),
                IsEmergencyButtonFire = output.IsEmergencyButtonFire,
                IsEmergencyButtonPanic = output.IsEmergencyButtonPanic,
                IsEmergencyButtonHelp = output.IsEmergencyButtonHelp
            };
        }

        /// <summary>
        /// Sets only the id; unlike the other fresh outputs, the name is not set to an empty
        /// string.
        /// </summary>
        public static TransmitterWiredOutput GetTransmitterWiredOutput(ushort id)
        {
            return new TransmitterWiredOutput {
                Id = id
            };
        }

        /// <summary>
        /// Name and section list are not copied. ActiveOutputByInputStates becomes a new list
        /// holding the same elements, which are not passed through Clone as section values are.
        /// </summary>
        public static TransmitterWiredOutput GetTransmitterWiredOutput(ITransmitterWiredOutput output)
        {
            return new TransmitterWiredOutput {
                Id = output.Id,
                Partitions = new Dictionary<short, bool>(output.Partitions),
                ReactionTime = output.ReactionTime,
                ActivateWhenEthernetWatchdog = output.ActivateWhenEthernetWatchdog,
                ActivateWhenMobileDataWatchdog = output.ActivateWhenMobileDataWatchdog,
                ActivateWhenMobileNetworkWatchdog = output.ActivateWhenMobileNetworkWatchdog,
                ActivateWhenNoConnectionToServer = output.ActivateWhenNoConnectionToServer,
                ActivateWhenNoGsmSignal = output.ActivateWhenNoGsmSignal,
                ActivatePhoneNumber = output.ActivatePhoneNumber,
                ActiveOutputByInputStates = new List<ActiveOutputByInputStates>(output.ActiveOutputByInputStates)
            };
        }

        /// <summary>
        /// The id is the device number cast to ushort, and the device is kept by reference, not
        /// cloned.
        /// </summary>
        public static WirelessOutput GetWirelessOutput(Domain.WirelessDevices.WirelessDevice wirelessDevice)
        {
            return new WirelessOutput {
                Id = (ushort)wirelessDevice.Number,
                Name = string.Empty,
                WirelessDevice = wirelessDevice
            };
        }

        /// <summary>
        /// Reads a TALROLOR wireless output and clones its device and sections; 'as' yields null
        /// for a clone of another type.
        /// </summary>
        public static WirelessOutput GetWirelessOutput(ITalrolorWirelessOutput output)
        {
            return new WirelessOutput {
                Id = output.Id,
                Duration = output.Duration,
                Name = output.Name.StringClone(),
                Partitions = new Dictionary<short, bool>(output.Partitions),
                Type = output.Type,
                WirelessDevice = output.WirelessDevice.Clone() as Domain.WirelessDevices.WirelessDevice,
                SnapLSections = output.SnapLSections.Select(e => e.Clone() as Domain.Snap.Packets.SectionValue).ToList(),
                IsEmergencyButtonFire = output.IsEmergencyButtonFire,
                IsEmergencyButtonPanic = output.IsEmergencyButtonPanic,
                IsEmergencyButtonHelp = output.IsEmergencyButtonHelp
            };
        }
    }
}
