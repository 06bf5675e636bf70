/*
 * Turns raw monitor data from a device into queued monitor event objects. Feed either transforms
 * and decrypts a chunk with the key set through DecryptionCode, then appends it to a buffer that
 * persists between calls and cuts frames found after a two-byte mark, or reads unmarked frames
 * straight from the chunk. Each frame is deserialized into an EventFrame, checked by CRC8, and
 * mapped by its class to a concrete event type; failures are logged and dropped. Callers pull
 * events in arrival order with Consume. Eth and MultiStatus parsing uses the device limits stored
 * by UpdateDeviceInfo, which are zero and null until it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Cryptography;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents;
using Application.Core.Exceptions;
using Application.Core.Resources;
using Application.Core.Utils;
using NLog;

namespace Application.Core.Services.MonitorState
{
    public class MonitorState : IMonitorState
    {
        /// <summary>
        /// Two bytes that precede every frame in decrypted marked input; DeserializeEventFrames
        /// searches for this pair.
        /// </summary>
        private const byte FrameMarkFirst = 0x5A;
        private const byte FrameMarkSecond = 0xA5;
        /// <summary>
        /// Index of the length byte within a frame: byte 1 holds the total frame length, and CRC
        /// coverage starts there.
        /// </summary>
        private const byte LengthOffset = 1;

        /// <summary>
        /// Decrypted bytes kept across Feed calls, so a frame split over several chunks is
        /// completed by a later call; it is replaced rather than mutated when frames are cut from
        /// its front.
        /// </summary>
        private IList<byte> _buffer;
        /// <summary>
        /// Parsed events waiting for Consume, in arrival order.
        /// </summary>
        private readonly Queue<MonitorEventBase> _monitorEvents;
        /// <summary>
        /// Device limits from UpdateDeviceInfo, passed to Eth and MultiStatus deserialization; all
        /// zero until it is called.
        /// </summary>
        private int _maxInputs;
        private int _maxOutputs;
        private int _maxWiredOutputs;
        private int _maxPartitions;

        private readonly ICrcService _crcService;
        private readonly IBinarySerializeService _serializeService;
        private readonly TEA _teaEncryption;

        private readonly NLog.Logger _logger;

        private IDevice _device;

        /// <summary>
        /// Key used by the decryptor for marked input; changing it affects only data fed
        /// afterwards, because bytes already in the buffer are not decrypted again.
        /// </summary>
        public string DecryptionCode
        {
            get => _teaEncryption.Key;
            set => _teaEncryption.Key = value;
        }

        /// <summary>
        /// When true, each queued event is written to the log at Info level.
        /// </summary>
        public bool LogMonitorEvents { get; set; } = true;

        public MonitorState(ICrcService crcService, IBinarySerializeService serializeService)
        {
            _crcService = crcService;
            _serializeService = serializeService;

            _logger = LogManager.GetCurrentClassLogger();

            _device = null;

            _buffer = new List<byte>();
            _monitorEvents = new Queue<MonitorEventBase>();
            _teaEncryption = new TEA();
        }

        /// <summary>
        /// Marked input is byte-transformed in place, so the caller's array is modified, then
        /// decrypted and appended to the buffer before frame scanning. Unmarked input bypasses both
        /// the buffer and decryption, so a frame cut short at the end of the chunk is lost rather
        /// than kept for the next call. A null chunk is ignored.
        /// </summary>
        public void Feed(byte[] input, bool withFrameMark)
        {
            if (input == null)
            {
                return;
            }

            if (withFrameMark)
            {
                var inputBytesWithReverse = GetBytesWithReverse(input);
                var decryptedInput = _teaEncryption.Decrypt(inputBytesWithReverse);

                _buffer = _buffer.Concat(decryptedInput).ToList();
                DeserializeEventFrames();
            }
            else
            {
                DeserializeEventFramesWithoutMark(input);
            }
        }

        /// <summary>
        /// Parses unmarked frames from one array without touching the queue or the buffer. Frames
        /// are read back to back, each advancing by its own length byte; for example, [c,3,x,c,2]
        /// yields a 3-byte frame and then a 2-byte one. Parsing stops at a zero length, which would
        /// never advance, or when fewer bytes remain than announced. Frames that fail to
        /// deserialize appear as null entries in the list.
        /// </summary>
        public List<MonitorEventBase> GetMonitorEventsFromData(byte[] data)
        {
            var events = new List<MonitorEventBase>();
            if(data == null)
            {
                return events;
            }

            while (data.Length > 1)
            {
                var eventLength = data[1];
                if (eventLength == 0 || data.Length < eventLength)
                {
                    break;
                }

                var monitorEvent = DeserializeEventFrame(data);
                events.Add(monitorEvent);
                data = data.Skip(eventLength).ToArray();
            }

            return events;
        }

        /// <summary>
        /// Returns the oldest queued event, or null when the queue is empty.
        /// </summary>
        public MonitorEventBase Consume()
        {
            if (_monitorEvents.Count <= 0)
            {
                return null;
            }
            else
            {
                var result = _monitorEvents.Dequeue();
                return result;
            }
        }

        /// <summary>
        /// Drops both buffered partial frames and undelivered events.
        /// </summary>
        public void Clear()
        {
            _buffer.Clear();
            _monitorEvents.Clear();
        }

        /// <summary>
        /// Replaces each byte with Converters.Reverse of it, in place, and returns the same array.
        /// </summary>
        private byte[] GetBytesWithReverse(byte[] input)
        {
            for (var i = 0; i < input.Length; i++)
            {
                input[i] = Converters.Reverse(input[i]);
            }

            return input;
        }

        /// <summary>
        /// Scans the buffer for the mark pair; after a match, i points at the first frame byte and
        /// i + 1 at its length. If the length byte or the rest of the frame has not arrived yet,
        /// scanning stops and the bytes stay for the next Feed. Otherwise everything up to the
        /// frame start, mark included, is dropped, and the frame is parsed and removed. Example:
        /// [5A,A5,c,4,d,e] matches at i = 1, so i becomes 2; length 4 fits in the 4 remaining
        /// bytes, so [c,4,d,e] is parsed and the buffer ends empty.
        /// </summary>
        private void DeserializeEventFrames()
        {
            for (var i = 1; i < _buffer.Count; i++)
            {
                if (_buffer[i - 1] == FrameMarkFirst && _buffer[i] == FrameMarkSecond)
                {
                    i++;

                    if (_buffer.Count <= i + LengthOffset)
                    {
                        break;
                    }

                    var eventLength = _buffer[i + LengthOffset];
                    if (_buffer.Count - i < eventLength)
                    {
                        break;
                    }

                    _buffer = _buffer.Skip(i).ToList();
                    var monitorEvent = DeserializeEventFrame(_buffer);
                    AddMonitorEventToQueue(monitorEvent);

                    //bufferData without event frame
                    _buffer = _buffer.Skip(eventLength).ToList();

                    // Reset to 0 because the loop's increment then makes the next check compare
                    // positions 0 and 1 of the shortened buffer.
                    i = 0;
                }
            }
        }

        /// <summary>
        /// Walks the frames by their length bytes, like GetMonitorEventsFromData, but queues the
        /// parsed events and skips frames that failed.
        /// </summary>
        private void DeserializeEventFramesWithoutMark(byte[] input)
        {
            var frameData = input;
            while (frameData.Length > 1)
            {
                var eventLength = frameData[1];
                if (eventLength == 0 || frameData.Length < eventLength)
                {
                    break;
                }

                var monitorEvent = DeserializeEventFrame(frameData);
                AddMonitorEventToQueue(monitorEvent);

                frameData = frameData.Skip(eventLength).ToArray();
            }
        }

        /// <summary>
        /// Any exception, including a CRC mismatch, is logged and becomes null, so one bad frame
        /// does not stop the caller's loop. If deserializing the header itself failed, the log
        /// shows the empty EventFrame created here.
        /// </summary>
        private MonitorEventBase DeserializeEventFrame(IList<byte> buffer)
        {
            var eventFrame = new EventFrame();
            try
            {
                eventFrame = _serializeService.Deserialize<EventFrame>(buffer.ToArray(), true);
                CheckCrc(eventFrame, buffer);

                return ParseEventFrame(eventFrame);
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Cannot deserialize frame {0}: {1}", eventFrame, ex));
            }

            return null;
        }

        private void CheckCrc(EventFrame eventFrame, IList<byte> buffer)
        {
            // CRC8 covers the frame from its length byte to its end, that is Length - 1 bytes; for
            // Length 6 that is bytes 1 to 5.
            var crc = _crcService.GetCrc8(buffer.Skip(LengthOffset).Take(eventFrame.Length - LengthOffset));
            if (crc != eventFrame.Crc)
            {
                throw new WrongCrcException();
            }
        }

        /// <summary>
        /// Classes mapped to no type here (NULL, Report, ReportDTMF, ModemRequest, Status) yield
        /// null and are therefore never queued. Classes outside the listed cases are logged and
        /// kept as UnknownMonitorEvent.
        /// </summary>
        private MonitorEventBase ParseEventFrame(EventFrame eventFrame)
        {
            MonitorEventBase result = null;

            switch (eventFrame.Class)
            {
                case MonitorEventClass.Event:
                    result = _serializeService.Deserialize<EventMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.DebugString:
                    result = _serializeService.Deserialize<DebugStringMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.String:
                    result = _serializeService.Deserialize<StringMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.ReportGprs:
                    result = _serializeService.Deserialize<ReportGPRSMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.ReportSms:
                    result = _serializeService.Deserialize<ReportSMSMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.Communication:
                    result = _serializeService.Deserialize<CommunicationMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.Sms:
                    result = _serializeService.Deserialize<SmsMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.Gprs:
                    result = _serializeService.Deserialize<GprsMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.WiFi:
                    result = _serializeService.Deserialize<WifiMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.CmdArgs:
                    result = _serializeService.Deserialize<CmdArgsMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.ModemResponse:
                    result = _serializeService.Deserialize<ModemResponseMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.State:
                    result = _serializeService.Deserialize<StateMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.Desc:
                    result = _serializeService.Deserialize<DescMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;

                case MonitorEventClass.NULL:
                    _logger.Warn(Resource.UnknownEventType + " [" + eventFrame.Class.ToString() + "]");
                    break;
                case MonitorEventClass.WirelessInputEvent:
                    result = _serializeService.Deserialize<EventWirelessInputEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.ReportEth:
                    result = _serializeService.Deserialize<ReportETHMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.Eth:
                    // Eth and MultiStatus payloads also receive the stored device limits and
                    // device, which are zero and null before UpdateDeviceInfo is called.
                    result = _serializeService.Deserialize<ETHMonitorEvent>(eventFrame.Data, true, eventFrame,
                        _maxInputs, _maxOutputs, _maxWiredOutputs, _maxPartitions, _device);
                    break;
                case MonitorEventClass.MultiStatus:
                    result = _serializeService.Deserialize<MultiStatusMonitorEvent>(eventFrame.Data, true, eventFrame,
                        _maxInputs, _maxOutputs, _maxWiredOutputs, _maxPartitions, _device);
                    break;
                case MonitorEventClass.ReportWifi:
                    result = _serializeService.Deserialize<ReportWIFIMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
                case MonitorEventClass.Report:
                    break;
                case MonitorEventClass.ReportDTMF:
                    break;
                case MonitorEventClass.ModemRequest:
                    break;
                case MonitorEventClass.Status:
                    break;
                default:
                    var eventClass = eventFrame.Class;
                    Unsupported(eventClass);
                    result = _serializeService.Deserialize<UnknownMonitorEvent>(eventFrame.Data, true, eventFrame);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Null results from failed or ignored frames are discarded here, so the queue never holds
        /// null.
        /// </summary>
        private void AddMonitorEventToQueue(MonitorEventBase monitorEvent)
        {
            if (monitorEvent == null)
            {
                return;
            }

            _monitorEvents.Enqueue(monitorEvent);
            if (LogMonitorEvents)
            {
                _logger.Info(monitorEvent.EventDebugInfo + ":\t" + monitorEvent.ToDebugString());
            }
        }

        private void Unsupported(MonitorEventClass eventClass)
        {
            _logger.Warn(Resource.UnknownEventType + " [" + eventClass.ToString() + "]");
        }

        /// <summary>
        /// Input and output limits add wired and wireless counts. Wireless outputs count as wired
        /// only when the device supports wireless sirens without zones; for example, 4 wired and 8
        /// wireless outputs give 12 with that support and 4 without. The device is also kept for
        /// Eth and MultiStatus parsing.
        /// </summary>
        public void UpdateDeviceInfo(IDevice device)
        {
            _maxInputs = device.Counts.WiredInputs
                         + device.Counts.WirelessInputs;
            _maxOutputs = device.Counts.WiredOutputs
                          + device.Counts.WirelessOutputs;
            _maxWiredOutputs = device.Counts.WiredOutputs
                                + (device.Properties.Support.WirelessSirenWithoutZones
                                    ? device.Counts.WirelessOutputs
                                    : 0);
            _maxPartitions = device.Counts.Partitions;

            _device = device;
        }
    }
}
