/*
 * Contract for the shared data holder: a settable observable device, two read-only typed views of
 * it, and three settable IDevice slots.
 */
using Application.Core.Domain.Device;

namespace Application.Core.DataContext
{
    public interface IDataContext
    {
        IObservableDevice ObservableDevice { get; set; }

        ITalrolorObservableDevice TalrolorObservableDevice { get; }

        ITransmitterObservableDevice TransmitterObservableDevice { get; }

        IDevice FileContext { get; set; }

        IDevice DeviceContext { get; set; }

        IDevice CurrentContext { get; set; }
    }
}
