/*
 * Capability holding an array of UniversalValue functions for extra buttons.
 */
using Application.Core.Utils;

namespace Application.Core.Domain.WirelessDevices
{
    public interface IRemoteWithExtraButtons
    {
        UniversalValue[] ExtraButtonsFunctions { get; set; }
    }
}
