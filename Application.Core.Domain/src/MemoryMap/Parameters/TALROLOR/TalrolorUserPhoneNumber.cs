using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Resources;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    /// <summary>
    /// Ten numbers fill slots 22 to 31. These are the same slots TalrolorSmsPhoneNumber uses, so changes
    /// to either class affect both.
    /// </summary>
    public class TalrolorUserPhoneNumber : Str16Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[] { new MemoryBlock { StartIndex = 22, EndIndex = 31 } }; // 10
            }
        }

        public TalrolorUserPhoneNumber(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
        }
    }
}
