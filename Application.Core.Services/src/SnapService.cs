using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.History;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Snap;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Exceptions;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.Services.SnapPacketMediator;
using Application.Core.Tcl.Domain.MultiData;
using Application.Core.Utils;
using NLog;

namespace Application.Core.Services
{
    /// <summary>
    /// Packet-level SNAP session with a panel. Every operation is built from the packets in
    /// Domain.Snap.Packets and exchanged through the SnapPacketMediator, which frames them with the
    /// CRC-8 of the CRC service. Memory is read and written in chunks that fit both the panel's
    /// SNAP data size (C id ScmdIdSnapMaxDataSize) and its map block size (C id ScmdIdMapBlockSize).
    /// </summary>
    public class SnapService : ISnapService
    {
        /// <summary>
        /// Used when the panel reports no map block size: one B buffer, whose offset is a byte.
        /// </summary>
        private const int DefaultMapBlockSize = 256;
        /// <summary>
        /// Largest data field of one SNAP frame (last entry of the mediator's size table).
        /// </summary>
        private const int DefaultSnapMaxDataSize = 256;
        /// <summary>
        /// A configuration larger than this is taken as junk, as on the OSM path.
        /// </summary>
        private const uint MaxConfigSize = 1048576;
        private const int MaxReceiveErrors = 3;
        /// <summary>
        /// First word of a written history page (HistoryLogicalSector keeps its own copy private).
        /// </summary>
        private const uint PageMark = 0xAA5555AA;

        private readonly ICrcService _crcService;
        private readonly IDeviceService _deviceService;
        private readonly IMemoryMapService _memoryMapService;
        private readonly ISnapPacketMediator _mediator;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private IDevice _device;
        private int? _snapMaxDataSize;
        private int? _mapBlockSize;

        public SnapService(ICrcService crcService, IDeviceService deviceService, IMemoryMapService memoryMapService)
        {
            _crcService = crcService;
            _deviceService = deviceService;
            _memoryMapService = memoryMapService;
            _mediator = new SnapPacketMediator.SnapPacketMediator();
        }

        #region Connection

        public void OpenConnection(ISerialPortAdapter serialPort, CancellationToken token, ConnectionFeedbackModel feedback, bool closePortBeforeOpen = true)
        {
            // The device and its sizes are learned again on every connection.
            _device = null;
            _snapMaxDataSize = null;
            _mapBlockSize = null;
            _mediator.OpenConnection(serialPort, token, feedback, _crcService.GetCrc8, closePortBeforeOpen);
        }

        public void CloseConnection()
        {
            _mediator.CloseConnection();
        }

        /// <summary>
        /// A frame with no data addressed to the MiniProg (SnapPacket_Data is the only packet that
        /// goes to address 4); the adapter takes it as the end of the programming session.
        /// </summary>
        public void SetDiagnosticModeRequest()
        {
            _mediator.SendPacket(new SnapPacket_Data { Data = new byte[0] }, false);
        }

        /// <summary>
        /// Asks the panel for its firmware version with the programming variant of C, whose reply
        /// is taken whatever its header or CRC: the line may still be switching when it arrives.
        /// </summary>
        public void SetProgrammingModeRequest()
        {
            SendAndRecievePacket(new SnapPacket_C_Programming { DeviceInfo = DeviceInfo.FirmwareVersion });
            _mediator.FlushInput(TimeSpan.FromMilliseconds(100));
        }

        public void ResetCancellationToken()
        {
            _mediator.ResetCancellationToken();
        }

        #endregion

        #region Packets

        public T SendAndRecievePacket<T>(T packet) where T : SnapPacketBase
        {
            return SendAndRecievePacket(packet, out _);
        }

        public T SendAndRecievePacket<T>(T packet, out int errorsCaught) where T : SnapPacketBase
        {
            return SendAndRecievePacket(packet, SnapPacketMediator.SnapPacketMediator.TimeoutReadingSpan, out errorsCaught);
        }

        /// <summary>
        /// Sends the request and reads its reply, typed like the request. A reply that fails the
        /// header, CRC or name checks, or that answers another request, is counted and the request
        /// is sent again, up to MaxReceiveErrors times. Timeouts and cancellation are not retried.
        /// </summary>
        public T SendAndRecievePacket<T>(T packet, TimeSpan readTimeout, out int errorsCaught) where T : SnapPacketBase
        {
            errorsCaught = 0;
            while (true)
            {
                try
                {
                    _mediator.SendPacket(packet);
                    var reply = _mediator.ReceivePacket<T>(readTimeout, DateTime.Now);
                    if (!reply.MatchesSentPacket(packet))
                    {
                        throw new SnapException("Reply to packet " + packet.Name + " does not match the request");
                    }

                    return reply;
                }
                catch (Exception ex) when (!(ex is OperationCanceledException) && !(ex is TimeoutException) && !(ex is SerialPortException))
                {
                    errorsCaught++;
                    _logger.Warn($"Packet {packet.Name} error {errorsCaught}: {ex.Message}");
                    if (errorsCaught >= MaxReceiveErrors)
                    {
                        throw;
                    }

                    _mediator.FlushInput(TimeSpan.FromMilliseconds(100));
                }
            }
        }

