/*
 * Per-output option word located through two memory blocks. Bit 31 marks the output disabled, and
 * any bit addressed by number serves as a per-partition switch; all bits start cleared.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorOutputOptions : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        private const uint DisabledMask = 0x80000000;

        public MemoryBlock[] MemoryBlocks => new []
        {
            new MemoryBlock { StartIndex = 49, EndIndex = 51 },
            new MemoryBlock { StartIndex = 284, EndIndex = 284 }
        };

        public bool IsDisabled
        {
            get { return (Value & DisabledMask) != 0; }
            set { Value = (value ? (Value | DisabledMask) : (Value & ~DisabledMask)); }
        }

        public TalrolorOutputOptions(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }

        public bool GetPartition(int number)
        {
            // C# takes an int shift count modulo 32, so number 32 tests bit 0, and number 31 tests
            // the same bit as IsDisabled.
            return ((Value & (1 << number)) != 0);
        }

        public void SetPartition(int number, bool value)
        {
            // Example: with Value 0, SetPartition(2, true) gives 4 and SetPartition(2, false)
            // clears it again; other bits are kept.
            Value = (uint)(value ? (Value | (1 << number)) : (Value & ~(1 << number)));
        }
    }
}
