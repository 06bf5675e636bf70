/*
 * Binds a numbered partition name to one Str16Param slot in two blocks, 20 to 21 and 37 to 42,
 * eight slots in all; the phone number lists and Ethernet entries in this folder occupy the
 * indices in between.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Resources;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPartitionName : Str16Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock { StartIndex = 20, EndIndex = 21 }, // 2
                    new MemoryBlock { StartIndex = 37, EndIndex = 42 }  // 6
                };
            }
        }

        public TalrolorPartitionName(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
        }
    }
}