        private T SendAndRecieveDeletePacket<T>(T packet) where T : SnapPacketBase
        {
            return SendAndRecievePacket(packet, SnapPacketMediator.SnapPacketMediator.TimeoutReadingDeleteSpan, out _);
        }

        private T SendAndRecieveWritePacket<T>(T packet) where T : SnapPacketBase
        {
            return SendAndRecievePacket(packet, SnapPacketMediator.SnapPacketMediator.TimeoutWritingSpan, out _);
        }

        #endregion

        #region Device

        public AuthorizationType CheckCode(string code)
        {
            var reply = SendAndRecievePacket(new SnapPacket_P { Code = code ?? string.Empty });
            return reply.AuthorizationType;
        }

        /// <summary>
        /// Returns the eight characters of the value as sent by the panel (hex digits for numbers).
        /// </summary>
        public string GetDeviceInfo(DeviceInfo deviceInfo)
        {
            var reply = SendAndRecievePacket(new SnapPacket_C { DeviceInfo = deviceInfo });
            if (reply.DeviceInfo != deviceInfo)
            {
                throw new SnapException($"Device info {reply.DeviceInfo} received for {deviceInfo}");
            }

            return reply.Code.TrimEnd('\0');
        }

        /// <summary>
        /// Identifies the panel from product id, product version, soft modules and flash size, the
        /// same four words the monitor's Desc frame carries. Unsupported models are returned too,
        /// so the caller can tell "not supported" from "no answer". Kept for the connection.
        /// </summary>
        public IDevice GetDevice()
        {
            if (_device == null)
            {
                string prodId = GetDeviceInfo(DeviceInfo.ScmdIdProdId);
                string prodVer = GetDeviceInfo(DeviceInfo.ScmdIdProdVer);
                string softModules = GetDeviceInfo(DeviceInfo.ScmdIdSnapSoftModules);
                string flash = GetDeviceInfo(DeviceInfo.ScmdIdFlashSize);
                _device = _deviceService.GetDeviceUsingBasicInfo(prodId, prodVer, softModules, flash, true);
            }

            return _device;
        }

        public DeviceType GetDeviceType()
        {
            var device = GetDevice();
            return device?.Type ?? DeviceType.None;
        }

        public DeviceBasicInfo GetDeviceBasicInfo()
        {
            return new DeviceBasicInfo
            {
                SerialNumber = GetDeviceInfo(DeviceInfo.ScmdIdSerial),
                HardwareVersion = GetDeviceInfo(DeviceInfo.ScmdIdBoardVer),
                FirmwareVersion = GetDeviceInfo(DeviceInfo.FirmwareVersion),
                Type = GetDeviceType(),
                FifoVersion = (int)GetDeviceInfo(DeviceInfo.ScmdIdEfifoVersion).HexToUInt()
            };
        }

        public DeviceModules GetDeviceModules()
        {
            var reply = SendAndRecievePacket(new SnapPacket_N());
            return reply.ActiveModules;
        }

        public void SetTime(DateTime dateTime)
        {
            SendAndRecievePacket(new SnapPacket_d(dateTime));
        }

        public void ResetDevice()
        {
            // Z has no reply: the panel restarts.
            _mediator.SendPacket(new SnapPacket_Z(), false);
        }

        private int SnapMaxDataSize
        {
            get
            {
                if (_snapMaxDataSize == null)
                {
                    int size = (int)GetDeviceInfo(DeviceInfo.ScmdIdSnapMaxDataSize).HexToUInt();
                    _snapMaxDataSize = size > 0 ? Math.Min(size, DefaultSnapMaxDataSize) : DefaultSnapMaxDataSize;
                }

                return _snapMaxDataSize.Value;
            }
        }

        private int MapBlockSize
        {
            get
            {
                if (_mapBlockSize == null)
                {
                    int size = (int)GetDeviceInfo(DeviceInfo.ScmdIdMapBlockSize).HexToUInt();
                    _mapBlockSize = size > 0 ? size : DefaultMapBlockSize;
                }

                return _mapBlockSize.Value;
            }
        }

        #endregion

        #region Memory map

