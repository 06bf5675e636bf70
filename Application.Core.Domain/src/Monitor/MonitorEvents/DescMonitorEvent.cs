/*
 * Monitor event holding a fixed device description record rather than a variable payload.
 * Deserialize reads one 16-bit field and six 32-bit little-endian fields in a fixed order, 26
 * bytes in all. The constructor keeps this event out of the log and out of the file.
 */
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    /// <summary>
    /// Событие типа 13.  Содержит DESC-запись от устройства
    /// </summary>
    public class DescMonitorEvent : MonitorEventBase
    {
        public ushort Part { get; private set; }

        public uint SerialNumber { get; private set; }

        public uint ProductId { get; private set; }
        
        public uint ProductVersion { get; private set; }

        public uint FirmwareVersion { get; private set; }

        public uint HardwareVersion { get; private set; }

        public uint SoftModules { get; private set; }

        public DescMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            ShowOnLog = false;
            SaveToFile = false;
        }

        public override string ToDebugString()
        {
            return string.Format("Desc {{Part: {0}, SerialNumber: {1}, ProductId: {2}, ProductVersion: {3}, " +
                                 "FirmwareVersion: {4}, HardwareVersion: {5}, SoftModules: {6}}}",
                                 Part, SerialNumber, ProductId, ProductVersion, 
                                 FirmwareVersion, HardwareVersion, SoftModules);
        }

        /// <summary>
        /// The read order follows the record layout: moving one read would shift every later value
        /// by the width of the moved field.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            Part = reader.ReadUInt16();
            SerialNumber = reader.ReadUInt32();
            ProductId = reader.ReadUInt32();
            ProductVersion = reader.ReadUInt32();
            FirmwareVersion = reader.ReadUInt32();
            HardwareVersion = reader.ReadUInt32();
            SoftModules = reader.ReadUInt32();
        }

	    public override EventNameParams GetNameParams()
	    {
		    // Returns null, so callers asking this class for name parameters receive no record.
		    return null;
	    }
    }
}
