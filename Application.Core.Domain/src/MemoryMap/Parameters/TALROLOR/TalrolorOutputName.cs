/*
 * Binds a numbered output name to one Str32Param slot in two blocks, three slots at 38 to 40 and
 * one at 52, four in all; each name starts as an empty string and is grouped as DevicesWithZone.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorOutputName : Str32Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock { StartIndex = 38, EndIndex = 40 }, // 3
                    new MemoryBlock { StartIndex = 52, EndIndex = 52 }  // 1
                };
            }
        }

        public TalrolorOutputName(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = "";
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
