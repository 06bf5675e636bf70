/*
 * Defines wireless device instances. It creates one from a serial and radio data or parses one
 * from a serial string, converts between WirelessDevice, XML forms and a device-info string, and
 * classifies a device by role. It also gives the first empty output line number and says whether
 * detection works on a connection type.
 */
using System.Collections.Generic;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.WirelessDevices;

namespace Application.Core.Services
{
    public interface IWirelessDeviceService
    {
        /// <summary>
        /// radioId may be null, while attitionalOption must always be passed.
        /// </summary>
        WirelessDevice GetDeviceInstance(uint serialNumber, ushort? radioId, ushort attitionalOption);

        /// <summary>
        /// Parses serialNumberString and returns the device, with the parsed serial and its length
        /// in the out parameters.
        /// </summary>
        WirelessDevice TryGetDevice(string serialNumberString, out uint serial, out int serialLength);

        ICollection<WirelessDevice> ConvertToWirelessDevices(ICollection<XmlWirelessDeviceBase> xmlWirelessDevices);

        ICollection<WirelessDevice> ConvertToWirelessDevices(string remoteDevicesInfo);
        ICollection<XmlWirelessDeviceBase> ConvertToXmlWirelessDevices(ICollection<WirelessDevice> wirelessDevices);

        ushort GetOutputFirstEmptyLineNumber();

        /// <summary>
        /// Each role check takes one device and answers with a bool.
        /// </summary>
        bool IsInput(WirelessDevice wirelessDevice);

        bool IsOutput(WirelessDevice wirelessDevice);

        bool IsKeypad(WirelessDevice wirelessDevice);

        bool IsDetector(WirelessDevice wirelessDevice);
        bool IsDetectorPircam(WirelessDevice wirelessDevice);

        bool IsRemoteController(WirelessDevice wirelessDevice);

        bool IsSmartTag(WirelessDevice wirelessDevice);

        /// <summary>
        /// Decides detection support from the ConnectionType passed in.
        /// </summary>
        bool WirelessDeviceDetectionSupported(ConnectionType connectionType);
    }
}
