/*
 * Frames SNAP packets and exchanges them over an ISerialPortAdapter. SendPacket serializes a
 * packet and prepends a five-byte header (sync, HDB2, HDB1, destination, source). It pads the
 * payload with zeros to a SizeTable size, whose index goes into the low nibble of HDB1, and
 * appends a CRC8 computed by the supplied delegate over all bytes after sync. ReceivePacket reads
 * byte by byte until the length encoded in HDB1 is reached, checks the header and CRC, then
 * deserializes the payload into a new instance of the requested type. The parameterless
 * constructor leaves the port, token, feedback and CRC delegate unset until OpenConnection
 * supplies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Domain;
using Application.Core.Domain.Snap;
using Application.Core.Exceptions;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.Utils;
using Application.Core.Utils.BinaryReadersWriters;
using NLog;

namespace Application.Core.Services.SnapPacketMediator
{
    internal class SnapPacketMediator : ISnapPacketMediator
    {
        private ISerialPortAdapter _serialPort;
        private CancellationToken _token;

        /// <summary>
        /// Default port timeouts in milliseconds, applied whenever a port is attached.
        /// </summary>
        public static readonly int TimeoutReading = 12500;
        public static readonly TimeSpan TimeoutReadingSpan = Functions.MilisecondsToTimeSpan(TimeoutReading);
        public static readonly int TimeoutReadingDelete = 30000;
        public static readonly TimeSpan TimeoutReadingDeleteSpan = Functions.MilisecondsToTimeSpan(TimeoutReadingDelete);
        public static readonly int TimeoutWriting = 13000;
        public static readonly TimeSpan TimeoutWritingSpan = Functions.MilisecondsToTimeSpan(TimeoutWriting);


        public static readonly int TimeoutInfinite = -1;

        /// <summary>
        /// Outgoing packets go to address 3 when they request an acknowledgement and to 4
        /// otherwise; replies are expected from address 3 to address 1.
        /// </summary>
        private static readonly byte DestinationAddress = 3;
        private static readonly byte MiniprogDestinationAddress = 4;
        private static readonly byte SourceAddress = 1;
        private static readonly byte Sync = 0x54; //(byte)'T';
        private static readonly byte HDB1 = 0x30; //(byte)'0'; //(Bits 4, 5: Length and number of pads extension. Must be '11')

        private static readonly byte HDB2 = 0x50; //(byte)'P';
        private static readonly byte AckRequest = 0x01;

        //Type Of Request
        private static readonly byte ACKResponse = 0x02;

        /// <summary>
        /// RequestMask selects the low two bits of HDB2, the acknowledgement request/response
        /// field; HDB2Mask selects the upper six bits, which are compared against HDB2.
        /// </summary>
        private static readonly byte RequestMask = 0x03;
        private static readonly byte HDB2Mask = 0xFC;
        private static readonly byte HDB1Mask = 0xF0;

        /// <summary>
        /// The low nibble of HDB1 indexes SizeTable to give the padded payload size.
        /// </summary>
        private static readonly byte LenMask = 15;
        private static readonly int MaxDataSize = 256;

        /// <summary>
        /// Header bytes come in the order sync, HDB2, HDB1, DAB1, SAB1, matching the index
        /// constants below.
        /// </summary>
        private static readonly byte HeaderSize = 5;
        private static readonly byte MinPacketSize = 6; //HeaderSize+CrcSize

        private static readonly byte CrcSize = 1;
        private static readonly byte SyncIndex = 0;
        private static readonly byte HDB2Index = 1;
        private static readonly byte HDB1Index = 2;
        private static readonly byte Dab1Index = 3;
        private static readonly byte Sab1Index = 4;

        //SizeTable
        //http://www.avrfreaks.net/index.php?name=PNphpBB2&file=printview&t=52097&start=0
        private static readonly int[] SizeTable = {0, 1, 2, 3, 4, 5, 6, 7, 8, 16, 32, 64, 128, 256, 256, 256};
        /// <summary>
        /// Upper bound for bytes taken as part of the packet name in GetSnapName.
        /// </summary>
        private static readonly int BasicAsciiChars = 128;

        /// <summary>
        /// CRC8 routine supplied by the caller; every checksum sent or verified goes through it via
        /// GetCrc.
        /// </summary>
        private Func<IEnumerable<byte>, byte> GetCrc8;
        Application.Core.Models.ConnectionFeedbackModel _feedback;

        private readonly NLog.Logger _logger;

        /// <summary>
        /// Set when a write or read timed out. Both are reset at the start of each send, and the
        /// read flag also at each receive, so they only affect the operation in progress.
        /// </summary>
        private bool _timeoutCaughtWrite;
        private bool _timeoutCoughtRead;

        public SnapPacketMediator()
        {
            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Applies the default timeouts to the port immediately; the port is not opened here.
        /// </summary>
        public SnapPacketMediator(ISerialPortAdapter serialPort, CancellationToken token,
            Application.Core.Models.ConnectionFeedbackModel feedback, Func<IEnumerable<byte>, byte> getCrc8)
            : this()
        {
            _serialPort = serialPort;
            _token = token;
            _feedback = feedback;

            _timeoutCaughtWrite = false;
            _timeoutCoughtRead = false;

            GetCrc8 = getCrc8;

            serialPort.WriteTimeout = TimeoutWriting;
            serialPort.ReadTimeout = TimeoutReading;
        }

        /// <summary>
        /// Swaps the port without closing the old one or opening the new one.
        /// </summary>
        public void ReplaceSerialPortWith(ISerialPortAdapter serialPort)
        {
            this._serialPort = serialPort;

            serialPort.WriteTimeout = TimeoutWriting;
            serialPort.ReadTimeout = TimeoutReading;
        }

        /// <summary>
        /// Stores the new port, token, feedback and CRC delegate, and clears the timeout flags.
        /// With closePortBeforeOpen, an already open port is closed and reopened after short
        /// pauses; otherwise an open port is kept as it is. Timeouts are reset to the defaults
        /// because FlushInput and ReadPacket change ReadTimeout.
        /// </summary>
        public void OpenConnection(ISerialPortAdapter serialPort, CancellationToken token,
            Application.Core.Models.ConnectionFeedbackModel feedback, Func<IEnumerable<byte>, byte> getCrc8,
            bool closePortBeforeOpen = true)
        {
            if (this._serialPort != serialPort)
            {
                if (serialPort != null)
                {
                    if (serialPort.IsOpen)
                    {
                        serialPort.Close();
                    }
                }
            }

            this._serialPort = serialPort;
            this._token = token;
            this._feedback = feedback;

            this._timeoutCaughtWrite = false;
            this._timeoutCoughtRead = false;

            this.GetCrc8 = getCrc8;

            if (closePortBeforeOpen && serialPort.IsOpen)
            {
                serialPort.Close();
                Thread.Sleep(50);
            }

            serialPort.WriteTimeout = TimeoutWriting;
            serialPort.ReadTimeout = TimeoutReading;

            if (!serialPort.IsOpen)
            {
                serialPort.OpenPort();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// A default CancellationToken can never be cancelled, so after this call cancellation
        /// checks pass until OpenConnection stores another token.
        /// </summary>
        public void ResetCancellationToken()
        {
            this._token = new CancellationToken();
        }

        public void CloseConnection()
        {
            _serialPort.Close();
        }


        /// <summary>
        /// The token is checked up front only for cancellable packets. The write runs on a task, so
        /// when both canCancelWriting and packet.Cancellable are true, a token cancelled before the
        /// task starts prevents the write. Wait wraps failures in an AggregateException, so the
        /// inner exception is rethrown, and a TimeoutException is recorded in _timeoutCaughtWrite.
        /// </summary>
        public void SendPacket(SnapPacketBase packet, bool canCancelWriting = true)
        {
            if (packet.Cancellable)
            {
                _token.ThrowIfCancellationRequested();
            }

            _timeoutCoughtRead = false;
            _timeoutCaughtWrite = false;


            byte[] data;
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriterString(ms, false))
                {
                    packet.Serialize(writer);
                }
                data = ms.ToArray();
            }

            var dataToSend = new List<byte>();

            dataToSend.AddRange(GetHeader(data, packet.WithAck));
            dataToSend.AddRange(GetDataWithZeros(data));
            // Added after the header and padded payload, so the CRC, which skips the sync byte,
            // covers HDB2 through the last padding byte.
            dataToSend.Add(GetCrc(dataToSend));

            var dataToSentArray = dataToSend.ToArray();

            WritePacketOnDebug("Send", dataToSentArray);

            try
            {
                Action write = () =>
                {
                    if (!_timeoutCaughtWrite)
                    {
                        _serialPort.Write(dataToSentArray);
                    }
                };

                Task.Run(write, canCancelWriting && packet.Cancellable ? _token : new CancellationToken()).Wait();
            }
            catch (Exception ex)
            {
                _timeoutCaughtWrite = ex.InnerException is TimeoutException;

                throw ex.InnerException;
            }
        }

        /// <summary>
        /// The timeout is measured from startTime, which the caller passes in, so time already
        /// spent before this call counts against it. When ReadPacket returns nothing, a cancelled
        /// token throws OperationCanceledException and a recorded read timeout throws
        /// TimeoutException. Packets with IgnoreAllErrors skip the header and CRC checks. Feedback
        /// is notified before the payload is deserialized.
        /// </summary>
        public T ReceivePacket<T>(TimeSpan timeout, DateTime startTime) where T : SnapPacketBase
        {
            _timeoutCoughtRead = false;

            // T needs a public parameterless constructor. The new instance supplies the
            // Cancellable, WithAck and Name values used below, and then receives the payload.
            var result = (T) Activator.CreateInstance(typeof(T));

            if (result.Cancellable)
            {
                _token.ThrowIfCancellationRequested();
            }

            var readBuffer = ReadPacket(result, startTime, timeout);

            if (readBuffer.Length == 0)
            {
                _token.ThrowIfCancellationRequested();

                if (_timeoutCoughtRead)
                {
                    string info = Functions.LongDateTimeString(startTime) + " <-> " +
                                  Functions.LongDateTimeString(DateTime.Now);
                    _logger.Info("Timeout on packet " + result.Name + " read (" + info + ")");
                    throw new TimeoutException(string.Empty, new ReadTimeoutException());
                }
            }

            if (!result.IgnoreAllErrors)
            {
                CheckResponseHeader(readBuffer, result.WithAck);

                CheckCrc(readBuffer);
            }

            if (result.Cancellable)
            {
                _token.ThrowIfCancellationRequested();
            }

            _feedback.ReceivedMessageFromDevice();

            DeserializePacket(readBuffer, result);

            return result;
        }

        /// <summary>
        /// Recomputes the CRC over everything but the last byte (GetCrc also skips the sync byte)
        /// and compares it with the last byte.
        /// </summary>
        private void CheckCrc(byte[] readBuffer)
        {
            byte crc = GetCrc(readBuffer.Take(readBuffer.Length - 1));
            byte readCrc = readBuffer[readBuffer.Length - 1];

            if (crc != readCrc)
            {
                throw new WrongCrcException();
            }
        }

        /// <summary>
        /// Reads and discards incoming bytes for the whole timeout, even when the line is quiet,
        /// then logs them as hex. ReadTimeout stays at 5 ms afterwards until ReadPacket or
        /// OpenConnection sets it again.
        /// </summary>
        public void FlushInput(TimeSpan timeout)
        {
            DateTime startTime = DateTime.Now;

            List<byte> buffer = new List<byte>();

            while (DateTime.Now - startTime < timeout)
            {
                _serialPort.ReadTimeout = 5;

                var charRead = _serialPort.Read(1);
                if (charRead == null || charRead.Length == 0)
                {
                    Thread.Sleep(5);
                }
                else
                {
                    buffer.AddRange(charRead);
                }
            }

            _logger.Debug(string.Format("{0} bytes discarded: ", buffer.Count) + Converters.ToHexString(buffer.ToArray(), 0, -1));
        }

        /// <summary>
        /// Reads one byte per call, so it stops exactly at the packet size decoded from HDB1 and
        /// leaves any following bytes in the port. Cancellation of a cancellable packet, or an
        /// earlier timeout, returns an empty array. Passing the timeout since startTime throws a
        /// TimeoutException wrapping a ReadTimeoutException. An empty read sleeps 5 ms before the
        /// next try.
        /// </summary>
        private byte[] ReadPacket(SnapPacketBase packet, DateTime startTime, TimeSpan timeout)
        {
            bool cancelable = packet.Cancellable;

            var resultBuffer = new List<byte>();

            while (!(IfAllPacketWasReaded(resultBuffer)))
            {
                if (cancelable && _token.IsCancellationRequested)
                {
                    return new byte[0];
                }

                if (_timeoutCoughtRead)
                {
                    return new byte[0];
                }

                var readTimeout = timeout.Milliseconds;
                _serialPort.ReadTimeout = readTimeout;

                var charRead = _serialPort.Read(1);

                if (charRead != null && charRead.Length != 0)
                {
                    resultBuffer.AddRange(charRead);
                }
                else
                {
                    Thread.Sleep(5);
                }

                if (DateTime.Now - startTime >= timeout)
                {
                    string info = Functions.LongDateTimeString(startTime) + " <-> " +
                                  Functions.LongDateTimeString(DateTime.Now);
                    _timeoutCoughtRead = true;

                    _logger.Info("Timeout on packet " + packet.Name + " read (" + info + ")");

                    throw new TimeoutException("Recieving packet " + packet.Name + " timeout (" + info + ")",
                        new ReadTimeoutException());
                }
            }

            WritePacketOnDebug("Received", resultBuffer.ToArray());

            return resultBuffer.ToArray();
        }

        /// <summary>
        /// Keeps only as many bytes as the packet size decoded from HDB1.
        /// </summary>
        private List<byte> CutOverflowData(ICollection<byte> data)
        {
            var packetSize = GetPacketSize(data.ElementAt(HDB1Index));
            return data.Take(packetSize).ToList();
        }

        /// <summary>
        /// Needs at least four bytes before reading HDB1 at index 2; the packet is complete once
        /// the decoded size has been read.
        /// </summary>
        private static bool IfAllPacketWasReaded(ICollection<byte> readBuffer)
        {
            if (readBuffer.Count > Dab1Index)
            {
                int packetSize = GetPacketSize(readBuffer.ElementAt(HDB1Index));
                if (packetSize <= readBuffer.Count)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The total packet size is the payload size from SizeTable plus header and CRC; for
        /// example, HDB1 0x39 has nibble 9, giving 16 + 6 = 22 bytes.
        /// </summary>
        private static int GetPacketSize(int hdb1)
        {
            var lengthData = hdb1 & LenMask;
            return SizeTable[lengthData] + MinPacketSize;
        }

        /// <summary>
        /// A valid reply starts with sync and has HDB2's upper six bits equal to HDB2. Its
        /// addresses are swapped relative to a request: DAB1 must be 1 and SAB1 must be 3. HDB1 is
        /// not checked here, and any mismatch throws a plain Exception.
        /// </summary>
        private void CheckResponseHeader(byte[] buffer, bool withAck)
        {
            var isSync = buffer[SyncIndex] == Sync;
            var isInvalidAddress = buffer[Dab1Index] != SourceAddress;
            var isInvalidDestinationAddress = buffer[Sab1Index] != DestinationAddress;
            var isInvalidHdb2 = (buffer[HDB2Index] & HDB2Mask) != HDB2;
            var isAcknowledgement = withAck
                ? (buffer[HDB2Index] & RequestMask) != ACKResponse
                : false;

            if (!isSync || isInvalidAddress || isInvalidDestinationAddress || isInvalidHdb2)
            {
                throw new Exception("Wrong header!");
            }
        }

        /// <summary>
        /// The payload is the bytes between the 5-byte header and the final CRC byte, padding zeros
        /// included, so the packet reader sees those zeros after its own fields.
        /// </summary>
        private void DeserializePacket<T>(byte[] readBuffer, T snapPacket) where T : ISerializable
        {
            using (MemoryStream outputStream = new MemoryStream(readBuffer.Skip((int)HeaderSize).Take(readBuffer.Length - CrcSize - HeaderSize).ToArray()))
            {
                using (BinaryReader reader = new BinaryReader(outputStream))
                {
                    snapPacket.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// HDB1 carries the SizeTable index of the padded payload, and HDB2 gets the
        /// acknowledgement request bit when withAck is set. For example, a 10-byte payload pads to
        /// 16, index 9, so HDB1 is 0x39.
        /// </summary>
        private ICollection<byte> GetHeader(byte[] data, bool withAck)
        {
            var buffer = new List<byte>();
            var dataSize = GetDataWithZeros(data).Count;
            var lengthData = GetMinimalIndexDataSize(dataSize);

            buffer.Add(Sync);
            buffer.Add((byte) (HDB2 | (withAck ? AckRequest : 0)));
            buffer.Add((byte) (HDB1 | (lengthData & LenMask)));
            buffer.Add(withAck ? DestinationAddress : MiniprogDestinationAddress);
            buffer.Add(SourceAddress);

            return buffer;
        }

        /// <summary>
        /// Skips the first byte, the sync byte, before handing the rest to the CRC delegate.
        /// </summary>
        private byte GetCrc(IEnumerable<byte> data)
        {
            var result = GetCrc8(data.Skip(1));
            return result;
        }

        /// <summary>
        /// Pads with zeros up to the next SizeTable size, so 10 bytes become 16; sizes already in
        /// the table are left unchanged.
        /// </summary>
        private List<byte> GetDataWithZeros(byte[] data)
        {
            var result = new List<byte>(data);
            var sizeData = GetMinimalDataSize(data.Length);
            while (result.Count < sizeData)
            {
                result.Add(0);
            }

            return result;
        }

        protected int GetMinimalDataSize(int size)
        {
            return SizeTable[GetMinimalIndexDataSize(size)];
        }

        /// <summary>
        /// Returns the first index whose SizeTable size holds size, which is 0 for an empty
        /// payload. Sizes above 256 run past the table and throw IndexOutOfRangeException.
        /// </summary>
        private int GetMinimalIndexDataSize(int size)
        {
            int code = 0;
            while (size > SizeTable[code])
            {
                code++;
            }

            return code;
        }

        /// <summary>
        /// Logs at Info level the direction, packet name, hex bytes and a printable view in which
        /// bytes outside 0x20..0x7F show as '.'.
        /// </summary>
        private void WritePacketOnDebug(string command, byte[] buffer)
        {
            if (buffer == null)
            {
                return;
            }

            var logMessageContent = new StringBuilder();

            logMessageContent.Append("[SNAP] " + command);

            if (buffer.Length == 0)
            {
                logMessageContent.Append(": LENGTH 0");
            }
            else
            {
                var snapName = GetSnapName(buffer);
                var ascii = Encoding.ASCII.GetString(buffer.Select(b => b >= 0x20 && b <= 0x7f ? b : (byte) '.')
                    .ToArray());
                logMessageContent.Append(" " + snapName + " : " + BitConverter.ToString(buffer).Replace("-", " ") +
                                         "\n\t" + ascii);
            }

            _logger.Info(logMessageContent);
        }

        /// <summary>
        /// Collects the leading ASCII letters of the payload, stopping before the CRC byte, as a
        /// readable packet name; the result is empty when the payload does not start with a letter.
        /// </summary>
        private static string GetSnapName(byte[] buffer)
        {
            var sb = new StringBuilder();

            int index = HeaderSize;
            while (index < buffer.Length - 1 && buffer[index] < BasicAsciiChars &&
                   char.IsLetter((char) buffer[index]))
            {
                sb.Append((char) buffer[index++]);
            }

            return sb.ToString();
        }
    }
}
