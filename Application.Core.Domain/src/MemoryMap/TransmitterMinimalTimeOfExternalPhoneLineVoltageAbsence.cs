/*
 * Dword parameter passing 27 to its base constructor; it keeps whatever Value the base gives it.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterMinimalTimeOfExternalPhoneLineVoltageAbsence :DwordParam
    {
        public TransmitterMinimalTimeOfExternalPhoneLineVoltageAbsence()
            : base(27)
        { }
    }
}
