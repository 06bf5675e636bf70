/*
 * Binds a numbered wireless output name to one Str32Param slot in the single block 85 to 92, eight
 * slots, grouped as DevicesWithZone; Value keeps the base default.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWirelessOutputName : Str32Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock { StartIndex = 85, EndIndex = 92 }, // 8
                };
            }
        }

        public TalrolorWirelessOutputName(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
