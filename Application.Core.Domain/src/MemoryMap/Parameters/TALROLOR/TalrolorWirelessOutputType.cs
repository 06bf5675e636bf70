/*
 * Maps a wireless output number to a byte parameter indexed inside a single memory range. The
 * constructor uses MemoryBlock.GetIndexInMemoryBlock to pick Index, starts Value at 0 and places
 * the parameter in the devices-with-zone group.
 */
using System;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorWirelessOutputType : ByteParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock
                    {
                        StartIndex = 139,
                        EndIndex = 146
                    }
                };
            }
        }

        public TalrolorWirelessOutputType(int number)
            : base(-1)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
