/*
 * Dword parameter with base argument 1, read and written one bit per index through the base
 * GetMask and SetMask.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterNOInput : DwordParam
    {
        public TransmitterNOInput()
            : base(1)
        {
        }

        /// <summary>
        /// The shift uses int, so only the low five bits of index count: 31 gives bit 0x80000000
        /// and 32 wraps to bit 0.
        /// </summary>
        public bool Get(int index)
        {
            return GetMask((uint)(1 << index));
        }
        public void Set(int index, bool value)
        {
            SetMask((uint)(1 << index), value);
        }
    }
}