        /// <summary>
        /// Reads the 128-byte header from address 0 to learn the map length (PoolAddressEnd), then
        /// the rest of the map, and decodes it with the memory map service.
        /// </summary>
        public Config GetConfig(string code, DeviceType deviceType)
        {
            byte[] headerBytes = ReadMemory(0, (uint)ConfigHeader.ConstLength, code);
            var header = new ConfigHeader();
            header.Deserialize(headerBytes);

            uint length = header.PoolAddressEnd;
            if (length < ConfigHeader.ConstLength || length >= MaxConfigSize)
            {
                throw new DeviceMemoryException($"Configuration length {length} read from the device is not valid");
            }

            byte[] rest = ReadMemory((uint)ConfigHeader.ConstLength, length - (uint)ConfigHeader.ConstLength, code);
            byte[] configBytes = headerBytes.Concat(rest).ToArray();

            return _memoryMapService.Deserialize(configBytes, true, deviceType);
        }

        /// <summary>
        /// Writes the serialized map block by block: B packets fill the panel's block buffer, W
        /// stores the buffer at the block address, and c closes the write over the whole map so
        /// the panel checks and takes the new configuration. A refusal for authorization is a
        /// locked defaults restoral when isDefaultsRestoral is set, else a wrong code.
        /// </summary>
        public void SendConfig(Config deviceConfig, DeviceProperties deviceProperties, bool isDefaultsRestoral = false)
        {
            int memorySize = (int)(deviceProperties?.Hardware?.MemorySize ?? 0);
            byte[] data = _memoryMapService.Serialize(deviceConfig, memorySize);
            if (memorySize > 0 && data.Length > memorySize)
            {
                throw new DeviceMemoryException();
            }

            int blockSize = Math.Min(MapBlockSize, DefaultMapBlockSize);
            // "B" + offset + length precede the data.
            int chunkSize = Math.Min(SnapMaxDataSize - 3, SnapPacket_b.MaxDataSize);

            for (int blockStart = 0; blockStart < data.Length; blockStart += blockSize)
            {
                int blockLength = Math.Min(blockSize, data.Length - blockStart);
                for (int offset = 0; offset < blockLength; offset += chunkSize)
                {
                    int length = Math.Min(chunkSize, blockLength - offset);
                    var fill = new SnapPacket_B
                    {
                        Offset = (byte)offset,
                        Length = (byte)length,
                        Data = data.Skip(blockStart + offset).Take(length).ToArray()
                    };
                    var fillReply = SendAndRecieveWritePacket(fill);
                    if (fillReply.Offset != fill.Offset || fillReply.Length != fill.Length)
                    {
                        throw new SnapException($"Buffer fill at {offset} confirmed as {fillReply.Offset}/{fillReply.Length}");
                    }
                }

                var write = SendAndRecieveWritePacket(new SnapPacket_W
                {
                    Address = (uint)blockStart,
                    Offset = 0,
                    Length = (short)blockLength
                });
                CheckWriteResult(write.Result, isDefaultsRestoral);
            }

            var commit = SendAndRecieveWritePacket(new SnapPacket_c
            {
                Address = 0,
                Offset = 0,
                Length = (short)data.Length
            });
            CheckWriteResult(commit.Result, isDefaultsRestoral);
        }

        private void CheckWriteResult(ChangeMemoryMapResult result, bool isDefaultsRestoral)
        {
            switch (result)
            {
                case ChangeMemoryMapResult.Correct:
                    return;
                case ChangeMemoryMapResult.AuthorizationError:
                    if (isDefaultsRestoral)
                    {
                        throw new DefaultsRestoralLockException(result.ToString());
                    }
                    throw new WrongCodeException();
                default:
                    throw new DeviceMemoryException($"Memory write failed: {result}");
            }
        }

        public void UpdateConfigPart(Config config, ParamGroup groupPart, Config updateWith)
        {
            foreach (var param in updateWith.GetParams(groupPart))
            {
                config.SetParam(param);
            }
        }

        /// <summary>
        /// Reads memory with G packets that fit the SNAP data size and do not cross a map block.
        /// </summary>
        private byte[] ReadMemory(uint address, uint length, string code)
        {
            // "G" + address + length precede the data in the reply.
            int chunkSize = Math.Min(SnapMaxDataSize - 6, SnapPacket_G.MaxLength);
            int blockSize = MapBlockSize;
            var result = new byte[length];
            uint done = 0;
            while (done < length)
            {
                uint current = address + done;
                int toBlockEnd = blockSize - (int)(current % (uint)blockSize);
                int size = (int)Math.Min((uint)Math.Min(chunkSize, toBlockEnd), length - done);
                var reply = SendAndRecievePacket(new SnapPacket_G
                {
                    Address = current,
                    Length = (byte)size,
                    Code = code ?? string.Empty
                });
                if (reply.ReceivedData == null || reply.ReceivedData.Length == 0)
                {
                    // The panel answers a read it does not allow with no data.
                    throw new WrongCodeException();
                }
                if (reply.ReceivedData.Length != size)
                {
                    throw new DeviceMemoryException($"Read of {size} bytes at 0x{current:X} returned {reply.ReceivedData.Length}");
                }

                Array.Copy(reply.ReceivedData, 0, result, done, size);
                done += (uint)size;
            }

            return result;
        }

