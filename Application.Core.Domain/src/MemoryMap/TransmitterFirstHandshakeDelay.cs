/*
 * Dword parameter with base argument 30; DefaultValue reads 0 until the first instance is built,
 * then 50.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterFirstHandshakeDelay : DwordParam
    {
        public static uint DefaultValue { get; private set; }
        public TransmitterFirstHandshakeDelay()
            : base(30)
        {
            DefaultValue = 50;
        }
    }
}
