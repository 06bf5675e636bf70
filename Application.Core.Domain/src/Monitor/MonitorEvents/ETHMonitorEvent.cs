/*
 * Monitor event holding a block of an ETH packet: the payload length comes from the frame length,
 * one leading byte is skipped, and the rest is kept as raw bytes. It is shown and saved, and its
 * name parameters expose the bytes as a binary string.
 */
using System;
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    /// <summary>
    /// Событие типа 16.  Содержит блок выгруженного ETH-пакета
    /// </summary>
    public class ETHMonitorEvent : MonitorEventBase
    {
        private const int EventFrameSizeWithoutData = 11;
        private readonly int _dataLength;
        
        public override string ImageResourceName
        {
            get { return "EthernetCable"; }
        }
        
        public override string ImageColor
        {
            get { return "MonitorEthernet"; }
        }
        
        public byte[] Data { get; private set; }

        public ETHMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            // Frame length minus 11 fixed bytes, e.g. Length 75 gives 64 payload bytes.
            _dataLength = eventFrame.Length - EventFrameSizeWithoutData;
            ShowOnLog = true;
            SaveToFile = true;
        }

        public ETHMonitorEvent(EventFrame eventFrame, byte[] data)
            : this(eventFrame)
        {
            Data = data;
        }

        public override string ToDebugString()
        {
            return "Gprs";
        }

        public override void Deserialize(BinaryReader reader)
        {
            reader.ReadByte();
            Data = reader.ReadBytes(_dataLength);
        }

        public override EventNameParams GetNameParams()
        {
            // Data is wrapped with the binary-string constructor, so reading VString stops at the
            // first zero byte; a null Data gives a null value.
            return new EventNameParams(
                SectorNumber,
                EventIndex,
                DateTime,
                MonitorEventClass.Eth,
                0,
                0,
                Data == null ? null : new MixedValue(Data, true));
        }
    }
}
