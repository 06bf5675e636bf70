/*
 * Base for the ActiveTrack models: it adds a default output-name format to Device.
 */
using Application.Core.Domain.Outputs;
using Application.Core.Resources;

namespace Application.Core.Domain.Device
{
    public abstract class AtDevice : Device, IOutputFormattingDevice
    {
        public virtual string FormatOutputName(IOutput output)
        {
            // A null output or an Id of 0 gives "OUT1", and an Id of 2 gives "OUT3"; the result is
            // inserted into the resource template.
            return string.Format(Resource.OutputDefaultNameTemplate, $"OUT{(output?.Id ?? 0) + 1}");
        }
    }
}
