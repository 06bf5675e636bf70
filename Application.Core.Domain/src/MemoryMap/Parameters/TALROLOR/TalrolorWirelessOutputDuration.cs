/*
 * Per-output wireless duration dword placed through a single memory block, slots 160 to 167, and
 * starting at 0.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWirelessOutputDuration : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        public static uint Default = 0;

        public MemoryBlock[] MemoryBlocks => new[]
        {
            new MemoryBlock { StartIndex = 160, EndIndex = 167 }
        };

        public TalrolorWirelessOutputDuration(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            // Starts at 0, the same as the public Default, which the constructor does not read.
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
