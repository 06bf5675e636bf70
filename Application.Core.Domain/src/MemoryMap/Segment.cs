/*
 * Unsigned start/end pair whose Length is End minus Start, clamped to zero when reversed.
 */
namespace Application.Core.Domain.MemoryMap
{
    public class Segment
    {
        public uint Start { get; set; }
        public uint End { get; set; }

        public Segment(uint start,uint end)
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// Start 10, End 15 gives 5; Start 15, End 10 gives 0 instead of a wrapped uint.
        /// </summary>
        public uint Length
        {
            get
            {
                if (Start > End)
                {
                    return 0;
                }

                return End - Start;
            }
        }

    }
}
