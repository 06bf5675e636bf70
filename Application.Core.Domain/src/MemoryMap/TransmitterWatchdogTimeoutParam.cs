/*
 * Dword watchdog timeout parameter that takes -1 from its base, then sets Index from
 * MemoryBlock.GetIndexInMemoryBlock using this object, its blocks and the given number, and starts
 * Value at 0.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterWatchdogTimeoutParam : DwordParam , IBlockedIndexesParam
    {
        /// <summary>
        /// Public instance field left at 0 by this constructor; nothing here reads it.
        /// </summary>
        public uint Default;

        public TransmitterWatchdogTimeoutParam(int number)
            : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
        }

        /// <summary>
        /// Each read builds a new array of single-slot blocks 10, 11 and 70, so two reads never
        /// return the same array instance.
        /// </summary>
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock() {StartIndex = 10, EndIndex = 10},
                    new MemoryBlock() {StartIndex = 11, EndIndex = 11},
                    new MemoryBlock() {StartIndex = 70, EndIndex = 70},
                };
            }
        }
    }
}
