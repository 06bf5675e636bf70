/*
 * Holds a Bluetooth device's name and address. ToString returns only the name, so list controls
 * display that.
 */
namespace VALNOTEC.Config.Two.Android.Models
{
    public class BluetoothDeviceBaseInfo
    {
        public string Name { get; set; }
        public string Address { get; set; }

        public BluetoothDeviceBaseInfo()
        {
            Name = "";
            Address = "00:00:00:00:00:00";
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
