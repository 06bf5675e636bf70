/*
 * Binds a numbered GSM phone number entry to one Str16Param slot in the single block 14 to 18.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorAuthorizedGsmPhoneNumbers : Str16Param, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[] { new MemoryBlock { StartIndex = 14, EndIndex = 18 } }; // 5
            }
        }

        public TalrolorAuthorizedGsmPhoneNumbers(int number) : base(-1)
        {
            // Index is set here from the block lookup, replacing the -1 given to the base
            // constructor.
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
        }
    }
}
