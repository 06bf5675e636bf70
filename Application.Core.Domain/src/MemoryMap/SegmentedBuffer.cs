using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Domain.MemoryMap
{
    /// <summary>
    /// Holds one memory page as a byte array starting at device address Start, plus the address
    /// ranges within it not yet written. FreeRanges use absolute addresses, half-open [Start, End).
    /// </summary>
    public class SegmentedBuffer
    {
        public uint Start { get; set; }
        public byte[] Bytes { get; set; }
        public List<Segment> FreeRanges { get; set; }
        
        public SegmentedBuffer(uint start, uint pageSize)
        {
            Start = start;
           
            // Unwritten bytes read as 0xFF, so a page that was never filled serialises as all
            // 0xFF.
            Bytes = new byte[pageSize];
            for (int i = 0; i < pageSize; i++)
            {
                Bytes[i] = 0xFF;
            }

            FreeRanges = new List<Segment>
            {
                new Segment(start, start + pageSize)
            };
        }
        
        /// <summary>
        /// Длина буфера.
        /// </summary>
        public uint Length => (uint) Bytes.Length;

        /// <summary>
        /// Адрес конца буфера.
        /// </summary>
        public uint End => Start + Length;

        /// <summary>
        /// Буфер заполнен полностью.
        /// </summary>
        public bool IsFull => FreeRanges.Count == 0;
        
        /// <summary>
        /// Буфер полностью пустой.
        /// </summary>
        public bool IsEmpty => (FreeRanges.Count == 1 &&
                                FreeRanges[0].Start == Start &&
                                FreeRanges[0].End == Start + Bytes.Length);


        /// <summary>
        /// Copies the part of data that overlaps this page and marks that address span as used.
        /// Bytes outside [Start, End) are dropped. Example: Start=100, Length=16, start=96, 8
        /// bytes: data[4..7] go to Bytes[0..3].
        /// </summary>
        public void FillBytes(uint start, byte[] data)
        {
            Segment newFreeRange = null;

            uint length = (uint)data.Length;
            uint end = start + length;
            
            // Skip the copy entirely when the span does not overlap the page.
            if (start < Start + Length && end > Start)
            {
                var leftIncluded = (start > Start);

                // Start of the real data segment in the provided data array
                // We need this segment only if start < Start
                var dataStartInProvidedArray = (uint)(leftIncluded ? 0 : Start - start);
                
                // Start of the data segment in this SegmentedBuffer
                uint dataStart = (uint) (leftIncluded ? (start - Start) : 0);
                // Clamp so the copy never runs past the end of Bytes.
                var dataLength = length - dataStartInProvidedArray;
                if (dataLength > Length - dataStart)
                    dataLength = Length - dataStart;
                    
                for (uint i = 0; i < dataLength; i++)
                {
                    Bytes[dataStart++] = data[dataStartInProvidedArray++];
                }
            }
            
            // Each free range that overlaps [start, end) is trimmed, split or emptied. Ranges are
            // edited in place, so no item is removed during the loop.
            foreach (var range in FreeRanges)
            {
                if (start < range.End && end > range.Start)
                {
                    var leftIncluded = (start > range.Start);
                    var rightIncluded = (end < range.End);
                    
                    // Bit 0 means part of the range remains on the left, bit 1 means part remains
                    // on the right.
                    switch ((leftIncluded ? 1 : 0) + (rightIncluded ? 2 : 0))
                    {
                        // Left and right ranges are outside
                        case 0:
                            // A fully covered range is marked (0,0) and dropped after the loop,
                            // since removing it inside the foreach would invalidate the
                            // enumerator.
                            range.End = range.Start = 0; // will be deleted then
                            break;
                        // Right range is outside
                        case 1:
                            range.End = start;
                            break;
                        // Left range is outside
                        case 2:
                            range.Start = end;
                            break;
                        // Both ranges are used
                        case 3:
                            // Written data falls strictly inside the range: the left part stays in
                            // this range and the right part becomes a new range. Only one split is
                            // kept per call, so this relies on at most one range containing the
                            // whole span.
                            newFreeRange = new Segment(end, range.End);
                            range.End = start;
                            break;
                        default:
                            break;
                    }
                }
            }
            
            // Removes ranges marked in case 0. A genuine free range [0,0) cannot exist, so the
            // marker is unambiguous.
            FreeRanges.RemoveAll(x => x.Start == 0 && x.End == 0);
            
            // Add new range from splitted range
            if (newFreeRange != null)
                FreeRanges.Add(newFreeRange);
        }
    }
}
