/*
 * Binds a numbered SMS message text to one Str32Param slot in two blocks of 32, 5 to 36 and 169 to
 * 200, 64 slots in all; each message starts as an empty string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public  class TalrolorSmsMessage : Str32Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock {StartIndex = 5, EndIndex = 36},   // 32
                    new MemoryBlock {StartIndex = 169, EndIndex = 200}, // 32
                };
            }
        }

        public TalrolorSmsMessage(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = "";
        }
    }
}
