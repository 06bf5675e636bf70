using Application.Core.Domain.WirelessDevices;
using System;

namespace Application.Core.Domain.Outputs
{
    /// <summary>
    /// A TALROLOR output that is backed by a wireless device.
    /// </summary>
    public interface ITalrolorWirelessOutput : ITalrolorOutput, IOutput, ICloneable
    {
        WirelessDevice WirelessDevice { get; set; }
    }
}
