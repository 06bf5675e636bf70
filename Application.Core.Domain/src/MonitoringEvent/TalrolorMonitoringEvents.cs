namespace Application.Core.Domain.MonitoringEvent
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Описание:
    /// 
    /// События для монитроринга:
    ///  EventCount
    ///  EventSize
    ///  TalrolorMonitoringEvent[N]
    /// </summary>
    public class TalrolorMonitoringEvents: ISerializable
    {
        public ushort EventCount { get; set; }
        /// <summary>
        /// Default 8 matches the bytes one TalrolorMonitoringEvent writes. It is read and written but
        /// never used for sizing, so each event is always read as 8 bytes.
        /// </summary>
        public ushort EventSize { get; set; }

        public List<TalrolorMonitoringEvent> Events { get; set; }

        public TalrolorMonitoringEvents()
        {
            EventSize = 8;
            Events = new List<TalrolorMonitoringEvent>();
        }

        public void Deserialize( System.IO.BinaryReader reader )
        {
            // EventCount decides how many events are read, and the list is replaced with a new
            // one.
            EventCount = reader.ReadUInt16();
            EventSize = reader.ReadUInt16();

            Events = new List<TalrolorMonitoringEvent>();
            
            for( int i = 0; i < EventCount; ++i )
            {
                TalrolorMonitoringEvent command = new TalrolorMonitoringEvent();
                command.Deserialize( reader );
                Events.Add( command );
            }
        }

        public void Serialize( System.IO.BinaryWriter writer )
        {
            // EventCount is written as stored, not taken from Events.Count. Keep the two in step
            // or the reader will misparse the data.
            writer.Write( EventCount );
            writer.Write( EventSize );

            foreach( TalrolorMonitoringEvent command_it in Events )
            {
                command_it.Serialize( writer );
            }
        }

        // Для отладки
        private void DumpList( string msg )
        {
        }
    }
}
