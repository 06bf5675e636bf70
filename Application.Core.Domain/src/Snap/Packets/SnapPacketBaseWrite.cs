/*
 * Request and reply packets for a byte-level device protocol. Each class fixes a Name, writes its
 * fields after the base class writes the name, and reads its reply after the base class has
 * checked the reply's leading name. Multi-byte numbers are sent by reversing BitConverter's
 * host-order bytes, which gives big-endian on a little-endian host. Strings go through
 * BinaryWriter.Write(string), which puts a length prefix before the text. SnapPacketBaseWrite
 * holds the shared address, offset and length request and the one-character result code used by
 * write-style packets such as SnapPacket_c.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Snap;
using Application.Core.Utils;

using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Application.Core.Domain.Snap.Packets
{
	public abstract class SnapPacketBaseWrite : SnapPacketBase
	{
		#region Serialize/Deserialize

		public uint Address { get; set; }
		public byte Offset { get; set; }
		public short Length { get; set; }
		public ChangeMemoryMapResult Result { get; private set; }

		/// <summary>
		/// Maps the single reply character after the name to a result. Any character outside the
		/// seven listed throws NotSupportedException, so a new device code needs its own case here.
		/// </summary>
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);

			char response = reader.ReadChar();
			switch (response)
			{
				case '1': Result = ChangeMemoryMapResult.Correct; break;
				case '0': Result = ChangeMemoryMapResult.Error; break;
				case 'a': Result = ChangeMemoryMapResult.AuthorizationError; break;
				case 'm': Result = ChangeMemoryMapResult.MemoryRangeError; break;
				case 'f': Result = ChangeMemoryMapResult.FlashWriteError; break;
				case 's': Result = ChangeMemoryMapResult.MemorySizeError; break;
				case 'b': Result = ChangeMemoryMapResult.BufferSizeError; break;
				default: throw new NotSupportedException();
			}
		}
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);

			// Wire order is Address (4 bytes), Offset (1), then Length (2). For example, Address
			// 0x00010203 goes out as 00 01 02 03 on a little-endian host.
			writer.Write(BitConverter.GetBytes(Address).Reverse().ToArray());
			writer.Write(Offset);
			writer.Write(BitConverter.GetBytes(Length).Reverse().ToArray());
		}

		#endregion

		protected SnapPacketBaseWrite()
		{
		}

		public override bool WithAck { get; } = true;
	}

	public class SnapPacket_b : SnapPacketBase
	{
		public override string Name
		{
			get { return "b"; }
		}
		public int Address { get; set; }
		public short Length { get; set; }
		public byte[] Data { get; set; }
		public bool Result { get; private set; }

		public static readonly int MaxDataSize = 249;

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			
			// Only the byte '0' means failure; every other byte, including unexpected ones, sets
			// Result to true.
			Result = (char)reader.ReadByte() != '0';
		}
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			
			// After the name come the reversed 4-byte Address and the reversed 2-byte Length, then
			// Data raw with no prefix. Length is sent as set and is not derived from Data.
			writer.Write(BitConverter.GetBytes(Address).Reverse().ToArray());
			writer.Write(BitConverter.GetBytes(Length).Reverse().ToArray());
			writer.Write(Data);
		}

		public override bool WithAck { get; } = true;
	}

	public class SnapPacket_B : SnapPacketBase
	{
		public byte Offset { get; set; }
		public byte Length { get; set; }
		public byte[] Data { get; set; }

		public override string Name
		{
			get { return "B"; }
		}

		/// <summary>
		/// The reply carries only Offset and Length; Data keeps whatever the caller assigned.
		/// </summary>
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);

			Offset = reader.ReadByte();
			Length = reader.ReadByte();
		}
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);

			writer.Write(Offset);
			writer.Write(Length);
			writer.Write(Data);
		}

		public override bool WithAck { get; } = true;
	}

	public class SnapPacket_c : SnapPacketBaseWrite
	{
		public override string Name
		{
			get { return "c"; }
		}
	}

	public class SnapPacket_C : SnapPacketBase
	{
		private int _codeLength = 8;

		public DeviceInfo DeviceInfo { get; set; }
		public string Code { get; private set; }
		public override string Name
		{
			get { return "C"; }
		}

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			
			// After the name the reply has two hex digits, one separator byte, then an 8-byte
			// UTF-8 code. For example, "1A" gives DeviceInfo 26.
			string hexDevInfo = new string(reader.ReadChars(2));
			DeviceInfo = (DeviceInfo)int.Parse(hexDevInfo, System.Globalization.NumberStyles.HexNumber);
			reader.ReadBytes(":".Length);
			Code = Encoding.UTF8.GetString(reader.ReadBytes(_codeLength));
		}
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			
			// X2 pads to at least two uppercase hex digits; they are written as a length-prefixed
			// string and followed by a zero byte.
			writer.Write(((int)DeviceInfo).ToString("X2"));
			writer.Write((byte)0);
		}

		public override bool WithAck { get; } = true;
	}
	public class SnapPacket_C_Programming : SnapPacket_C
	{
		public override bool IgnoreAllErrors { get; set; } = true;
	}
	public class SnapPacket_d : SnapPacketBase
	{
		public readonly string DateFormatWrite = "yy-MM-dd,HH:mm:ss";
		public readonly string DateFormatRead = "yyyy-MM-dd,HH:mm:ss";

		public DateTime DateTime { get; private set; }
		public override string Name
		{
			get { return "d"; }
		}

		public SnapPacket_d() : this(DateTime.Now)
		{
		}
		public SnapPacket_d(DateTime dateTime)
		{
			DateTime = dateTime;
		}
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			
			// Reads as many chars as the write format has (17) and prefixes "20" so the
			// four-digit-year read format can parse them with the invariant culture.
			string bufferDateTime = new string(reader.ReadChars(DateFormatWrite.Length));

			DateTime = DateTime.ParseExact("20" + bufferDateTime, DateFormatRead, System.Globalization.CultureInfo.InvariantCulture);
		}
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			
			writer.Write(DateTime.ToString(DateFormatWrite));
		}

		public override bool WithAck { get; } = true;
	}

	public class SnapPacket_Data : SnapPacketBase
	{
		public byte[] Data { get; set; }
		public override string Name
		{
			get { return string.Empty; }
		}

		public override void Deserialize(BinaryReader reader)
		{
			// Send-only: there is no name to check and no reply layout.
			throw new InvalidOperationException();
		}
		public override void Serialize(BinaryWriter writer)
		{
			// Skips the base call, so only the raw Data bytes are written, with no name.
			writer.Write(Data);
		}
	}

	public class SnapPacket_G : SnapPacketBase
	{
		public static readonly byte MaxLength = 249;

		public override string Name
		{
			get { return "G"; }
		}
		public uint Address { get; set; }
		public byte Length { get; set; }
		public string Code { get; set; }
		public byte[] ReceivedData { get; private set; }

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			
			// BinaryReader reads the UInt32 little-endian before ReverseBytes is applied; Length
			// then decides how many bytes fill ReceivedData.
			Address = reader.ReadUInt32();
			Address = Address.ReverseBytes();
			Length = reader.ReadByte();
			ReceivedData = reader.ReadBytes(Length);
		}
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			
			// Request layout is the reversed Address, Length, Code as a length-prefixed string,
			// then a terminating zero byte.
			byte[] intBE = BitConverter.GetBytes(Address).Reverse().ToArray();
			writer.Write(intBE);
			writer.Write(Length);
			writer.Write(Code);
			writer.Write((byte)0);
		}

		public override bool MatchesSentPacket(SnapPacketBase sentPacket)
		{
			// A G reply is paired with a sent packet only when that packet is also a SnapPacket_G
			// with the same Address.
			return sentPacket is SnapPacket_G && ((SnapPacket_G)sentPacket).Address == Address;
		}

		public override bool WithAck { get; } = true;
	}
}
