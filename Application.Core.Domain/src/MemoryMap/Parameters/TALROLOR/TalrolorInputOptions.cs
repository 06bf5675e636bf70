/*
 * Packs the settings of one numbered input into a 32-bit DwordParam: bits 27 to 31 hold named
 * flags and the lower bits are per-partition switches read and written by number. The slot comes
 * from four blocks, 42 to 48, 80 to 88, 134 to 149 and 211 to 242, 64 slots in all. Each setter
 * rewrites Value with only its own bit changed, so the other flags and partitions survive.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorInputOptions : DwordParam, IBlockedIndexesParam
    {
        /// <summary>
        /// Bit 27; IsDisabled returns true when this bit is set.
        /// </summary>
        private const uint EnableMask = 0x08000000;
        private const uint ChimeMask = 0x10000000;
        private const uint IgnoreDuringArmingMask = 0x40000000;
        private const uint AlarmAfterTimeForExitMask = 0x80000000;
        private const uint InterlockingAfterTimeForExitMask = 0x20000000;

        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock {StartIndex = 42, EndIndex = 48}, // 7
                    new MemoryBlock {StartIndex = 80, EndIndex = 88}, // 9
                    new MemoryBlock {StartIndex = 134, EndIndex = 149}, // 16
                    new MemoryBlock {StartIndex = 211, EndIndex = 242}, //32
                };
            }
        }

        public bool IsDisabled
        {
            get { return (Value & EnableMask) != 0; }
            set { Value = value ? Value | EnableMask : Value & ~EnableMask; }
        }

        public bool IsChime
        {
            get { return (Value & ChimeMask) != 0; }
            set { Value = value ? Value | ChimeMask : Value & ~ChimeMask; }
        }

        public bool IsIgnoreDuringArming
        {
            get { return (Value & IgnoreDuringArmingMask) != 0; }
            set { Value = value ? Value | IgnoreDuringArmingMask : Value & ~IgnoreDuringArmingMask; }
        }

        public bool IsAlarmAfterTimeForExit
        {
            get { return (Value & AlarmAfterTimeForExitMask) != 0; }
            set { Value = value ? Value | AlarmAfterTimeForExitMask : Value & ~AlarmAfterTimeForExitMask; }
        }

        public bool IsInterlockingAfterTimeForExit
        {
            get { return (Value & InterlockingAfterTimeForExitMask) != 0; }
            set { Value = value ? Value | InterlockingAfterTimeForExitMask : Value & ~InterlockingAfterTimeForExitMask; }
        }

        public bool GetPartition(int number)
        {
            // Tests one bit of Value; C# takes the shift count modulo 32, so number 32 reads bit
            // 0, and numbers 27 to 31 read the flag bits above.
            return ((int) Value & (1 << number)) != 0;
        }

        public void SetPartition(int number, bool value)
        {
            // Sets or clears one bit through int arithmetic; number 31 touches the sign bit, and
            // the cast back to uint keeps the same 32 bits in an unchecked context.
            Value = (uint) (value ? (int) Value | (1 << number) : (int) Value & ~(1 << number));
        }

        public TalrolorInputOptions(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
