/*
 * Contract for the operations carried out on a device over a connection. These include reading and
 * writing configuration, firmware update, restoring defaults, event history, and wireless device
 * registration. Smart devices can be read, written, paired or unpaired, removed and refreshed, and
 * raw Snap packets can be sent. Smart home configuration can be written and scenes tested.
 * GetConnectionSteps supplies the step list for a task type, so progress can be shown for the same
 * operations.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain;
using Application.Core.Domain.Device;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Snap;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Models;
using Application.Core.Tcl.Domain.Actions;
using Application.Core.Tcl.Domain.Configuration;

namespace Application.Core.Services
{
    public interface IConnectionService
    {
        /// <summary>
        /// When dateTime is null, no explicit time is supplied.
        /// </summary>
        void WriteConfiguration(WriteMemoryInputModel inputModel, DateTime? dateTime = null);
        IDevice ReadConfiguration(ReadMemoryInputModel inputModel);
        void UpdateFirmware(FirmwareUpdateInputModel inputModel);
        void RestoreDefaults(WriteMemoryInputModel inputModel);
        KeeloqFrameSBase GetWirelessDeviceSerialNumber(ConnectionInputModel inputModel);
        void RegisterWirelessDevice(ConnectionInputModel inputModel, WirelessDeviceBase wirelessDeviceBase);
        void ReadEventsHistory(ReadHistoryInputModel inputModel);
        /// <summary>
        /// The device is optional; null is the default.
        /// </summary>
        ConnectionSteps GetConnectionSteps(ConnectionTaskType configurationType, IDevice device = null);
        ICollection<SectionValue> ReadSmartDeviceData(ReadMemoryInputModel inputModel, UInt32 id, ICollection<Int32> advancedParams);
        void WriteSmartDeviceData(WriteMemoryInputModel inputModel, ICollection<SectionValue> deviceSections);
        /// <summary>
        /// Returns whether the panel mode switch succeeded.
        /// </summary>
        bool WriteSwitchMode(WriteMemoryInputModel inputModel, SnapL_ControlPanelMode newMode, SnapL_DeviceType deviceType);
        SmartDevicesDetectModel WritePairUnpairSmart(WriteMemoryInputModel inputModel, SnapL_ControlPanelMode newMode);
        Object RemoveDevices(WriteMemoryInputModel inputModel, ICollection<Int32> deviceIds, SnapL_DeviceType deviceTypes);
        ICollection<SmartDevice> RefreshSmartDevices(WriteMemoryInputModel inputModel);
        /// <summary>
        /// The default sends a diagnostic mode request when ending the connection.
        /// </summary>
        void EndConnection(Boolean isSetDiagnosticModeRequest = true);
        /// <summary>
        /// Returns the same packet type that was sent, so a caller gets a typed reply.
        /// </summary>
        T SendAnyPacket<T>(ConnectionInputModel inputModel, T packet) where T : SnapPacketBase;

        /// <summary>
        /// Returns a collection of strings from the write.
        /// </summary>
        ICollection<String> WriteSmartHomeConfiguation(SmartHomeConfiguration configuration);
        void TestSmartHomeScene(String sceneName, IEnumerable<Application.Core.Tcl.Domain.Actions.Action> actions);
    }
}
