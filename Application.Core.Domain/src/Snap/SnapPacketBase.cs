/*
 * Base of every packet: Serialize writes Name and Deserialize checks it, and subclasses call the
 * base before handling their own body. The virtual flags and MatchesSentPacket, which accepts any
 * sent packet by default, are left for subclasses to override.
 */
using Application.Core.Domain.Snap.Packets;

using System;using System.Collections;
using System.IO;
using System.Text;

namespace Application.Core.Domain.Snap
{
	public abstract class SnapPacketBase : ISerializable
	{
		public abstract string Name { get; }

		public virtual string ReadName { get; protected set; }
		public virtual void Deserialize(BinaryReader reader)
		{
			// Reads Name.Length bytes, which equals the UTF-8 byte count only for single-byte
			// characters; an empty Name reads nothing and always passes.
			byte[] nameData = reader.ReadBytes(Name.Length);

			if (Encoding.UTF8.GetString(nameData) != Name)
				throw new SnapException("Wrong response packet name", new FormatException());
		}
		public virtual void Serialize(BinaryWriter writer)
		{
			// BinaryWriter.Write(string) puts a length prefix before the encoded name.
			writer.Write(Name);
		}

		public virtual bool WithAck { get; }
		public virtual bool Cancellable { get; set; } = true;
		public virtual bool IgnoreAllErrors { get; set; }

		public virtual bool MatchesSentPacket(SnapPacketBase sentPacket)
		{
			return true;
		}
	}
}
