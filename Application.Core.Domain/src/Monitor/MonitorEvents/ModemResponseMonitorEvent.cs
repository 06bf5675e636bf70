/*
 * Monitor event holding a block of modem response bytes, read after one skipped byte, with its
 * size taken from the frame length minus 11. It is shown and saved, and its name parameters carry
 * the bytes as a binary string.
 */
using System;
using System.Linq;
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
	/// <summary>
	/// Событие типа 11.  Содержит блок ответа модема
	/// </summary>
	public class ModemResponseMonitorEvent : MonitorEventBase
	{
		private const int EventFrameSizeWithoutData = 11;
        private readonly int _dataLength;

        public byte[] Data { get; private set; }
		
		public override string ImageResourceName
		{
            get { return "Wrench"; }
		}
		
		public override string ImageColor
		{
            get { return "MonitorModemResponse"; }
		}
        
		public ModemResponseMonitorEvent(EventFrame eventFrame)
			: base(eventFrame)
		{
            // The payload size is fixed at construction, so Deserialize reads exactly this many
            // bytes.
            _dataLength = eventFrame.Length - EventFrameSizeWithoutData;
			ShowOnLog = true;
			SaveToFile = true;
		}

		public ModemResponseMonitorEvent(EventFrame eventFrame, byte[] data)
			: this(eventFrame)
		{
			Data = data;
		}

		public override string ToDebugString()
		{
			// Bytes are printed as decimal numbers separated by spaces, e.g. 1, 2, 255 give
			// "ModemResponse: {Data: [1 2 255]}".
			string dataStr = string.Join(
				" ",
				Data.Select(b => b.ToString()));
			return "ModemResponse: {Data: [" + dataStr + "]}";
		}

        public override void Deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            Data = reader.ReadBytes(_dataLength);
        }	    

        public override EventNameParams GetNameParams()
        {           
            return new EventNameParams(
                SectorNumber,
                EventIndex,
                DateTime,
                MonitorEventClass.ModemResponse,
                0,
                0,
                Data == null ? null : new MixedValue(Data, true));
        }
	}
}
