/*
 * Dword parameter passing 24 to its base constructor; it keeps whatever Value the base gives it.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterConectionAttemptsBeforeSwichingToServerBackup : DwordParam
    {
        public TransmitterConectionAttemptsBeforeSwichingToServerBackup()
            : base(24)
        {
        }
    }
}
