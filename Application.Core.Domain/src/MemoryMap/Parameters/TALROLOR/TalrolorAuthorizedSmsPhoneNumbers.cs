/*
 * Binds a numbered SMS phone number entry to one Str16Param slot in the block 9 to 13, just before
 * the GSM list's 14 to 18.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorAuthorizedSmsPhoneNumbers : Str16Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[] { new MemoryBlock { StartIndex = 9, EndIndex = 13 } }; // 5
            }
        }

        public TalrolorAuthorizedSmsPhoneNumbers(int number) : base(-1)
        {
            // Index comes from the block lookup, replacing the -1 given to the base constructor.
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
        }
    }
}
