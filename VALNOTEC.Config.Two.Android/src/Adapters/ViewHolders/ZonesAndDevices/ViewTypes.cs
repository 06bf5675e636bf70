namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices
{
    /// <summary>
    /// View type ids of ZonesAndDevicesObservableAdapter, shared by GetItemViewType,
    /// CreateViewHolder and GetItemLayoutId; the same numbers as ZonesAndDevicesAdapter's indexes.
    /// </summary>
    public static class ViewTypes
    {
        public const int RemoteController = 1;
        public const int SmartTag = 2;
        public const int WiredInput = 3;
        public const int WiredOutput = 4;
        public const int WirelessInput = 5;
        public const int WirelessKeypad = 6;
        public const int WirelessOutput = 7;
    }
}
