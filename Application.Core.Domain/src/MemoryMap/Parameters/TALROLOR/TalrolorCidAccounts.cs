using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorCidAcn0 : WordParam
    {
        public TalrolorCidAcn0() : base(3)
        {
        }
    }

    /// <summary>
    /// One of several account parameters whose index is looked up inside the block 4..11 by number,
    /// rather than fixed like TalrolorCidAcn0 at index 3.
    /// </summary>
    public class TalrolorCidAcn : WordParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks => new MemoryBlock[] { new MemoryBlock { StartIndex = 4, EndIndex = 11 } };

        /// <summary>
        /// The base gets -1 as a placeholder; the real index is computed right after from the
        /// memory block.
        /// </summary>
        public TalrolorCidAcn(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
        }
    }
}
