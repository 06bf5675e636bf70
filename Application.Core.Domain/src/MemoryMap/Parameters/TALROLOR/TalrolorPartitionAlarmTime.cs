/*
 * Per-partition alarm time dword located through two memory blocks, slots 59 to 60 and 256 to 261,
 * starting at 30.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPartitionAlarmTime : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks => new []
        {
            new MemoryBlock { StartIndex = 59, EndIndex = 60 },
            new MemoryBlock { StartIndex = 256, EndIndex = 261 }
        };

        public TalrolorPartitionAlarmTime(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            // Group is not assigned here, unlike the input and output parameters, so it stays as
            // the base leaves it.
            Value = 30;
        }
    }
}
