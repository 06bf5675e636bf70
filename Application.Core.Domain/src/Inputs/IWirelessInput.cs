using Application.Core.Domain.WirelessDevices;
using System;

namespace Application.Core.Domain.Inputs
{
    /// <summary>
    /// A TALROLOR input backed by a wireless device, with options specific to wireless zones.
    /// </summary>
    public interface IWirelessInput : ITalrolorInput, IInput, ICloneable
    {
        WirelessDevice WirelessDevice { get; set; }
        bool SignalAlarmWithLED { get; set; }
        bool VeryFrequentAlarms { get; set; }
        int ExternalWiredDetector { get; set; }
    }
}
