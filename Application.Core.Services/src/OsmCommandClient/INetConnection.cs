/*
 * Defines a network transport: Open with an OsmDeviceConnection, Send strings, Read bytes into
 * part of a buffer, and Close; flags report send, connection and data state.
 */
using Application.Core.Domain.Connection;

namespace Application.Core.Services.OsmCommandClient
{
    public interface INetConnection
    {
        bool CanSend { get; }
        bool Connected { get; }
        long Length { get; }
        bool DataAvailable { get; }
        void Open(OsmDeviceConnection gprs);
        void Send(string data);
        /// <summary>
        /// start and length mark the part of buffer to fill, and the int result is the count read.
        /// </summary>
        int Read(byte[] buffer, int start, int length);
        void Close();
    }
}
