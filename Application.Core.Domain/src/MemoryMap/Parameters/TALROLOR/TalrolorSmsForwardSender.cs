/*
 * Binds a numbered forward sender to one Str16Param slot in two single-slot blocks, 6 and 8, each
 * just after a recipient slot at 5 and 7; Value keeps the base default.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSmsForwardSender : Str16Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock {StartIndex = 6, EndIndex = 6},
                    new MemoryBlock {StartIndex = 8, EndIndex = 8},
                };
            }
        }

        public TalrolorSmsForwardSender(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
        }
    }
}
