/*
 * Lets a device model supply its own display name for a given output.
 */
using Application.Core.Domain.Outputs;

namespace Application.Core.Domain.Device
{
    public interface IOutputFormattingDevice
    {
        string FormatOutputName(IOutput output);
    }
}
