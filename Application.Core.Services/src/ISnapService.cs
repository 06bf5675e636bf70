/*
 * Defines the Snap protocol session with a control panel over an ISerialPortAdapter.
 * OpenConnection opens the connection and CloseConnection closes it. The remaining calls switch
 * modes, check codes, read device info, configuration and history, send firmware, and manage
 * wireless devices, users, smart tags and sectors. The low-level calls build or parse Snap_L
 * packets and exchange them through SendAndRecievePacket.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.History;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.Snap;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.Tcl.Domain.MultiData;
using Application.Core.Domain.Users;

namespace Application.Core.Services
{
    public interface ISnapService
    {
        /// <summary>
        /// The caller supplies the CancellationToken and a ConnectionFeedbackModel;
        /// closePortBeforeOpen defaults to true.
        /// </summary>
        void OpenConnection(ISerialPortAdapter serialPort, CancellationToken token, ConnectionFeedbackModel feedback, bool closePortBeforeOpen = true);

        void CloseConnection();

        void SetDiagnosticModeRequest();

        void SetProgrammingModeRequest();

        /// <summary>
        /// Returns the AuthorizationType that the device reports for the given code.
        /// </summary>
        AuthorizationType CheckCode(string code);

        DeviceBasicInfo GetDeviceBasicInfo();

        DeviceType GetDeviceType();

        IDevice GetDevice();

        string GetDeviceInfo(DeviceInfo deviceInfo);

        DeviceModules GetDeviceModules();

        /// <summary>
        /// Reads the configuration using an access code and the expected device type.
        /// </summary>
        Domain.MemoryMap.Config GetConfig(string code, DeviceType deviceType);

        /// <summary>
        /// isDefaultsRestoral defaults to false and marks a send that restores defaults.
        /// </summary>
        void SendConfig(Domain.MemoryMap.Config deviceConfig, DeviceProperties deviceProperties, bool isDefaultsRestoral = false);

        /// <summary>
        /// Changes config for the given ParamGroup part, using updateWith as the source of new
        /// values.
        /// </summary>
        void UpdateConfigPart(Domain.MemoryMap.Config config, ParamGroup groupPart, Domain.MemoryMap.Config updateWith);

        /// <summary>
        /// Returns void, so any result must reach the caller through historyInputModel or other
        /// state.
        /// </summary>
        void ReadHistoryPages(string code, DeviceType device, ReadHistoryInputModel historyInputModel);

        void ResetDevice();

        /// <summary>
        /// The firmware steps CheckFirmwareCode, SendFirmware, SwapFirmware and
        /// CheckFirmwareWasAccepted each report success as a bool.
        /// </summary>
        bool CheckFirmwareCode(string code);

        bool SendFirmware(byte[] firmwareData);

        bool SwapFirmware();

        bool CheckFirmwareWasAccepted();

        bool StartListening();

        bool StopListening();

        /// <summary>
        /// Returns one received KeeloqFrameSBase frame.
        /// </summary>
        KeeloqFrameSBase ListenWirelessDevice();

        /// <summary>
        /// RemoveRemoteDevice takes a byte id, while GetRemoteDeviceIds and GetRemoteDevice use
        /// int, so ids must be cast to a byte when removing.
        /// </summary>
        bool RemoveRemoteDevice(byte id);

        bool RemoveAllRemoteDevices();

        ICollection<int> GetRemoteDeviceIds();

        bool AddRemoteDevice(WirelessDeviceBase wirelessDeviceBase);

        WirelessDeviceBase GetRemoteDevice(int id);

        /// <summary>
        /// Marked obsolete in favour of the per-id GetRemoteDevice.
        /// </summary>
        [Obsolete("Należy użyć GetRemoteDevice")]
        ICollection<WirelessDeviceBase> GetAllRemoteDevices();

        /// <summary>
        /// RemoveDetector takes a byte id, while GetDetectorIds and GetDetector use uint.
        /// </summary>
        void RemoveDetector(byte id);

        void RemoveAllDetectors();

        ICollection<uint> GetDetectorIds();

        void AddDetector(WirelessDeviceBase wirelessDeviceBase);

        WirelessDeviceBase GetDetector(uint id);

        [Obsolete("Należy użyć GetWirelessDevice")]
        ICollection<WirelessDeviceBase> GetAllWirelessDevices();

        /// <summary>
        /// Most user calls take the access code; AddUsers and GetUsersData instead move users as
        /// raw bytes.
        /// </summary>
        void RemoveAllUsers(string code);
        void RemoveUser(string code, byte userNumber);
        void AddUser(string code, User user);
        void AddUsers(byte[] userData);
        ICollection<byte> GetUsersData();
        ICollection<IUser> GetUsersNewCommands(string code);
        ICollection<byte> GetUserIds();
        User GetUser(string code, byte id);

        /// <summary>
        /// RemoveSiren takes a byte id, while GetSirenIds and GetSiren use int.
        /// </summary>
        void RemoveSiren(byte id);

        void RemoveAllSirens();

        ICollection<int> GetSirenIds();

        void AddSiren(WirelessDeviceBase wirelessDeviceBase);

        WirelessDeviceBase GetSiren(int id);
        
        /// <summary>
        /// RemoveSmartTag takes a byte id, while GetSmartTagIds and GetSmartTag use uint.
        /// </summary>
        void RemoveSmartTag(byte id);

        void RemoveAllSmartTags();

        ICollection<uint> GetSmartTagIds();

        void AddSmartTag(WirelessDeviceBase wirelessDeviceBase);

        WirelessDeviceBase GetSmartTag(uint id);

        void SetTime(DateTime dateTime);

        /// <summary>
        /// Lists the ids of one SnapL_DeviceType; packetCommunicator is a caller-supplied function
        /// that turns each request packet into its reply.
        /// </summary>
        ICollection<uint> GetDevicesIds(SnapL_DeviceType type, Func<SnapPacket_LL, SnapPacket_LL> packetCommunicator);

        /// <summary>
        /// Returns the device's sections and puts its serial in the out parameter; mode is optional
        /// and null when omitted.
        /// </summary>
        ICollection<SectionValue> GetDeviceData(uint id, out uint serial, int? mode = null);

        /// <summary>
        /// valuesIds picks which advanced values to read for the device at id.
        /// </summary>
        ICollection<SectionValue> GetDeviceSmartAdvancedData(uint id, ICollection<int> valuesIds, out uint serial);

        void RemoveDevices(SnapL_DeviceType group);

        /// <summary>
        /// Each GetWritePacketFor method returns a SnapPacket_LW for one kind of device at the
        /// given id, which is the packet type WriteDeviceSnapL accepts.
        /// </summary>
        SnapPacket_LW GetWritePacketForWirelessInput(IWirelessInput device, int id);

        SnapPacket_LW GetWritePacketForWirelessOutput(ITalrolorWirelessOutput device, int id);

        SnapPacket_LW GetWritePacketForSmartTag(ISmartTag device, int id);
        SnapPacket_LW GetWritePacketForRemoteController(IRemoteController device, int id);

        SnapPacket_LW GetWritePacketForSmartDevice(ICollection<SectionValue> deviceSections);

        void SwitchMode(SnapL_ControlPanelMode mode, SnapL_DeviceType deviceType);

        /// <summary>
        /// Parses an LR or LC read packet into sections and puts the serial in the out parameter.
        /// </summary>
        ICollection<SectionValue> GetSectionsFromReadPacket(SnapPacket_LR packet, uint id, out uint serial);
        ICollection<SectionValue> GetSectionsFromReadPacketC(SnapPacket_LC packet, uint id, out uint serial);

        /// <summary>
        /// Builds an LW packet from sections, the reverse of the read-packet parsers.
        /// </summary>
        SnapPacket_LW GetWritePacketFromSections(ICollection<SectionValue> sections, int id);
        /// <summary>
        /// The overloads differ only in whether they report errorsCaught and accept an explicit
        /// read timeout.
        /// </summary>
        T SendAndRecievePacket<T>(T packet) where T : SnapPacketBase;
        T SendAndRecievePacket<T>(T packet, out int errorsCaught) where T : SnapPacketBase;
        T SendAndRecievePacket<T>(T packet, TimeSpan readTimeout, out int errorsCaught) where T : SnapPacketBase;

        /// <summary>
        /// Sends and handles Snap_L messages from device.
        /// Needs fast device response.
        /// Needs fast SerialPort transfer.
        /// </summary>
        /// <param name="writePacket"></param>
        void WriteDeviceSnapL(SnapPacket_LW writePacket);

        /// <summary>
        /// Returns nothing; it checks the result carried by a Snap_L reply packet.
        /// </summary>
        void CheckSnapLPacketResult(SnapPacket_L packet);

        /// <summary>
        /// Returns the Lr reply for the smart device at id.
        /// </summary>
        SnapPacket_Lr DetectSmartDevice(int id);

        /// <summary>
        /// Creates new cancellation token source and retrives the token for a new operation.
        /// Required to be called first before any multi-packet send operation,
        /// repeated calls are redundant.
        /// </summary>
        void ResetCancellationToken();

        /// <summary>
        /// Sector calls address a sector by its byte index and report success as a bool; ReadSector
        /// returns the raw bytes instead.
        /// </summary>
        bool WriteSector(byte index, byte[] data);

        byte[] ReadSector(byte index);

        bool ClearSector(byte index);

        bool ClearAllSectors();

        /// <summary>
        /// Runs a scene by name and reports success.
        /// </summary>
        bool RunScene(string sceneName);

        /// <summary>
        /// Only failure bits are implemented.
        /// </summary>
        /// <returns></returns>
        MultiDataInfo GetSectorsInfo();
    }
}
