/*
 * Extends the observable device contract with two bindable string collections, phone numbers and
 * messages, grouped under TCP_IP; DataContext.TransmitterObservableDevice returns a device only
 * when it implements this interface.
 */
using System.Collections.ObjectModel;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Users;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain.SmartTag;
using Application.Core.Models;

namespace Application.Core.DataContext
{
    public interface ITransmitterObservableDevice : IObservableDevice
    {
        #region TCP_IP

        ObservableCollection<string> PhoneNumbers { get; set; }

        ObservableCollection<string> Messages { get; set; }

        #endregion
    }
}
