/*
 * Collects Bluetooth devices found during a discovery scan into a list shared with the screen that
 * shows them. Each ActionFound broadcast carries one device, and any device not already bonded
 * becomes a name-and-address entry in the list passed to the constructor.
 */
using Android.Bluetooth;
using Android.Content;
using VALNOTEC.Config.Two.Android.Models;
using Application.Core.MvvmApp.Models.ListModels;

namespace VALNOTEC.Config.Two.Android.Bluetooth
{
    public class DeviceDiscoveredReceiver : BroadcastReceiver
    {
        private readonly ComboBoxListItemModel _ports;
        
        public DeviceDiscoveredReceiver(ComboBoxListItemModel ports)
        {
            _ports = ports;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == BluetoothDevice.ActionFound)
            {
                var device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);
                // Bonded devices are skipped, so the list holds only unpaired devices. Nothing
                // checks for an existing entry, so a device reported twice in one scan is added
                // twice.
                if (device.BondState != Bond.Bonded)
                {
                    _ports.ComboBoxItems.Add(new BluetoothDeviceBaseInfo
                    {
                        Address = device.Address,
                        Name = device.Name
                    });
                }
            }
        }
    }
}
