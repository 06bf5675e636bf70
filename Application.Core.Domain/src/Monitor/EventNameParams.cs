/*
 * Holds one history event's identity (time, class, type, number, sector and index) and its
 * payload, and can merge another event's payload into it. The values from the history record are
 * fixed at construction; Data and the position fields may change during parsing.
 */
using System;

namespace Application.Core.Domain.Monitor
{
    public class EventNameParams
    {
        #region Параметры события из истории
        public DateTime DateTime { get; private set; }
        public MonitorEventClass Class { get; private set; }
        public byte Type { get; private set; }
        public byte Number { get; private set; }
        #endregion

        #region Свойства, заполняемые во время парсинга события
        public MixedValue Data { get; set; }
        public int SectorNumber { get; set; }
        public int EventIndex { get; set; }
        #endregion

        /// <summary>
        /// Type and number default to 0 and data to null; Join needs Data set on both objects.
        /// </summary>
        public EventNameParams(int sectorNumber, int eventIndex, DateTime dateTime, MonitorEventClass eventClass, byte type = 0, byte number = 0, MixedValue data = null)
        {
            SectorNumber = sectorNumber;
            EventIndex = eventIndex;
            DateTime = dateTime;
            Class = eventClass;
            Type = type;
            Number = number;
            Data = data;
        }

        /// <summary>
        /// Concatenates the two payloads into a new MixedValue stored in Data. With this payload
        /// [1,2] and the joined one [3], Normal gives [1,2,3] and Reversed gives [3,1,2]; any other
        /// direction leaves Data as it was.
        /// </summary>
        public void Join(EventNameParams joinParams, EventsDirection direction = EventsDirection.Normal)
        {
            byte[] data = Data.VByteArray;
            byte[] dataToJoin = joinParams.Data.VByteArray;

            int dataSize = data.Length;
            int dataToJoinSize = dataToJoin.Length;
            switch (direction)
            {
                case EventsDirection.Normal:
                    Array.Resize(ref data, dataSize + dataToJoinSize);
                    Array.Copy(dataToJoin, 0, data, dataSize, dataToJoinSize);
                    Data = new MixedValue(data);
                    break;
                case EventsDirection.Reversed:
                    Array.Resize(ref dataToJoin, dataSize + dataToJoinSize);
                    Array.Copy(data, 0, dataToJoin, dataToJoinSize, dataSize);
                    Data = new MixedValue(dataToJoin);
                    break;
                default:
                    break;
            }
        }
    }
}