        #endregion

        #region History

        /// <summary>
        /// The event fifo lies between C ids ScmdIdEfifoBegin and ScmdIdEfifoEnd, in pages of the
        /// size the fifo version gives. Page headers are read first; written pages are then read
        /// whole and handed over newest first, since the receiver accepts them only in descending
        /// sequence. Reading stops when the receiver refuses a page.
        /// </summary>
        public void ReadHistoryPages(string code, DeviceType device, ReadHistoryInputModel historyInputModel)
        {
            uint begin = GetDeviceInfo(DeviceInfo.ScmdIdEfifoBegin).HexToUInt();
            uint end = GetDeviceInfo(DeviceInfo.ScmdIdEfifoEnd).HexToUInt();
            int version = (int)GetDeviceInfo(DeviceInfo.ScmdIdEfifoVersion).HexToUInt();
            uint pageSize = _deviceService.GetEfifoSyslogPageSize(version);
            if (pageSize == 0 || end <= begin)
            {
                throw new DeviceMemoryException($"Event history range 0x{begin:X}-0x{end:X}, version {version} not supported");
            }

            int pagesCount = (int)((end - begin) / pageSize);
            historyInputModel.OnHistoryInfoReceived?.Invoke(new HistoryInfo(begin, end, 0, 0, pagesCount));

            var pages = new List<KeyValuePair<int, uint>>();
            for (int i = 0; i < pagesCount; i++)
            {
                WaitWhilePaused(historyInputModel);
                uint pageAddress = begin + (uint)i * pageSize;
                byte[] header = ReadMemory(pageAddress, HistoryLogicalSector.HeaderSize, code);
                var pageData = ReadPageHeader(header);
                if (pageData != null)
                {
                    pages.Add(new KeyValuePair<int, uint>(pageData.SequentialNumber, pageAddress));
                }
            }

            foreach (var page in pages.OrderByDescending(p => p.Key))
            {
                WaitWhilePaused(historyInputModel);
                byte[] data = ReadMemory(page.Value, pageSize, code);
                var sector = ToSector(data, device);
                if (historyInputModel.OnHistorySectorReceived != null && !historyInputModel.OnHistorySectorReceived(sector))
                {
                    break;
                }
            }
        }

        private static HistoryLogicalSector ToSector(byte[] data, DeviceType device)
        {
            var sector = new HistoryLogicalSector
            {
                Device = device,
                RawData = data
            };
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                try
                {
                    sector.Deserialize(reader);
                }
                catch (Exception ex)
                {
                    // A page whose header does not check out is handed over without data.
                    sector.PageData = null;
                    LogManager.GetCurrentClassLogger().Warn($"History page not readable: {ex.Message}");
                }
            }

            return sector;
        }

        /// <summary>
        /// A written page starts with the page mark and two sequence numbers that complement each
        /// other; null for any other page.
        /// </summary>
        private static HistoryPageData ReadPageHeader(byte[] data)
        {
            if (BitConverter.ToUInt32(data, 0) != PageMark)
            {
                return null;
            }

            var pageData = new HistoryPageData
            {
                SequentialNumber = BitConverter.ToInt32(data, 4),
                SequentialNumberNegated = BitConverter.ToInt32(data, 8)
            };
            return pageData.SequentialNumber == ~pageData.SequentialNumberNegated ? pageData : null;
        }

        private static void WaitWhilePaused(ReadHistoryInputModel model)
        {
            while (model.IsPaused)
            {
                model.Token.ThrowIfCancellationRequested();
                Thread.Sleep(100);
            }
            model.Token.ThrowIfCancellationRequested();
        }

        #endregion

        #region Firmware

        /// <summary>
        /// The firmware code is checked like a panel code and must grant the firmware update
        /// level; u then unlocks the update and fails with 'a' when the panel refuses.
        /// </summary>
        public bool CheckFirmwareCode(string code)
        {
            if (CheckCode(code) != AuthorizationType.FirmwareUpdate)
            {
                return false;
            }

            return SendAndRecievePacket(new SnapPacket_u1()).Result;
        }

        /// <summary>
        /// Sends the image with b packets at consecutive addresses.
        /// </summary>
        public bool SendFirmware(byte[] firmwareData)
        {
            // "b" + address + length precede the data.
            int chunkSize = Math.Min(SnapMaxDataSize - 7, SnapPacket_b.MaxDataSize);
            for (int offset = 0; offset < firmwareData.Length; offset += chunkSize)
            {
                int length = Math.Min(chunkSize, firmwareData.Length - offset);
                var reply = SendAndRecieveWritePacket(new SnapPacket_b
                {
                    Address = offset,
                    Length = (short)length,
                    Data = firmwareData.Skip(offset).Take(length).ToArray()
                });
                if (!reply.Result)
                {
                    return false;
                }
            }

            return true;
        }

