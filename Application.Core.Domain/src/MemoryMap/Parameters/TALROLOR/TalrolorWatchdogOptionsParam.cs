/*
 * Supplies WatchdogOptionsParam with three blocks, 15 to 16, 169 and 263, four slots in all, and
 * passes number straight to the base constructor; the timeout class uses blocks of the same sizes
 * at 13 to 14, 168 and 262.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWatchdogOptionsParam : WatchdogOptionsParam
    {
        public override MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock { StartIndex = 15, EndIndex = 16 },   // 2
                    new MemoryBlock { StartIndex = 169, EndIndex = 169 }, // 1
                    new MemoryBlock { StartIndex = 263, EndIndex = 263 } // 1
                };
            }
        }

        public TalrolorWatchdogOptionsParam(int number) : base(number)
        { }
    }
}
