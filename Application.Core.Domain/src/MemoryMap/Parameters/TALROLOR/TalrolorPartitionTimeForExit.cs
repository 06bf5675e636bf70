/*
 * Per-partition exit time dword located through two memory blocks, slots 55 to 56 and 244 to 249,
 * starting at 60.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPartitionTimeForExit : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks => new []
        {
            new MemoryBlock { StartIndex = 55, EndIndex = 56 },
            new MemoryBlock { StartIndex = 244, EndIndex = 249 }
        };

        public TalrolorPartitionTimeForExit(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            // Index replaces the WrongIndex passed to the base; no Group is assigned here.
            Value = 60;
        }
    }
}
