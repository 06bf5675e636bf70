/*
 * Connection input plus callbacks for history sectors, history info and basic device info, and a
 * pause flag; the sector callback returns a bool.
 */
using System;
using Application.Core.Domain.Device;
using Application.Core.Domain.History;

namespace Application.Core.Models
{
    public class ReadHistoryInputModel : ConnectionInputModel
    {
        public Func<HistoryLogicalSector, bool> OnHistorySectorReceived { get; set; }
        public Action<HistoryInfo> OnHistoryInfoReceived { get; set; }
        public Action<DeviceBasicInfo> OnDeviceBasicInfoReceived { get; set; }
        public bool IsPaused { get; set; }
    }
}
