/*
 * Declares the transmitter's pool-backed parameters plus two word parameters. Most classes only
 * pass a fixed number and the caller's byte length to a DtaParamInPool base, which does the
 * reading and writing. The rest parse their block in Deserialize and rebuild it in Serialize.
 * Several share one layout: a two-byte big-endian record count, then one four-byte big-endian
 * offset per record measured from the block start, then the records. These read the whole block
 * into an array first and open a reader at each offset. Serialize writes the count, derives the
 * offsets from record sizes and then writes the records in list order.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter;
using Application.Core.Domain.Outputs;
using Application.Core.Utils.BinaryReadersWriters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Application.Core.Domain.MemoryMap.Parameters.Transmitter
{
    /// <summary>
    /// Number 6 with the caller's length; values are handled entirely by DtaParamInPoolIntData.
    /// </summary>
    public class TransmitterActivationOutputByInputAndNetworkNotAvailable : DtaParamInPoolIntData
    {
        public TransmitterActivationOutputByInputAndNetworkNotAvailable(int length)
            : base(6, length)
        {
        }
    }

    public class TransmitterEventAdvanedOutputs : DtaParamInPoolData
    {
        public byte[] Datas { get; set; }

        public TransmitterEventAdvanedOutputs(int length)
            : base(32, length)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
            // The block is kept as raw bytes, and exactly Length bytes are consumed so the reader
            // ends right after this block.
            Datas = reader.ReadBytes(this.Length);
        }

        public override void Serialize(BinaryWriter writer)
        {
        }
    }

    /// <summary>
    /// Events are stored as two-byte entries: a type byte followed by a number byte.
    /// </summary>
    public class TransmitterEventList : DtaParamInPoolData
    {
        public IList<MonitoringEventBase> Events { get; set; }

        public TransmitterEventList(int length)
            : base(28, length)
        {
            this.Events = new List<MonitoringEventBase>();
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Clearing first makes a repeated Deserialize replace the list instead of appending to
            // it.
            this.Events.Clear();
            // Integer division by MonitoringEventBase.Length means trailing bytes that cannot fill
            // a whole entry are not read.
            int num = this.Length / MonitoringEventBase.Length;
            for (int index = 0; index < num; ++index)
            {
                byte eventType = reader.ReadByte();
                byte eventNumber = reader.ReadByte();
                this.Events.Add(new MonitoringEventBase(eventType, eventNumber));
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            foreach (MonitoringEventBase monitoringEvent in (IEnumerable<MonitoringEventBase>)this.Events)
            {
                // The type is narrowed to one byte so each entry takes the two bytes that
                // Deserialize reads back.
                writer.Write((byte)monitoringEvent.EventType);
                writer.Write(monitoringEvent.EventNumber);
            }
        }
    }

    public class TransmitterEventMessages : DtaParamInPoolStrData
    {
        public TransmitterEventMessages(int length)
            : base(11, length)
        {
        }
    }

    /// <summary>
    /// Holds one flag byte per monitored event, so a block of Length bytes yields Length entries.
    /// </summary>
    public class TransmitterEventMonitoring : DtaParamInPoolData
    {
        public IList<TransmitterEventMonitoringEvent> MonitoringEvents { get; set; }

        public TransmitterEventMonitoring(int length)
            : base(14, length)
        {
            MonitoringEvents = new List<TransmitterEventMonitoringEvent>();
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.MonitoringEvents.Clear();
            // The list is rebuilt from scratch, with one entry per byte and in block order.
            for (int i = 0; i < this.Length; i++)
            {
                this.MonitoringEvents.Add(new TransmitterEventMonitoringEvent
                {
                    Value = reader.ReadByte()
                });
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            foreach (TransmitterEventMonitoringEvent ev in this.MonitoringEvents)
            {
                writer.Write(ev.Value);
            }
        }

        /// <summary>
        /// Bit 0 means cellular network, bit 1 SMS, bit 2 Ethernet and bit 7 skip initial state.
        /// Bits 3 to 6 are kept in Value but have no property. Each setter touches only its own
        /// bit. Example: Value 0x81 reads as cellular plus skip initial state, and setting IsSms
        /// gives 0x83.
        /// </summary>
        public class TransmitterEventMonitoringEvent
        {
            private const byte CellularNetworkMask = 1;
            private const byte SmsMask = 2;                
            private const byte EthernetMask = 4;
            private const byte SkipInitialStateMask = 0x80;                

            public byte Value { get; set; }

            public bool IsEthernet
            {
                get
                {
                    return (this.Value & EthernetMask) != 0;
                }
                set
                {
                    this.Value = value
                        ? (byte)(this.Value | EthernetMask)
                        : (byte)(this.Value & ~EthernetMask);
                }
            }

            public bool IsSms
            {
                get
                {
                    return (this.Value & SmsMask) != 0;
                }
                set
                {
                    this.Value = value
                        ? (byte)(this.Value | SmsMask)
                        : (byte)(this.Value & ~SmsMask);
                }
            }

            public bool IsCellularNetwork
            {
                get
                {
                    return (this.Value & CellularNetworkMask) != 0;
                }
                set
                {
                    this.Value = value
                        ? (byte)(this.Value | CellularNetworkMask)
                        : (byte)(this.Value & ~CellularNetworkMask);
                }
            }

            public bool IsSkipInitialState
            {
                get
                {
                    return (this.Value & SkipInitialStateMask) != 0;
                }
                set
                {
                    this.Value = value
                        ? (byte)(this.Value | SkipInitialStateMask)
                        : (byte)(this.Value & ~SkipInitialStateMask);
                }
            }
        }
    }

    public class TransmitterEventPhoneNumbers : DtaParamInPoolStrData
    {
        public TransmitterEventPhoneNumbers(int length)
            : base(10, length)
        {
        }
    }

    /// <summary>
    /// Holds per-event lists of SMS notifications, each pairing a phone number index with a message
    /// index, stored in the count/offset-table layout.
    /// </summary>
    public class TransmitterEventSmsNotificationsDtaParam : DtaParamInPoolData
    {
        public IList<TransmitterEventSmsNotifications> Notifications { get; set; }

        public TransmitterEventSmsNotificationsDtaParam(int length)
            : base(12, length)
        {
            this.Notifications = new List<TransmitterEventSmsNotifications>();
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.Notifications.Clear();
            // The whole block is read at once so that records can be reached through offsets
            // counted from its first byte.
            byte[] readData = reader.ReadBytes(Length);

            // Reversing the two bytes turns the big-endian count into the order BitConverter reads
            // on a little-endian machine.
            short numberOfNotifications = BitConverter.ToInt16(readData.Take(2).Reverse().ToArray(), 0);
            List<int> offset = new List<int>();
            int i = 0;
            int fromByte = 2;
            while (i < numberOfNotifications)
            {
                // Offset i is stored at byte 2 + 4*i and points from the block start, not from the
                // end of the table.
                offset.Add(BitConverter.ToInt32(readData.Skip(fromByte).Take(4).Reverse().ToArray(), 0));
                i++;
                fromByte += 4;
            }

            foreach (var from in offset)
            {
                var notifications = new TransmitterEventSmsNotifications();
                // The stream opens at the record's offset and runs to the end of the block, and
                // big-endian reads start at the record itself.
                using (var memoryStream = new MemoryStream(readData, from, readData.Length - from))
                using (var ms = new BinaryReaderBigEndian(memoryStream))
                {
                    // Each record is a short entry count followed by that many pairs of shorts, so
                    // it takes 2 bytes plus 4 per entry.
                    short number = ms.ReadInt16();
                    for (int j = 0; j < number; j++)
                    {
                        short num = ms.ReadInt16();
                        short msg = ms.ReadInt16();
                        notifications.Notifications.Add(new TransmitterEventSmsNotification
                        {
                            PhoneNumberIndex = num,
                            MessageIndex = msg
                        });
                    }
                }

                this.Notifications.Add(notifications);
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((short)this.Notifications.Count);
            // The first record follows the count and the offset table, and each record adds 2 plus
            // 4 bytes per entry. Example: records with 1 and 3 entries give a table of 2 + 2*4 =
            // 10 bytes, offsets 10 and 16, and a 30-byte block.
            int toNextElement = 2 + this.Notifications.Count * 4;
            foreach (var notification in Notifications)
            {
                writer.Write(toNextElement);
                toNextElement += 2 + notification.Notifications.Count * 4;
            }

            // Records must be written in the same order used to compute the offsets above, or each
            // offset would point at a different record.
            foreach (var notificationConfig in this.Notifications)
            {
                writer.Write((short)notificationConfig.Notifications.Count);

                foreach (var notification in notificationConfig.Notifications)
                {
                    writer.Write(notification.PhoneNumberIndex);
                    writer.Write(notification.MessageIndex);
                }
            }
        }
    }

    /// <summary>
    /// Stores message numbers as consecutive shorts, one per event.
    /// </summary>
    public class TransmitterEventStatus : DtaParamInPoolData
    {
        public IList<short> MessageNumbers { get; set; }

        public TransmitterEventStatus(int length)
            : base(13, length)
        {
            this.MessageNumbers = new List<short>();
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.MessageNumbers.Clear();
            // Length/2 shorts are read, so with an odd Length the last byte stays unread.
            for (int i = this.Length / 2; i > 0; i--)
            {
                this.MessageNumbers.Add(reader.ReadInt16());
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            foreach (var number in this.MessageNumbers)
            {
                writer.Write(number);
            }
        }
    }

    /// <summary>
    /// Number 0 with the caller's length; like the other int-data classes here, it adds nothing
    /// beyond that number.
    /// </summary>
    public class TransmitterInputsSensitivity : DtaParamInPoolIntData
    {
        public TransmitterInputsSensitivity(int length)
            : base(0, length)
        {
        }
    }

    public class TransmitterActiveOutputByInputAndNetworkAvailable : DtaParamInPoolIntData
    {
        public TransmitterActiveOutputByInputAndNetworkAvailable(int length)
            : base(5, length)
        {
        }
    }

    public class TransmitterPartitionArmingDelayEntry : DtaParamInPoolIntData
    {
        public TransmitterPartitionArmingDelayEntry(int length)
            : base(34, length)
        {
        }
    }

    public class TransmitterPartitionArmingDelayExit : DtaParamInPoolIntData
    {
        public TransmitterPartitionArmingDelayExit(int length)
            : base(2, length)
        {
        }
    }

    /// <summary>
    /// Each partition's value is a 32-bit mask with one bit per input.
    /// </summary>
    public class TransmitterPartitionInputs : DtaParamInPoolIntData
    {
        public TransmitterPartitionInputs(int length)
            : base(3, length)
        {
        }

        public bool GetInputAssignedToPartitiont(int partitionNumber, int inputNumber)
        {
            // The shift binds tighter than &, so this tests bit inputNumber of the partition's
            // value; input 3 tests mask 8. C# masks an int shift count to five bits, so input
            // numbers above 31 wrap around.
            return ((long)(ulong)this.Values[partitionNumber] & 1 << inputNumber) != 0L;
        }

        public void SetInputAssignedToPartitiont(int partitionNumber, int inputNumber, bool value)
        {
            // Setting ORs the bit in and clearing ANDs with its complement, so the bits of the
            // other inputs are unchanged.
            int num = 1 << inputNumber;
            this.Values[partitionNumber] = (uint)(value
                ? this.Values[partitionNumber] | (uint)num
                : this.Values[partitionNumber] & (uint)~num);
        }
    }

    public class TransmitterPartitionOptions : DtaParamInPoolIntData
    {
        public TransmitterPartitionOptions(int length)
            : base(7, length)
        {
        }
    }

    /// <summary>
    /// Stores partition records in the count/offset-table layout, each taking a fixed
    /// PartitionModel.ModelSize bytes.
    /// </summary>
    public class TransmitterPartitionsLogicParam : DtaParamInPoolData
    {
        public IList<PartitionModel> Partitions { get; set; }

        public TransmitterPartitionsLogicParam(int length)
            : base(1, length)
        {
            Partitions = new List<PartitionModel>();
        }

        public override void Deserialize(BinaryReader reader)
        {
            this.Partitions.Clear();
            byte[] readData = reader.ReadBytes(Length);

            short numberOfPartitions = BitConverter.ToInt16(readData.Take(2).Reverse().ToArray(), 0);
            List<int> offset = new List<int>();
            int i = 0;
            int fromByte = 2;
            while (i < numberOfPartitions)
            {
                offset.Add(BitConverter.ToInt32(readData.Skip(fromByte).Take(4).Reverse().ToArray(), 0));
                i++;
                fromByte += 4;
            }

            foreach (var from in offset)
            {
                // Each PartitionModel reads big-endian values starting at its own offset.
                using (var memoryStream = new MemoryStream(readData, from, readData.Length - from))
                using (var ms = new BinaryReaderBigEndian(memoryStream))
                {
                    PartitionModel partitionModel = new PartitionModel();
                    partitionModel.Deserialize(ms);
                    this.Partitions.Add(partitionModel);
                }
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((short)this.Partitions.Count);
            // Offsets step by ModelSize, which matches the 2 + 4 + 4 bytes that
            // PartitionModel.Serialize writes. Three partitions give offsets 14, 24 and 34.
            var toNextElement = 2 + this.Partitions.Count * 4;
            foreach (var zone in this.Partitions)
            {
                writer.Write(toNextElement);
                toNextElement += PartitionModel.ModelSize;
            }

            foreach (var partition in this.Partitions)
            {
                partition.Serialize(writer);
            }
        }

        /// <summary>
        /// Holds a ten-byte partition record: a short, an int and a four-byte input mask from which
        /// only the lowest set bit is kept, as an input number.
        /// </summary>
        public class PartitionModel : ISerializable
        {
            public static readonly int ModelSize = 10;

            public short Something1 { get; set; }
            public int Something2 { get; set; }
            public int ArmingInputNumber { get; set; }

            public void Deserialize(BinaryReader reader)
            {
                this.Something1 = reader.ReadInt16();
                this.Something2 = reader.ReadInt32();
                // Bits 0 to 31 are scanned and the first set one wins, so 0x14 gives 2. If no bit
                // is set, ArmingInputNumber keeps its earlier value.
                int armingInput = reader.ReadInt32();
                int i = 0;
                int mask = 1;
                while (i < 32)
                {
                    if ((armingInput & mask) != 0)
                    {
                        this.ArmingInputNumber = i;
                        return;
                    }
                    i++;
                    mask = mask << 1;
                }
            }

            public void Serialize(BinaryWriter writer)
            {
                writer.Write(this.Something1);
                writer.Write(this.Something2);
                // The loop yields 1 shifted left ArmingInputNumber times; input 4 gives 0x10.
                int mask = 1;
                for (int i = 0; i < this.ArmingInputNumber; i++)
                {
                    mask = mask << 1;
                }

                // Input 0 is written as an all-clear mask rather than bit 0. Reading that back
                // sets nothing, so a new PartitionModel keeps its default of 0.
                writer.Write(this.ArmingInputNumber == 0 ? 0 : mask);
            }
        }
    }

    public class TransmitterRs232TestMessage : DtaParamInPoolData
    {
        public string Message { get; set; }

        public TransmitterRs232TestMessage(int length)
            : base(17, length)
        {
            Message = string.Empty;
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Exactly Length bytes are decoded as UTF-8, so any bytes after the text, including
            // zero bytes, stay in Message.
            var readData = reader.ReadBytes(this.Length);
            var str = Encoding.UTF8.GetString(readData);
            Message = str;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(this.Message);
        }
    }

    public class TransmitterSmsAuthorizedNumbers : DtaParamInPoolStrData
    {
        public TransmitterSmsAuthorizedNumbers(int length)
            : base(8, length)
        {
        }

        public static readonly string DoNotAcceptValue = "A";
    }

    public class TransmitterSmsForwardNumbers : DtaParamInPoolStrData
    {
        public TransmitterSmsForwardNumbers(int length)
            : base(15, length)
        {
        }
    }

    public class TransmitterSmsForwardPairs : DtaParamInPoolPairsData
    {
        public TransmitterSmsForwardPairs(int length)
            : base(16, length)
        {
        }
    }

    public class TransmitterWiredInputActivationPhoneNumbers : DtaParamInPoolStrData
    {
        public TransmitterWiredInputActivationPhoneNumbers(int length)
            : base(26, length)
        {
        }
    }

    /// <summary>
    /// Stores per-output phone number options in the count/offset-table layout with fixed five-byte
    /// records.
    /// </summary>
    public class TransmitterWiredInputActivePhoneNumbers : DtaParamInPoolData
    {
        public IList<PhoneNumberOptions> PhoneNumbers { get; }

        public TransmitterWiredInputActivePhoneNumbers(int length)
            : base(27, length)
        {
            PhoneNumbers = new List<PhoneNumberOptions>();
        }

        public override void Deserialize(BinaryReader reader)
        {
            PhoneNumbers.Clear();

            var readData = reader.ReadBytes(Length);
            var numberOfPhoneNumbers = BitConverter.ToInt16(readData.Take(2).Reverse().ToArray(), 0);
            var offset = new List<int>();
            int i = 0;
            int fromByte = 2;
            while (i < numberOfPhoneNumbers)
            {
                offset.Add(BitConverter.ToInt32(readData.Skip(fromByte).Take(4).Reverse().ToArray(), 0));
                i++;
                fromByte += 4;
            }

            foreach (var from in offset)
            {
                using (var memoryStream = new MemoryStream(readData, from, readData.Length - from))
                using (var ms = new BinaryReaderString(memoryStream))
                {
                    PhoneNumberOptions phoneNumberOption = new PhoneNumberOptions();
                    phoneNumberOption.Deserialize(ms);
                    this.PhoneNumbers.Add(phoneNumberOption);
                }
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((short)this.PhoneNumbers.Count);
            // The offset table takes 2 + 4 bytes per number, and records follow at 5-byte steps.
            // Two numbers give offsets 10 and 15.
            var toNextElement = 2 + this.PhoneNumbers.Count * 4;
            foreach (var phoneNumber in this.PhoneNumbers)
            {
                writer.Write(toNextElement);
                toNextElement += PhoneNumberOptions.PhoneNumberBinarySize;
            }

            foreach (var phoneNumberOption in this.PhoneNumbers)
            {
                phoneNumberOption.Serialize(writer);
            }
        }

        /// <summary>
        /// Deserialize and Serialize use the same five single-byte fields in the same order, which
        /// PhoneNumberBinarySize must match for the offsets above to line up.
        /// </summary>
        public class PhoneNumberOptions
        {
            public static readonly int PhoneNumberBinarySize = 5;

            public byte Something1 { get; set; }
            public byte Something2 { get; set; }
            public byte Something3 { get; set; }
            public byte Something4 { get; set; }
            public byte OutputId { get; set; }

            public void Deserialize(BinaryReader reader)
            {
                Something1 = reader.ReadByte();
                Something2 = reader.ReadByte();
                Something3 = reader.ReadByte();
                Something4 = reader.ReadByte();
                OutputId = reader.ReadByte();
            }

            public void Serialize(BinaryWriter writer)
            {
                writer.Write(Something1);
                writer.Write(Something2);
                writer.Write(Something3);
                writer.Write(Something4);
                writer.Write(OutputId);
            }
        }
    }

    public class TransmitterWiredInputInterlockingViolations : DtaParamInPoolIntData
    {
        public TransmitterWiredInputInterlockingViolations(int length)
            : base(24, length)
        {
        }
    }

    public class TransmitterWiredInputInterlockingPeriod : DtaParamInPoolIntData
    {
        public TransmitterWiredInputInterlockingPeriod(int length)
            : base(25, length)
        {
        }
    }

    /// <summary>
    /// WordParam built with 0, exposing a shared default value for the dial tone.
    /// </summary>
    public class TransmitterGenerateDialtone : WordParam
    {
        public static ushort DefaultValue { get; private set; }

        public TransmitterGenerateDialtone()
            : base(0)
        {
            // DefaultValue is static and is only set when an instance is constructed, so it reads
            // 0 until the first TransmitterGenerateDialtone exists.
            DefaultValue = 440;
        }
    }

    /// <summary>
    /// WordParam built with 2 and no extra members or starting value.
    /// </summary>
    public class TransmitterSleepWhenBatteryVoltageLessThan : WordParam
    {
        public TransmitterSleepWhenBatteryVoltageLessThan()
            : base(2)
        {
        }
    }

}
