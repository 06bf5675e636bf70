/*
 * ByteParam with base argument 4 that packs five serial-port options into bits 0x01 to 0x10 of its
 * byte Value. Four flags read true when their bit is set; the retransmit flag is inverted and
 * reads true when its bit is clear. Every setter changes only its own bit and leaves the rest of
 * the byte as it was.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterRs232Options : ByteParam
    {
        /// <summary>
        /// These masks are public constants, so other code can test or build raw option bytes with
        /// the same bit layout.
        /// </summary>
        public const byte DisableDataReceivingMask = 0x01;
        public const byte DisableDataSendingMask = 0x02;
        public const byte Rs232BufferFlushingAfterReceivingAsciiCharacterMask = 0x04;
        public const byte DontRetransmitTestMessageToServerMask = 0x08;
        public const byte HalfDuplexModeMask = 0x10;

        public TransmitterRs232Options()
            : base(4)
        {

        }
        public bool IsDisableDataReceiving
        {
            get { return (Value & DisableDataReceivingMask) != 0; }
            // Byte operands are promoted to int and ~mask yields an int with high bits set, so the
            // result is cast back to byte; 0x0F with false gives 0x0D.
            set { Value = (byte)(value ? Value | DisableDataReceivingMask : Value & ~DisableDataReceivingMask); }
        }
        public bool IsDisableDataSending
        {
            get { return (Value & DisableDataSendingMask) != 0; }
            set { Value = (byte)(value ? Value | DisableDataSendingMask : Value & ~DisableDataSendingMask); }
        }
        public bool IsHalfDuplexMode
        {
            get { return (Value & HalfDuplexModeMask) != 0; }
            set { Value = (byte)(value ? Value | HalfDuplexModeMask : Value & ~HalfDuplexModeMask); }
        }

        public bool IsRetransmitTestMessageToServer
        {
            // True when bit 0x08 is clear.
            get { return (Value & DontRetransmitTestMessageToServerMask) == 0; }
            set
            {
                // Logic is reversed: true clears bit 0x08 and false sets it, so 0x0A with true
                // becomes 0x02.
                Value = (byte)(value ? Value & ~DontRetransmitTestMessageToServerMask : Value | DontRetransmitTestMessageToServerMask);
            }
        }

        public bool IsRs232BufferFlushingAfterReceivingAsciiCharacter
        {
            get { return (Value & Rs232BufferFlushingAfterReceivingAsciiCharacterMask) != 0; }
            set
            {
                Value = (byte)(value ? Value | Rs232BufferFlushingAfterReceivingAsciiCharacterMask : Value & ~Rs232BufferFlushingAfterReceivingAsciiCharacterMask);
            }
        }
    }
}
