/*
 * Dword parameter passing 25 to its base and starting Value at the shared read-only Default of 1.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterConectionAttemptsBeforeSwichingToServerPrimary : DwordParam
    {
        public static readonly uint Default = 1;
        public TransmitterConectionAttemptsBeforeSwichingToServerPrimary()
            : base(25)
        {
            Value = Default;
        }
    }
}
