/*
 * Binds a numbered input name to one Str32Param slot in two blocks of 32, 53 to 84 and 134 to 165,
 * 64 slots in all; each name starts as an empty string and is grouped as DevicesWithZone.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorInputName : Str32Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock { StartIndex = 53, EndIndex = 84 },  // 32
                    new MemoryBlock { StartIndex = 134, EndIndex = 165 } // 32
                };
            }
        }

        public TalrolorInputName(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = "";
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
