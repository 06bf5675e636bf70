/*
 * Describes what every device model exposes: its limits, model type, identity numbers,
 * configuration, channels, properties, modules, and wired inputs and outputs.
 */
using Application.Core.Domain.Connection;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Outputs;
using System.Collections.Generic;

namespace Application.Core.Domain.Device
{
    public interface IDevice
    {
        /// <summary>
        /// Counts and Type have only getters here, so callers cannot replace them through this
        /// interface.
        /// </summary>
        DeviceCounts Counts { get; }
        bool Supported { get; set; }
        AuthorizationType AuthorizationType { get; set; }
        DeviceType Type { get; }
        /// <summary>
        /// SerialNumber, Hardware and Firmware are nullable, so callers must handle null.
        /// </summary>
        uint? SerialNumber { get; set; }
        uint? Hardware { get; set; }
        uint? Firmware { get; set; }
        Config Config { get; set; }
        ICollection<IChannel> ChannelTypes { get; set; }
        DeviceProperties Properties { get; set; }
        DeviceModules Modules { get; set; }
        ICollection<IInput> WiredInputs { get; set; }
        ICollection<IOutput> WiredOutputs { get; set; }
    }
}
