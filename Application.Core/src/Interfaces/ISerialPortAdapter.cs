/*
 * Abstraction over a serial port: open and opening state, read and write timeouts, a read with a
 * byte count and a parameterless read, writes, open, close and clear.
 */
namespace Application.Core.Interfaces
{
    public interface ISerialPortAdapter
    {
        bool IsOpen { get; }

        bool IsOpening { get; }

        int WriteTimeout { get; set; }

        int ReadTimeout { get; set; }

        byte[] Read(int bytesToRead);

        byte[] Read();

        void Write(byte[] buffer);

        void OpenPort();

        void Close();

        void Clear();
    }
}
