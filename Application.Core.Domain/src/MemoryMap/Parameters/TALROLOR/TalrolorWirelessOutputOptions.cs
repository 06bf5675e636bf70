/*
 * Holds the options of one numbered wireless output as a DwordParam in the block 152 to 159, eight
 * slots, starting at zero and grouped as DevicesWithZone; its partition bits work the same way as
 * those of the input options class.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWirelessOutputOptions : DwordParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock { StartIndex = 152, EndIndex = 159 }, // 8
                };
            }
        }
        public TalrolorWirelessOutputOptions(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }

        public bool GetPartition(int number)
        {
            // The shift count wraps modulo 32, so number 32 addresses bit 0 again.
            return ((int)Value & (1 << number)) != 0;
        }

        public void SetPartition(int number, bool value)
        {
            Value = (uint)(value ? (int)Value | (1 << number) : (int)Value & ~(1 << number));
        }
    }
}
