/*
 * Defines the high-level operations on a connected panel, each driven by an input model. They
 * write, read and restore configuration, update firmware, read a wireless device's serial number
 * and register a wireless device, and read the events history into a HistoryResult.
 */
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.History;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Models;

namespace Application.Core.Services
{
    public interface IDeviceConnectionService
    {
        void WriteConfiguration(WriteMemoryInputModel inputModel);

        /// <summary>
        /// Returns the configuration read from the panel as an ITalrolorDevice.
        /// </summary>
        ITalrolorDevice ReadConfiguration(ReadMemoryInputModel inputModel);

        void FirmwareUpdate(FirmwareUpdateInputModel inputModel);

        /// <summary>
        /// Takes the same WriteMemoryInputModel type as WriteConfiguration.
        /// </summary>
        void RestoreDefaults(WriteMemoryInputModel inputModel);

        uint GetWirelessDeviceSerialNumber(ConnectionInputModel inputModel);

        /// <summary>
        /// Takes the same ConnectionInputModel type as GetWirelessDeviceSerialNumber, plus the
        /// device to register.
        /// </summary>
        void RegisterWirelessDevice(ConnectionInputModel inputModel, WirelessDeviceBase wirelessDeviceBase);

        HistoryResult ReadEventsHistory(ReadHistoryInputModel inputModel);
    }
}
