/*
 * Phone-number options parameter built on TransmitterDtmfPhoneNumberOptions with base argument 32
 * and nothing added.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter.CustomParams;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterFirstDtmfPhoneNumberOptions : TransmitterDtmfPhoneNumberOptions
    {
        public TransmitterFirstDtmfPhoneNumberOptions()
            : base(32)
        {
        }
    }
}
