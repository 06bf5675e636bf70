/*
 * Watchdog options parameter that takes -1 from its base, then sets Index from
 * MemoryBlock.GetIndexInMemoryBlock using this object, its three single-slot blocks and the given
 * number, and starts Value at 0.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterWatchdogOptionsParam : WatchdogOptionsParam
    {
        public TransmitterWatchdogOptionsParam(int number)
            : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
        }

        /// <summary>
        /// Each read builds a new array holding blocks 12, 13 and 71, so two reads never return the
        /// same array instance.
        /// </summary>
        public override MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock() {StartIndex = 12, EndIndex = 12}, new MemoryBlock() {StartIndex = 13, EndIndex = 13},
                    new MemoryBlock() {StartIndex = 71, EndIndex = 71},
                };
            }
        }
    }
}