        public bool SwapFirmware()
        {
            return SendAndRecieveWritePacket(new SnapPacket_s()).Result;
        }

        public bool CheckFirmwareWasAccepted()
        {
            return SendAndRecievePacket(new SnapPacket_y()).Result;
        }

        #endregion

        #region Wireless detection

        public bool StartListening()
        {
            return SendAndRecievePacket(new SnapPacket_Kp()).Result;
        }

        public bool StopListening()
        {
            return SendAndRecievePacket(new SnapPacket_Ks()).Result;
        }

        /// <summary>
        /// Panels with the 868 MHz radio are polled with KG, the others with Kg. Null while
        /// nothing was heard.
        /// </summary>
        public KeeloqFrameSBase ListenWirelessDevice()
        {
            var device = GetDevice();
            bool radio868 = device?.Properties?.Hardware?.BuiltInModules?.Contains(DeviceModule.RADIO_868) ?? false;
            if (radio868)
            {
                var reply = SendAndRecievePacket(new SnapPacket_KG());
                return reply.Result ? reply.KeeloqFrameS868 : null;
            }

            var reply433 = SendAndRecievePacket(new SnapPacket_Kg());
            return reply433.Result ? reply433.KeeloqFrameS433 : null;
        }

        #endregion

        #region Wireless devices (SnapK)

        public bool RemoveRemoteDevice(byte id)
        {
            return SendAndRecieveDeletePacket(new SnapPacket_Kdk { Id = id }).Result;
        }

        public bool RemoveAllRemoteDevices()
        {
            return SendAndRecieveDeletePacket(new SnapPacket_Kek()).Result;
        }

        public ICollection<int> GetRemoteDeviceIds()
        {
            return SendAndRecievePacket(new SnapPacket_Kvk()).RemoteDeviceIds;
        }

        public bool AddRemoteDevice(WirelessDeviceBase wirelessDeviceBase)
        {
            return SendAndRecieveWritePacket(new SnapPacket_Kak { WirelessDevice = wirelessDeviceBase }).Result;
        }

        public WirelessDeviceBase GetRemoteDevice(int id)
        {
            var reply = SendAndRecievePacket(new SnapPacket_Kik { Id = id });
            CheckWirelessResult(reply.ResultCode == '1', reply.ResultCode, "Kik", id);
            return reply.WirelessDevice;
        }

        [Obsolete("Należy użyć GetRemoteDevice")]
        public ICollection<WirelessDeviceBase> GetAllRemoteDevices()
        {
            return SendAndRecievePacket(new SnapPacket_Klk()).WirelessDevices;
        }

        public void RemoveDetector(byte id)
        {
            var reply = SendAndRecieveDeletePacket(new SnapPacket_Kdd { Id = id });
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Kdd", id);
        }

        public void RemoveAllDetectors()
        {
            var reply = SendAndRecieveDeletePacket(new SnapPacket_Ked());
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Ked", null);
        }

        public ICollection<uint> GetDetectorIds()
        {
            return SendAndRecievePacket(new SnapPacket_Kvd()).WirelessDeviceIds;
        }

        public void AddDetector(WirelessDeviceBase wirelessDeviceBase)
        {
            var reply = SendAndRecieveWritePacket(new SnapPacket_Kad { WirelessDevice = wirelessDeviceBase });
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Kad", wirelessDeviceBase.Number);
        }

        public WirelessDeviceBase GetDetector(uint id)
        {
            var reply = SendAndRecievePacket(new SnapPacket_Kid { Id = id });
            CheckWirelessResult(reply.ResultCode == '1', reply.ResultCode, "Kid", id);
            return reply.WirelessDevice;
        }

        [Obsolete("Należy użyć GetWirelessDevice")]
        public ICollection<WirelessDeviceBase> GetAllWirelessDevices()
        {
            return SendAndRecievePacket(new SnapPacket_Kld()).WirelessDevices;
        }

        public void RemoveSiren(byte id)
        {
            var reply = SendAndRecieveDeletePacket(new SnapPacket_Kds { Id = id });
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Kds", id);
        }

        public void RemoveAllSirens()
        {
            var reply = SendAndRecieveDeletePacket(new SnapPacket_Kes());
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Kes", null);
        }

        public ICollection<int> GetSirenIds()
        {
            return SendAndRecievePacket(new SnapPacket_Kvs()).WirelessDeviceIds;
        }

