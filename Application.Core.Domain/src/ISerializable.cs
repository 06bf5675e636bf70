using System.IO;

namespace Application.Core.Domain
{
    /// <summary>
    /// Binary form of a domain object: used by the binary serialize service, the SNAP packets and
    /// the memory map, each with the reader/writer that fixes the byte order and string format.
    /// </summary>
    public interface ISerializable
    {
        void Serialize(BinaryWriter writer);

        void Deserialize(BinaryReader reader);
    }
}
