/*
 * Maps a device number to a byte parameter whose memory index comes from four index ranges rather
 * than being fixed. The constructor passes the new instance, the ranges from MemoryBlocks and the
 * number to MemoryBlock.GetIndexInMemoryBlock and stores the result as Index. It then starts Value
 * at 0 and places the parameter in the devices-with-zone group.
 */
using System;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorInputInterlockingDisruptions : ByteParam, IBlockedIndexesParam
    {
        /// <summary>
        /// Default is exposed as a static value; the constructor starts Value at 0, not at Default.
        /// </summary>
        public static readonly byte Default = 10; 
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock
                    {
                        StartIndex = 14,
                        EndIndex = 20
                    },
                    new MemoryBlock
                    {
                        StartIndex = 42,
                        EndIndex = 50
                    },
                    new MemoryBlock
                    {
                        StartIndex = 122,
                        EndIndex = 137
                    },
                    new MemoryBlock
                    {
                        StartIndex = 221,
                        EndIndex = 252
                    }
                };
            }
        }

        public TalrolorInputInterlockingDisruptions(int number)
            : base(-1)
        {
            // MemoryBlocks returns a new array on each read, so the index lookup always sees
            // exactly the four ranges listed above.
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