        public void AddSiren(WirelessDeviceBase wirelessDeviceBase)
        {
            var reply = SendAndRecieveWritePacket(new SnapPacket_Kas { WirelessDevice = wirelessDeviceBase });
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Kas", wirelessDeviceBase.Number);
        }

        public WirelessDeviceBase GetSiren(int id)
        {
            var reply = SendAndRecievePacket(new SnapPacket_Kis { Id = id });
            CheckWirelessResult(reply.ResultCode == '1', reply.ResultCode, "Kis", id);
            return reply.WirelessDevice;
        }

        public void RemoveSmartTag(byte id)
        {
            var reply = SendAndRecieveDeletePacket(new SnapPacket_Kdt { Id = id });
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Kdt", id);
        }

        public void RemoveAllSmartTags()
        {
            var reply = SendAndRecieveDeletePacket(new SnapPacket_Ket());
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Ket", null);
        }

        public ICollection<uint> GetSmartTagIds()
        {
            return SendAndRecievePacket(new SnapPacket_Kvt()).WirelessDeviceIds;
        }

        public void AddSmartTag(WirelessDeviceBase wirelessDeviceBase)
        {
            var reply = SendAndRecieveWritePacket(new SnapPacket_Kat { WirelessDevice = wirelessDeviceBase });
            CheckWirelessResult(reply.Result, reply.ErrorCode, "Kat", wirelessDeviceBase.Number);
        }

        public WirelessDeviceBase GetSmartTag(uint id)
        {
            var reply = SendAndRecievePacket(new SnapPacket_Kit { Id = id });
            CheckWirelessResult(reply.ResultCode == '1', reply.ResultCode, "Kit", id);
            return reply.WirelessDevice;
        }

        private static void CheckWirelessResult(bool result, char errorCode, string packetName, object id)
        {
            if (!result)
            {
                throw new WirelessDeviceException($"{packetName} {id} failed ({errorCode})");
            }
        }

        #endregion

        #region Users

        public void RemoveAllUsers(string code)
        {
            foreach (var id in GetUserIds())
            {
                RemoveUser(code, id);
            }
        }

        public void RemoveUser(string code, byte userNumber)
        {
            var reply = SendAndRecieveDeletePacket(new SnapPacket_jd { Code = code, UserNumber = userNumber });
            CheckUserResult(reply.Result, reply.ErrorCode, "jd", userNumber);
        }

        public void AddUser(string code, User user)
        {
            var reply = SendAndRecieveWritePacket(new SnapPacket_js { Code = code, User = user });
            CheckUserResult(reply.Result, reply.ErrorCode, "js", user.Id);
        }

        /// <summary>
        /// Old panels take the whole users block at once.
        /// </summary>
        public void AddUsers(byte[] userData)
        {
            SendAndRecieveWritePacket(new SnapPacket_jw { Data = userData });
        }

        public ICollection<byte> GetUsersData()
        {
            return SendAndRecievePacket(new SnapPacket_jr()).Data;
        }

        public ICollection<IUser> GetUsersNewCommands(string code)
        {
            var result = new List<IUser>();
            foreach (var id in GetUserIds())
            {
                result.Add(GetUser(code, id));
            }

            return result;
        }

        public ICollection<byte> GetUserIds()
        {
            return SendAndRecievePacket(new SnapPacket_jv()).UserIds;
        }

        public User GetUser(string code, byte id)
        {
            var reply = SendAndRecievePacket(new SnapPacket_jg { Code = code, Id = id });
            CheckUserResult(reply.User != null, reply.ErrorCode, "jg", id);
            return reply.User;
        }

        /// <summary>
        /// 'a' is the panel's authorization error, as in the memory write replies.
        /// </summary>
        private static void CheckUserResult(bool result, char errorCode, string packetName, int id)
        {
            if (result)
            {
                return;
            }

            if (errorCode == 'a')
            {
                throw new WrongCodeException();
            }

            throw new UserException($"{packetName} {id} failed ({errorCode})");
        }

        #endregion

        #region SnapL

        /// <summary>
        /// Pages through LL: each request asks for ids from SendingDeviceId on, and the next one
        /// starts after the last id returned, until a reply brings no ids.
        /// </summary>
        public ICollection<uint> GetDevicesIds(SnapL_DeviceType type, Func<SnapPacket_LL, SnapPacket_LL> packetCommunicator)
        {
            var result = new List<uint>();
            uint from = 0;
            while (true)
            {
                var reply = packetCommunicator(new SnapPacket_LL { DeviceType = type, SendingDeviceId = from });
                CheckSnapLPacketResult(reply);
                var ids = (reply.DevicesIds ?? new uint[0]).Where(id => id >= from && !result.Contains(id)).ToList();
                if (ids.Count == 0)
                {
                    break;
                }

                result.AddRange(ids);
                from = ids.Max() + 1;
            }

            return result;
        }

