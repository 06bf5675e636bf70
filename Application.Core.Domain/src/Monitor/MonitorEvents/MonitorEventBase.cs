/*
 * Common base for monitor events: the constructor turns a frame's seconds, hundredths, signal and
 * BER into a timestamp and a normalized signal, and subclasses add their payload through
 * Deserialize and GetNameParams. LogEvent.FromStringCSV creates subclasses with an empty frame and
 * copies only ShowOnLog, SaveToFile, ImageResourceName and ImageColor from them.
 */
using System;
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public abstract class MonitorEventBase : ISerializable
    {
	    private readonly DateTime _beginDate = new DateTime(2000, 1, 2);

	    protected MonitorEventBase(EventFrame eventFrame)
	    {
		    // Time counts from the fixed base date: Seconds 90 and Hundreth 25 add 1 minute 30.25
		    // seconds to it.
		    DateTime = _beginDate
			    .AddSeconds(eventFrame.Seconds)
			    .AddMilliseconds(10 * eventFrame.Hundreth);

		    // A signal of 99 maps to 0 and anything above 32 is capped at 32, e.g. 40 becomes 32
		    // and 15 stays 15.
		    Signal = eventFrame.Signal == 99 ? (byte)0 : eventFrame.Signal > 32 ? (byte)32 : eventFrame.Signal;

		    Ber = eventFrame.Ber;
	    }

        public abstract EventNameParams GetNameParams();
	    
        public DateTime DateTime { get; set; }
	    
        public byte Signal { get; set; }
        
        public byte Ber { get; set; }
        
        public virtual string ImageColor { get { return "None"; } }

        /// <summary>
        /// Путь к ресурсу с изображением события
        /// </summary>
        public virtual string ImageResourceName { get { return "NoneImage"; } }
	    
        /// <summary>
        /// Сохранять в файл
        /// </summary>
        public bool SaveToFile { get; set; }
	    
        /// <summary>
        /// Отображать на журнале мониторинга
        /// </summary>
        public bool ShowOnLog { get; set; }

        public string EventDebugInfo { get { return string.Format("DateTime: {0}, Signal: {1}, BER: {2}", DateTime, Signal, Ber); } }

	    public virtual string ToDebugString()
        {
            return EventDebugInfo;
        }

        public virtual void Deserialize(BinaryReader reader)
        {
        }

        public virtual void Serialize(BinaryWriter writer)
        {
        }

		public int SectorNumber { get; set; }
        
        /// <summary>
        /// Номер события в секторе
        /// </summary>
        public int EventIndex { get; set; }
    }
}
