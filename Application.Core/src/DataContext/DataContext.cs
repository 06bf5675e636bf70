/*
 * Holds the state the application shares: one observable device model plus three IDevice slots.
 * All of them are settable and stay null until assigned, because the constructor sets nothing.
 */
using Application.Core.Cryptography;
using Application.Core.Domain.Device;
using System.Security.Cryptography;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Users;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Models;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.SmartDevices;
using Application.Core.Tcl.Domain.Configuration;

namespace Application.Core.DataContext
{
    public class DataContext : IDataContext
    {
        public IObservableDevice ObservableDevice { get; set; }

        /// <summary>
        /// Both typed views cast with as, so each is null when ObservableDevice is null or does not
        /// implement that interface, and callers must check before use.
        /// </summary>
        public ITalrolorObservableDevice TalrolorObservableDevice => ObservableDevice as ITalrolorObservableDevice;

        public ITransmitterObservableDevice TransmitterObservableDevice => ObservableDevice as ITransmitterObservableDevice;


        public IDevice FileContext { get; set; }

        public IDevice DeviceContext { get; set; }

        public IDevice CurrentContext { get; set; }

        public DataContext()
        {
        }
    }
}
