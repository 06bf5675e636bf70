/*
 * Per-input sensitivity dword whose slot is looked up from an input number across two memory
 * blocks, slots 28 to 34 and slot 283.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorInputSensitivity : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks => new []
        {
            new MemoryBlock { StartIndex = 28, EndIndex = 34 },
            new MemoryBlock { StartIndex = 283, EndIndex = 283 }
        };

        public TalrolorInputSensitivity(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            // Every new instance starts at 40, whichever block its number falls in.
            Value = 40;
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
