/*
 * Binds a numbered watchdog timeout to one DwordParam slot in three blocks, 13 to 14, 168 and 262,
 * four slots in all; each block ends just before a watchdog options block at 15, 169 and 263.
 * Value starts at zero.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWatchdogTimeoutParam : DwordParam, IBlockedIndexesParam
    {
        public uint Default;
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock { StartIndex = 13, EndIndex = 14 },   // 2
                    new MemoryBlock { StartIndex = 168, EndIndex = 168 }, // 1
                    new MemoryBlock { StartIndex = 262, EndIndex = 262 }  // 1
                };
            }
        }

        public TalrolorWatchdogTimeoutParam(int number) : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
        }
    }
}
