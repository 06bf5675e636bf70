/*
 * Holds incremental decoder state. Feed pushes raw bytes, with or without a frame mark, and
 * Consume takes out decoded monitor events. GetMonitorEventsFromData decodes a whole buffer at
 * once, while Clear, UpdateDeviceInfo and DecryptionCode change the state used for decoding.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitor.MonitorEvents;

namespace Application.Core.Services.MonitorState
{
    public interface IMonitorState
    {
        void Feed(byte[] input, bool withFrameMark);
        bool LogMonitorEvents { get; set; }
        string DecryptionCode { get; set; }
        MonitorEventBase Consume();
        void Clear();
        void UpdateDeviceInfo(IDevice device);
        List<MonitorEventBase> GetMonitorEventsFromData(byte[] data);
    }
}
