/*
 * Monitor event carrying a one-byte type code followed by a payload sized from the frame length.
 * Deserialize fills Type and Data while Index stays 0; GetNameParams passes the type code and
 * wraps the payload as a binary string, so the name parameters decode it as text up to the first
 * zero byte.
 */
using System.IO;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
	public class CommunicationMonitorEvent : MonitorEventBase, IMonitorEventType
	{

		private const int EventFrameSizeWithoutData = 11;

		private readonly int _dataLength;
		public byte Index { get; private set; }
		public MonitoringEventType Type { get; private set; }
		public byte[] Data { get; private set; }

		public override string ImageResourceName
		{
			get { return "ServerNetwork";	}
		}
		
		public override string ImageColor
		{
			get { return "MonitorCommunication";	}
		}

		public CommunicationMonitorEvent(EventFrame eventFrame)
			: base(eventFrame)
		{
			// Frame length minus 11 fixed bytes; a Length below 11 gives a negative count, which
			// BinaryReader.ReadBytes rejects with an exception.
			_dataLength = eventFrame.Length - EventFrameSizeWithoutData;
			ShowOnLog = true;
			SaveToFile = true;
		}


		public CommunicationMonitorEvent(EventFrame eventFrame, MonitoringEventType type, byte[] data)
			: this(eventFrame)
		{
			Index = 0;
			Type = type;
			Data = data;
		}

		public override string ToDebugString()
		{
			return string.Format("Communication: {{Index: {0}, Type: {1}}}", Index, Type);
		}

		public override void Deserialize(BinaryReader reader)
		{
			Type = (MonitoringEventType)reader.ReadByte();
			Data = reader.ReadBytes(_dataLength);
		}

		public override EventNameParams GetNameParams()
		{
			return new EventNameParams(
				SectorNumber,
				EventIndex,
				DateTime,
				MonitorEventClass.Communication,
				(byte)Type,
				0,
				Data == null ? null : new MixedValue(Data, true));
		}
	}
}
