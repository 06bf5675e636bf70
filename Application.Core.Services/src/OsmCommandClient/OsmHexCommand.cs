/*
 * Mutable value type holding one command byte, two uint bounds and its data bytes.
 */
namespace Application.Core.Services.OsmCommandClient
{
    public struct OsmHexCommand
    {
        public byte command;

        public uint iBegin;

        public uint iEnd;

        /// <summary>
        /// Copies of the struct share this array, because arrays are reference types.
        /// </summary>
        public byte[] bytes;
    }
}
