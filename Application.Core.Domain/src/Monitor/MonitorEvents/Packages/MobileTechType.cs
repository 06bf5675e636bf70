using System.ComponentModel;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    /// <summary>
    /// SIGNAL_NONE has an empty Description, so nothing is displayed for it.
    /// </summary>
    public enum MobileTechType
    {
        [Description("")]
        SIGNAL_NONE = 0,          // Nie wykryto modułu GSM, ew. informacje nie mogą zostać zczytane
        [Description("Signal2GInfo")]
        SIGNAL_2G = 1,            // Sieci 2G
        [Description("Signal3GInfo")]
        SIGNAL_3G = 2,            // Sieci 3G i 3G+
        [Description("SignalLTEInfo")]
        SIGNAL_LTE = 3,            // Sieci 4G LTE
    };
}
