/*
 * Maps an output number to a byte parameter whose memory index comes from two ranges, using
 * MemoryBlock.GetIndexInMemoryBlock in the constructor. Value starts at 0, and the parameter is
 * grouped with devices that have zones.
 */
using System;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorOutputType : ByteParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock
                    {
                        // The second range starts and ends at the same index, so it covers a
                        // single position.
                        StartIndex = 21,
                        EndIndex = 23
                    },
                    new MemoryBlock
                    {
                        StartIndex = 138,
                        EndIndex = 138
                    }
                };
            }
        }

        public TalrolorOutputType(int number)
            : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
