/*
 * Abstract base for the 'L' reply packets: it marks them as acknowledged and holds the Result flag
 * and ErrorCode that each subclass sets while deserializing. DeserializeFromString and
 * SerializeToString bridge between text and the reader- and writer-based Deserialize and
 * Serialize. CreateInstanceFromString picks the subclass whose Name begins a given string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Application.Core.Utils.BinaryReadersWriters;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query
    /// </summary>
    public abstract class SnapPacket_L : SnapPacketBase
    {
        public override string Name { get { return "L"; } }
        public override bool WithAck { get { return true; } }
        public bool Result { get; protected set; }

        /// <summary>
        /// Stays Unknown unless a subclass reads an error code, which the subclasses do only when
        /// Result is false.
        /// </summary>
        public SnapL_Error ErrorCode { get; protected set; } = SnapL_Error.Unknown;

        public void DeserializeFromString(string data)
        {
            // The text is encoded as UTF-8 into a memory stream that is rewound, so the subclass's
            // Deserialize reads it from the start.
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(data);
            using (var readStream = new MemoryStream())
            {
                readStream.Write(byteArray, 0, byteArray.Length);
                readStream.Position = 0;
                using (var reader = new BinaryReaderString(readStream))
                {
                    this.Deserialize(reader);
                }
            }
        }

        public string SerializeToString()
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriterString(memoryStream, false))
                {
                    this.Serialize(writer);
                    return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                }
            }
        }

        public static SnapPacket_L CreateInstanceFromString(string data)
        {
            var basses = new List<Type>();
            // Scans only this assembly and only direct subclasses; a class deriving from a
            // subclass would be skipped.
            var allAssemblies = Assembly.GetAssembly(typeof(SnapPacket_L));
            foreach (var type in allAssemblies.GetTypes())
            {
                if (type.BaseType == typeof(SnapPacket_L))
                {
                    basses.Add(type);
                }
            }

            foreach (var basse in basses)
            {
                // Each candidate needs a public parameterless constructor. The first whose Name
                // starts the data is returned without being deserialized. StartsWith is
                // case-sensitive, which keeps 'LR' and 'Lr' apart.
                var packet = (SnapPacket_L)Activator.CreateInstance(basse);
                if (data.StartsWith(packet.Name))
                {
                    return packet;
                }
            }

            // Null when no subclass name matches.
            return null;
        }
    }
}
