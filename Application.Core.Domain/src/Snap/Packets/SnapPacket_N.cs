/*
 * Packet 'N' that asks which modules a device has active: the request lists every DeviceModule
 * value as a byte, and the reply fills ActiveModules from pairs of module and enabled bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Application.Core.Domain.Device;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// asks for active modules
    /// </summary>
    public class SnapPacket_N : SnapPacketBase
    {
        public override string Name { get { return "N"; } }
        public DeviceModules ActiveModules { get; private set; }

        private IEnumerable<int> ModulesTypes
        {
            get { return Enum.GetValues(typeof(DeviceModule)).Cast<int>();}
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Created before reading, so ActiveModules is empty rather than null when the reply
            // does not report success.
            this.ActiveModules = new DeviceModules();

            base.Deserialize(reader);
            // '1' marks a successful reply; it is followed by one module byte and one enabled byte
            // per DeviceModule value, and only enabled == 1 adds the module.
            if (reader.ReadChar() == '1')
            {
                for (int i = 0; i < ModulesTypes.Count(); i++)
                {
                    var moduleType = reader.ReadByte();
                    var enabled = reader.ReadByte();

                    if (enabled == 1)
                    {
                        this.ActiveModules.Add((DeviceModule)moduleType);
                    }
                }
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            foreach (var moduleType in ModulesTypes)
            {
                // The cast keeps only the low 8 bits of each enum value.
                writer.Write((byte)moduleType);
            }
        }

        public override bool WithAck { get; } = true;
    }
}
