/*
 * Converts ISerializable objects to and from byte arrays over a MemoryStream. Big-endian reader
 * and writer classes are used by default, and the String variants when isLittleEndian is true. The
 * object's own Serialize and Deserialize methods decide the field layout.
 */
using System;
using System.IO;
using Application.Core.Domain;
using Application.Core.Utils.BinaryReadersWriters;

namespace Application.Core.Services
{
    public class BinarySerializeService : IBinarySerializeService
    {
        public T Deserialize<T>(Byte[] data, Boolean isLittleEndian = false, params object[] paramList) where T : ISerializable
        {
            // paramList is forwarded to the constructor, so T must have a constructor that accepts
            // exactly these arguments.
            var obj = (T) Activator.CreateInstance(typeof(T), paramList);
            using (var stream = new MemoryStream(data))
            using (var reader = !isLittleEndian ? (BinaryReader)new BinaryReaderBigEndian(stream) : new BinaryReaderString(stream))
                obj.Deserialize(reader);

            return obj;
        }

        /// <summary>
        /// stringWithZero is handed to the writer unchanged and controls how it writes strings.
        /// </summary>
        public Byte[] Serialize(ISerializable obj, Boolean isLittleEndian = false, Boolean stringWithZero = true)
        {
            using (var stream = new MemoryStream())
            {
                // ToArray runs after the writer's using block has disposed it, so all written data
                // is flushed before the bytes are copied out.
                using (var writer = !isLittleEndian ? (BinaryWriter)new BinaryWriterBigEndian(stream, stringWithZero) : new BinaryWriterString(stream, stringWithZero))
                    obj.Serialize(writer);

                return stream.ToArray();
            }
        }
    }
}