        public ICollection<SectionValue> GetDeviceData(uint id, out uint serial, int? mode = null)
        {
            var reply = SendAndRecievePacket(new SnapPacket_LR { DevicesToReadIds = new[] { id }, Mode = mode });
            CheckSnapLPacketResult(reply);
            return GetSectionsFromReadPacket(reply, id, out serial);
        }

        /// <summary>
        /// The advanced parameters are asked for with LC, one "c" section per parameter id.
        /// </summary>
        public ICollection<SectionValue> GetDeviceSmartAdvancedData(uint id, ICollection<int> valuesIds, out uint serial)
        {
            var request = new SnapPacket_LC(string.Join(":", valuesIds.Select(v => "c" + v)))
            {
                SendingId = (int)id
            };
            var reply = SendAndRecievePacket(request);
            CheckSnapLPacketResult(reply);
            return GetSectionsFromReadPacketC(reply, id, out serial);
        }

        public void RemoveDevices(SnapL_DeviceType group)
        {
            var ids = GetDevicesIds(group, SendAndRecievePacket<SnapPacket_LL>);
            if (ids.Count == 0)
            {
                return;
            }

            var reply = SendAndRecieveDeletePacket(new SnapPacket_LD { DevicesToRemoveIds = ids.Select(i => (int)i).ToArray() });
            CheckSnapLPacketResult(reply);
        }

        public SnapPacket_LW GetWritePacketForWirelessInput(IWirelessInput device, int id)
        {
            return GetWritePacketFromSections(device.SnapLSections, id);
        }

        public SnapPacket_LW GetWritePacketForWirelessOutput(ITalrolorWirelessOutput device, int id)
        {
            return GetWritePacketFromSections(device.SnapLSections, id);
        }

        public SnapPacket_LW GetWritePacketForSmartTag(ISmartTag device, int id)
        {
            return GetWritePacketFromSections(device.SnapLSections, id);
        }

        public SnapPacket_LW GetWritePacketForRemoteController(IRemoteController device, int id)
        {
            return GetWritePacketFromSections(device.SnapLSections, id);
        }

        /// <summary>
        /// A smart device is written under the number its sections carry.
        /// </summary>
        public SnapPacket_LW GetWritePacketForSmartDevice(ICollection<SectionValue> deviceSections)
        {
            int id = SectionValue.GetValueIfAny(deviceSections, SectionType.Number, 0);
            return GetWritePacketFromSections(deviceSections, id);
        }

        /// <summary>
        /// Sections go as their serialized text joined by ':', after the id: "id:section:section".
        /// </summary>
        public SnapPacket_LW GetWritePacketFromSections(ICollection<SectionValue> sections, int id)
        {
            var texts = (sections ?? new List<SectionValue>())
                .Where(s => s.Type != SectionType.EndOfData)
                .Select(s => s.Serialized)
                .Where(s => !string.IsNullOrEmpty(s));
            return new SnapPacket_LW
            {
                WritingId = id,
                SendingData = string.Join(":", texts)
            };
        }

        /// <summary>
        /// Each panel mode has its own L packet, named by the mode's character (Ln, La, Lp, Lu,
        /// Ld, Lr), carrying the device group.
        /// </summary>
        public void SwitchMode(SnapL_ControlPanelMode mode, SnapL_DeviceType deviceType)
        {
            SnapPacket_L reply;
            switch (mode)
            {
                case SnapL_ControlPanelMode.Normal:
                    reply = SendAndRecievePacket(new SnapPacket_Ln());
                    break;
                case SnapL_ControlPanelMode.PairUnpair:
                    reply = SendAndRecievePacket(new SnapPacket_La { DeviceType = deviceType });
                    break;
                case SnapL_ControlPanelMode.PairSmart:
                    reply = SendAndRecievePacket(new SnapPacket_Lp { DeviceType = deviceType });
                    break;
                case SnapL_ControlPanelMode.UnpairSmart:
                    reply = SendAndRecievePacket(new SnapPacket_Lu { DeviceType = deviceType });
                    break;
                case SnapL_ControlPanelMode.Detect:
                    reply = SendAndRecievePacket(new SnapPacket_Ld { DeviceType = deviceType });
                    break;
                case SnapL_ControlPanelMode.DetectNext:
                    reply = SendAndRecievePacket(new SnapPacket_Lr { DeviceType = deviceType });
                    break;
                default:
                    throw new NotSupportedException(mode.ToString());
            }

            CheckSnapLPacketResult(reply);
        }

        public ICollection<SectionValue> GetSectionsFromReadPacket(SnapPacket_LR packet, uint id, out uint serial)
        {
            return ParseSections(packet.Data, id, out serial);
        }

