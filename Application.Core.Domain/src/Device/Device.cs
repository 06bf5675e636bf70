/*
 * Common state for every device model. It holds wired inputs and outputs, hardware-derived
 * properties, raw serial, hardware and firmware numbers, modules, configuration and channel types.
 * Concrete models supply Type and, in their constructors, Counts and a replacement Properties.
 */
using System.Collections.Generic;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Outputs;

namespace Application.Core.Domain.Device
{
    public abstract class Device : IDevice
    {
        public abstract DeviceType Type { get; }
        public ICollection<IInput> WiredInputs { get; set; }
        public ICollection<IOutput> WiredOutputs { get; set; }
        public DeviceProperties Properties { get; set; }
        public uint? SerialNumber { get; set; }
        public uint? Hardware { get; set; }
        public uint? Firmware { get; set; }
        public DeviceModules Modules { get; set; }
        /// <summary>
        /// The base constructor does not assign Counts, so it stays null unless a derived
        /// constructor sets it; the models shown each do.
        /// </summary>
        public DeviceCounts Counts { get; protected set; }
        public bool Supported { get; set; }
        public AuthorizationType AuthorizationType { get; set; }
        public Config Config { get; set; }
        public ICollection<IChannel> ChannelTypes { get; set; }

        /// <summary>
        /// Runs before the derived constructor, so the Properties that a model assigns afterwards
        /// replaces this default. The collections start empty rather than null.
        /// </summary>
        public Device()
        {
            Config = new Config();
            WiredInputs = new List<IInput>();
            WiredOutputs = new List<IOutput>();
            ChannelTypes = new List<IChannel>();
            Properties = new DeviceProperties();
            Modules = new DeviceModules();
        }
    }
}
