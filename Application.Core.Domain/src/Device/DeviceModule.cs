using System.ComponentModel;

namespace Application.Core.Domain.Device
{
    /// <summary>
    /// Members are implicitly numbered from 0 in this order, so inserting one renumbers the ones
    /// after it.
    /// </summary>
    public enum DeviceModule
    {
        [Description("Modem")]
        GSM_MODEM,      // Platform B: Cellular modem 
        [Description("Wifi")]
        WIFI_MODEM,     // Platform C: espressif modem 
        [Description("Ethernet")]
        ETH_PHY,        // Platform C: ethernet phy 
        [Description("RF433")]
        RADIO_433,      // Platform C: 433 radio with wireless devices (like alarm accessories, ext siren, etc.)
        [Description("RF868")]
        RADIO_868,      // Platform C: 868 radio with wireless devices (like alarm accessories, ext siren, etc.)
        [Description("SmartHome")]
        SMART_HOME,     // Platform C: drivers for smart home devices (light switches, gate controllers, etc.)
        MIPSTN,         // PSTN modem extension module
        MIDEDICATED,    // dedicated modem extension module
    }
}
