/*
 * Dword parameter with base argument 31; DefaultValue reads 0 until the first instance is built,
 * then 50.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterSecondHandshakeDelay : DwordParam
    {
        public static uint DefaultValue { get; private set; }
        public TransmitterSecondHandshakeDelay()
            : base(31)
        {
            DefaultValue = 50;
        }
    }
}
