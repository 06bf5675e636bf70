/*
 * Declares two fixed-slot DataParams for the chirp signal, the duration at slot 89 and the delay
 * between signals at slot 90, with no starting Value assigned.
 */
namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    using Application.Core.Domain.MemoryMap.Params;
    using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

    public class TalrolorChirpOptionsSignalDuration : ParamTypes.DataParam
    {
        public TalrolorChirpOptionsSignalDuration()
            : base(89)
        { }
    }

    public class TalrolorChirpOptionsDelayBetweenSignals : ParamTypes.DataParam
    {
        public TalrolorChirpOptionsDelayBetweenSignals()
            : base(90)
        { }
    }
}
