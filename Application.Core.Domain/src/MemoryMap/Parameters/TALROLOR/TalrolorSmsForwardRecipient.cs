/*
 * Binds a numbered forward recipient to one Str16Param slot in two single-slot blocks, 5 and 7;
 * the sender class takes 6 and 8, so recipient and sender slots alternate, and Value keeps the
 * base default.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSmsForwardRecipient : Str16Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock {StartIndex = 5, EndIndex = 5},
                    new MemoryBlock {StartIndex = 7, EndIndex = 7},
                };
            }
        }

        public TalrolorSmsForwardRecipient(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
        }
    }
}
