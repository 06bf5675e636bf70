namespace Application.Core.MvvmApp.Models.MenuModels
{
    public enum MenuItemType
    {
        /// <summary>
        /// Separator and Header are negative so they stay apart from the real pages, which count up
        /// from zero.
        /// </summary>
        Separator = -2,
        Header = -1,
        /// <summary>
        /// NotSet is zero, the default for an unassigned menu item.
        /// </summary>
        NotSet,

        //Panel summary
        Summary,
        //Panel options
        ControlPanelSettings,
        //Panel content        
        Partitions,
        ZonesAndDevices,
        Users,
        //SMS
        SmsSettings,
        //Connection channels
        ConnectionChannels,
        Ethernet,
        WiFi,
        CellularNetwork,
        SmsMode,
        TcpIpMonitoring,
        SmsMonitoring,
        //Events and callbacks
        EventsModifiers,
        SmartDevices,
        //Transmitter
        TransmitterSettings,
        Rs232,
        PhoneLine,
        //Devices
        InputsOutputs,
        //Advanced
        MonitoringAdvanced
    }
}
