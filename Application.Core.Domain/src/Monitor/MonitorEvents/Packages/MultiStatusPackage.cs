/*
 * Base for the multi-status packages. It reads a length byte and that many data bytes, and it
 * holds limits copied from the owning event. The subclasses shown call Deserialize here first and
 * then decode Data themselves.
 */
using System;
using System.IO;
using System.Linq;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public abstract class MultiStatusPackage : ISerializable
    {
        public abstract MultiStatusPackageType Type { get; }

        protected ulong InputOffset
        {
            // With 8 or more data bytes, the first input sits at bit 0 and the mask starts at 1.
            // With shorter data, bit 0 is skipped and the mask starts at 2.
            get { return DataLength < 8 ? (ulong)2 : (ulong)1; }
        }

        protected byte DataLength { get; set; }
        protected byte[] Data { get; set; }
        protected string DataString
        {
            // Data is null before Deserialize has run, so reading this property earlier throws
            // ArgumentNullException from Select.
            get { return string.Join(" ", Data.Select(b => b.ToString())); }
        }

        public int MaxInputs { get; private set; }
        public int MaxOutputs { get; private set; }
        public int MaxWiredOutputs { get; private set; }
        public int MaxPartitions { get; private set; }

        /// <summary>
        /// Leaves all four limits at zero, for packages that do not use them.
        /// </summary>
        public MultiStatusPackage()
        {
        }

        public MultiStatusPackage(MultiStatusMonitorEvent eventCaller)
        {
            MaxInputs = eventCaller.MaxInputs;
            MaxOutputs = eventCaller.MaxOutputs;
            MaxWiredOutputs = eventCaller.MaxWiredOutputs;
            MaxPartitions = eventCaller.MaxPartitions;
        }

        public virtual void Deserialize(BinaryReader reader)
        {
            DataLength = reader.ReadByte();
            // Near the end of the stream, ReadBytes returns fewer bytes than DataLength, while
            // DataLength still holds the declared count.
            Data = reader.ReadBytes(DataLength);
        }

        public virtual void Serialize(BinaryWriter writer)
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            return string.Format("{0}\tData: [{1}]", Type, DataString);
        }
    }
}