        public ICollection<SectionValue> GetSectionsFromReadPacketC(SnapPacket_LC packet, uint id, out uint serial)
        {
            return ParseSections(packet.Data, id, out serial);
        }

        /// <summary>
        /// Device text is "id:section:section...", ':' inside a quoted name does not split, and a
        /// NUL ends the text. The id stays joined to the first section, whose parser takes the
        /// leading number; an id of 0 is the end of data. The serial is the SerialNumber section.
        /// </summary>
        private ICollection<SectionValue> ParseSections(string data, uint id, out uint serial)
        {
            serial = 0;
            var result = new List<SectionValue>();
            string text = (data ?? string.Empty).Split('\0')[0];
            var parts = SplitSections(text);
            if (parts.Count == 0)
            {
                return result;
            }

            int first = 0;
            if (parts.Count > 1 && parts[0].Length > 0 && parts[0].All(char.IsDigit))
            {
                parts[1] = parts[0] + ":" + parts[1];
                first = 1;
            }

            for (int i = first; i < parts.Count; i++)
            {
                if (parts[i].Length == 0)
                {
                    continue;
                }

                var section = new SectionValue(parts[i]);
                if (section.Type == SectionType.EndOfData)
                {
                    break;
                }
                result.Add(section);
            }

            if (result.Any(s => s.Type == SectionType.SerialNumber))
            {
                serial = (uint)SectionValue.GetValueOfType<int>(result, SectionType.SerialNumber);
            }

            _logger.Debug($"Device {id}: {string.Join("||", result)}");
            return result;
        }

        private static List<string> SplitSections(string text)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted && c == '\\' && i + 1 < text.Length)
                {
                    current.Append(c).Append(text[++i]);
                    continue;
                }
                if (c == '"')
                {
                    quoted = !quoted;
                }
                if (c == ':' && !quoted)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            if (current.Length > 0)
            {
                parts.Add(current.ToString());
            }

            return parts;
        }

        public void WriteDeviceSnapL(SnapPacket_LW writePacket)
        {
            var reply = SendAndRecieveWritePacket(writePacket);
            CheckSnapLPacketResult(reply);
        }

        public void CheckSnapLPacketResult(SnapPacket_L packet)
        {
            if (!packet.Result)
            {
                throw new SnapException($"Packet {packet.Name} refused ({SnapEnumParser.SnapErrorAsChar(packet.ErrorCode)})");
            }
        }

        public SnapPacket_Lr DetectSmartDevice(int id)
        {
            return SendAndRecievePacket(new SnapPacket_Lr { DeviceId = id });
        }

        #endregion

        #region Smart home sectors

        /// <summary>
        /// Fills the sector buffer with ww packets and saves it with ws.
        /// </summary>
        public bool WriteSector(byte index, byte[] data)
        {
            for (int offset = 0; offset < data.Length; offset += SnapPacket_ww.MaxDataSize)
            {
                int length = Math.Min(SnapPacket_ww.MaxDataSize, data.Length - offset);
                var reply = SendAndRecieveWritePacket(new SnapPacket_ww
                {
                    Index = index,
                    Offset = (ushort)offset,
                    Length = (byte)length,
                    Data = data.Skip(offset).Take(length).ToArray()
                });
                if (!reply.Result)
                {
                    return false;
                }
            }

            return SendAndRecieveWritePacket(new SnapPacket_ws { Index = index }).Result;
        }

        /// <summary>
        /// Reads a whole sector (its size comes from wi) with wr packets; null if the panel
        /// refuses a read.
        /// </summary>
        public byte[] ReadSector(byte index)
        {
            var info = GetSectorsInfo();
            var result = new List<byte>();
            while (result.Count < info.SectorSize)
            {
                int length = Math.Min(SnapPacket_wr.MaxDataSize, info.SectorSize - result.Count);
                var reply = SendAndRecievePacket(new SnapPacket_wr
                {
                    Index = index,
                    Offset = (ushort)result.Count,
                    Length = (byte)length
                });
                if (!((SnapPacket_w)reply).Result || reply.ResultData == null || reply.ResultData.Length == 0)
                {
                    return null;
                }

                result.AddRange(reply.ResultData);
            }

            return result.ToArray();
        }

        public bool ClearSector(byte index)
        {
            return SendAndRecieveDeletePacket(new SnapPacket_wf { Index = index }).Result;
        }

        public bool ClearAllSectors()
        {
            return SendAndRecieveDeletePacket(new SnapPacket_wf { ClearAll = true }).Result;
        }

        public bool RunScene(string sceneName)
        {
            return SendAndRecievePacket(new SnapPacket_wx { SceneName = sceneName }).Result;
        }

        public MultiDataInfo GetSectorsInfo()
        {
            return SendAndRecievePacket(new SnapPacket_wi()).Result;
        }

        #endregion
    }
}
