/*
 * Android version of the add-connection dialog that fills the port list with Bluetooth devices.
 * Initialize adds the bonded devices, registers a receiver on the main activity that adds
 * discovered devices, and restarts discovery. Prepare can load an existing MiniProg connection and
 * select its device. AddConnectionCommand builds a MiniProgConnection from the selected device and
 * the entered name. ViewDestroy unregisters the receiver and stops discovery once the view is
 * finishing.
 */
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Models;
using Application.Core.Services;
using Android.Bluetooth;
using VALNOTEC.Config.Two.Core.ViewModels.AddConnectionViewModels;
using MvvmCross;
using VALNOTEC.Config.Two.Android.Bluetooth;
using Android.Content;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Models;
using Application.Core.MvvmApp;
using System;
using Application.Core.Factories;
using Application.Core.Domain.Connection;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    public class AddConnectionAndroidViewModel : AddConnectionBaseViewModel
    {
        #region Properties

        private BluetoothAdapter _bluetoothAdapter;
        private DeviceDiscoveredReceiver _deviceDiscoveredReceiver;

        private readonly IAndroidApplicationContext _applicationContext;

        #endregion

        #region Constructors

        public AddConnectionAndroidViewModel()
        {
            _applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
        }

        #endregion

        #region Commands

        public override void Prepare(object obj)
        {
            // Buttons are reset before the base preparation runs. The MiniProg fields are then set
            // on top of the base state.
            ResetAllButtons();
            base.Prepare(obj);

            if (obj is IConnection connection)
            {
                if (connection is MiniProgConnection miniprog)
                {
                    // Setting IsMiniProg switches AddConnectionCommand to the Bluetooth path.
                    IsMiniProg = true;
                    Name.Value = miniprog.Name;
                    SetPort(miniprog.BluetoothDeviceInfo);
                }
            }
        }

        /// <summary>
        /// Looks for a port entry with the same name and address. If the device is already listed,
        /// that entry is selected. If it is missing, for example an unpaired device, the list is
        /// replaced by that one device and it is selected.
        /// </summary>
        private void SetPort(BluetoothDeviceBaseInfo bluetoothDeviceInfo)
        {
            object selectedItem = Ports.ComboBoxItems.FirstOrDefault((e) =>
            {
                return e is BluetoothDeviceBaseInfo bluetooth && bluetooth.Name == bluetoothDeviceInfo.Name && bluetooth.Address == bluetoothDeviceInfo.Address;
            });
            if (selectedItem == null)
            {
                Ports.ComboBoxItems.Clear();
                Ports.ComboBoxItems.Add(bluetoothDeviceInfo);
                Ports.SelectedItem = bluetoothDeviceInfo;
            }
            else
            {
                Ports.SelectedItem = selectedItem;
            }
        }

        public override Task Initialize()
        {
            _deviceDiscoveredReceiver = new DeviceDiscoveredReceiver(Ports);
            // The receiver is registered before discovery starts, so ACTION_FOUND broadcasts from
            // this scan reach the port list.
            _applicationContext.MainActivity.RegisterReceiver(_deviceDiscoveredReceiver, new IntentFilter(BluetoothDevice.ActionFound));
            _bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            // Bonded devices are listed right away. Discovered devices are added later through the
            // receiver.
            var pairedDevices = _bluetoothAdapter.BondedDevices;
            if (pairedDevices.Count > 0)
            {
                foreach (var device in pairedDevices)
                {
                    Ports.ComboBoxItems.Add(new BluetoothDeviceBaseInfo() { Address = device.Address, Name = device.Name });
                }
            }

            // A scan that is already running is cancelled so that StartDiscovery begins a fresh
            // one.
            if (_bluetoothAdapter.IsDiscovering)
            {
                _bluetoothAdapter.CancelDiscovery();
            }
            _bluetoothAdapter.StartDiscovery();

            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cleanup runs only when the view is finishing. Setting the receiver to null stops a
            // second call from unregistering it again, which Android rejects.
            if (viewFinishing && _deviceDiscoveredReceiver != null)
            {
                _applicationContext.MainActivity.UnregisterReceiver(_deviceDiscoveredReceiver);
                _deviceDiscoveredReceiver = null;
                _bluetoothAdapter?.CancelDiscovery();
            }
            base.ViewDestroy(viewFinishing);
        }

        public override async void AddConnectionCommand()
        {
            if (IsMiniProg)
            {
                // Without a Bluetooth device selected, nothing is added and the dialog stays open.
                if (!(Ports.SelectedItem is BluetoothDeviceBaseInfo bluetooth))
                {
                    return;
                }

                // Name and address are copied into a new info object, so the saved connection does
                // not share the port list entry.
                ConnectionBase connection = new MiniProgConnection()
                {
                    BluetoothDeviceInfo = new BluetoothDeviceBaseInfo()
                    {
                        Name = bluetooth.Name,
                        Address = bluetooth.Address,
                    },
                    Name = Name.Value
                };

                // The new connection is handed back when the dialog closes.
                await CloseCommand(connection);
            }
            else
            {
                // Non-MiniProg connections use the base behaviour.
                base.AddConnectionCommand();
            }
        }

        #endregion
    }
}
