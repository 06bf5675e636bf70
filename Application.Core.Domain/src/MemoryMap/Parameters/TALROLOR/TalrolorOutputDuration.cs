/*
 * Per-output duration dword whose slot is looked up from a number across two memory blocks and
 * which starts at 0.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorOutputDuration : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks => new[]
        {
            new MemoryBlock { StartIndex = 52, EndIndex = 54 },
            new MemoryBlock { StartIndex = 285, EndIndex = 285 }
        };

        public TalrolorOutputDuration(int number)
            : base(WrongIndex)
        {
            // The base first gets WrongIndex; Index is then replaced by the lookup result, so the
            // block ranges decide the slot.
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
