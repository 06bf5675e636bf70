/*
 * Extends the observable device contract with one smart-home configuration;
 * DataContext.TalrolorObservableDevice returns the current device only when it implements this
 * interface.
 */
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Users;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain.SmartTag;
using Application.Core.Models;
using Application.Core.Tcl.Domain.Configuration;

namespace Application.Core.DataContext
{
    public interface ITalrolorObservableDevice : IObservableDevice
    {
        ISmartHomeConfiguration SmartHomeConfiguration { get; set; }
    }
}
