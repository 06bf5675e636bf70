/*
 * Typed views of a pooled block's bytes, each created with an index and a byte length. The integer
 * view reads big-endian 32-bit values. The pairs view reads a 16-bit count followed by that many
 * 16-bit pairs. The short and string views read a table made of a big-endian 16-bit count and
 * big-endian 32-bit offsets into the block, then decode one entry at each offset.
 */
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Application.Core.Utils;
using Application.Core.Utils.BinaryReadersWriters;
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
	public abstract class DtaParamInPoolData : ISerializable
	{
		public int Index { get; }
		public int Length { get; }
		public object Data { get; set; }

		public DtaParamInPoolData(int index, int length)
		{
			Index = index;
			Length = length;
		}

		public abstract void Deserialize(BinaryReader reader);
		public abstract void Serialize(BinaryWriter writer);
	}

	public class DtaParamInPoolIntData : DtaParamInPoolData
    {
    	/// <summary>
    	/// The constructor does not create this list, so it stays null until Deserialize runs or a
    	/// caller sets it.
    	/// </summary>
    	public IList<uint> Values { get; set; }
    	
        public DtaParamInPoolIntData(int index, int length) : base(index, length)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
            var length = Length / 4;
            Values = new List<uint>();
            
            for (int i = 0; i < length; i++)
            {
                var bytes = reader.ReadBytes(4);
                // Each 4-byte group is reversed before BitConverter.ToUInt32. On a little-endian
                // machine the bytes 00 00 01 02 therefore read as 258.
                var revertBytes = bytes.Reverse().ToArray();
                
                var value = BitConverter.ToUInt32(revertBytes, 0);
                
                Values.Add(value);
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            foreach (var value in Values)
            {
                writer.Write(value);
            }
        }
    }
    
    public class DtaParamInPoolPairsData : DtaParamInPoolData
    {
    	public IList<(short, short)> Pairs { get; set; }
    	
        public DtaParamInPoolPairsData(int index, int length) : base(index, length)
        {
        	Pairs = new List<(short, short)>();
        }

        public override void Deserialize(BinaryReader reader)
        {
        	// Clearing first means a second read replaces the pairs rather than appending to them.
        	Pairs.Clear();
        	
            // The count is read with the reader's own ReadInt16, without the manual byte reversal
            // used by the offset tables below. A count of zero or less yields no pairs.
            var count = reader.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                var potentiometerPosition = reader.ReadInt16();
                var volume = reader.ReadInt16();
                
                Pairs.Add((potentiometerPosition, volume));
            }
        }
        
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((Int16)Pairs.Count);

            foreach (var (position, volume) in Pairs)
            {
                writer.Write(position);
                writer.Write(volume);
            }
        }
    }
    
    public class DtaParamInPoolShortData : DtaParamInPoolData
    {
    	public IList<short> Values { get; set; }
    	
    	public DtaParamInPoolShortData(int index, int length) : base(index, length)
        {
        	Values = new List<short>();
        }

        public override void Deserialize(BinaryReader reader)
        {
            Values.Clear();
            
            var bytes = reader.ReadBytes(Length);
            
            // The first two bytes, reversed, give the entry count, and entry i's offset sits in
            // bytes 2 + 4i to 5 + 4i, also reversed. Example: a count of 2 puts the offsets at
            // bytes 2–5 and 6–9, and Serialize places the first entry at 2 + 2 · 4 = 10.
            var functionCount = BitConverter.ToInt16(bytes.Take(2).Reverse().ToArray(), 0);

            var offsets = new List<int>();
            for (int i = 0, skip = 2; i < functionCount; i++, skip += 4)
            {
                offsets.Add(BitConverter.ToInt32(bytes.Skip(skip).Take(4).Reverse().ToArray(), 0));
            }

            foreach (var offset in offsets)
            {
                // Each offset opens a fresh stream over the rest of the block, so entries are read
                // independently of one another. An offset beyond the block makes this constructor
                // throw.
                using (var ms = new MemoryStream(bytes, offset, bytes.Length - offset))
                using (var reader2 = new BinaryReaderString(ms))
                {
                    var value = reader2.ReadInt16();
                    Values.Add(value);
                }
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((Int16)Values.Count);

            // Offsets assume a header of 2 + 4 · count bytes and two bytes per short. With three
            // values they are 14, 16 and 18.
            int offset = 2 + Values.Count * 4;
            foreach (var value in Values)
            {
                writer.Write(offset);
                offset += 2;
            }

            foreach (var value in Values)
            {
                // блок описания данных
                writer.Write(value);
            }
        }
    }

    public class DtaParamInPoolStrData : DtaParamInPoolData
    {
    	public IList<string> Messages { get; set; }
    	
        public DtaParamInPoolStrData(int index, int length) : base(index, length)
        {
        	Messages = new List<string>();
        }

        public override void Deserialize(BinaryReader reader)
        {
            Messages.Clear();
            
            // The whole block of Length bytes is read up front, because the offsets are relative
            // to its start.
            var bytes = reader.ReadBytes(Length);
            
            var functionCount = BitConverter.ToInt16(bytes.Take(2).Reverse().ToArray(), 0);

            var offsets = new List<int>();
            for (int i = 0, skip = 2; i < functionCount; i++, skip += 4)
            {
                offsets.Add(BitConverter.ToInt32(bytes.Skip(skip).Take(4).Reverse().ToArray(), 0));
            }

            foreach (var offset in offsets)
            {
                using (var ms = new MemoryStream(bytes, offset, bytes.Length - offset))
                using (var reader2 = new BinaryReaderString(ms))
                {
                    var str = reader2.ReadString();
                    Messages.Add(str);
                }
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((Int16)Messages.Count);

            int offset = 2 + Messages.Count * 4;
            foreach (var message in Messages)
            {
                writer.Write(offset);
                // Each message is counted as its UTF-8 byte length plus one, so "abc" moves the
                // next offset by 4. That extra byte per message has to agree with how the writer's
                // Write(string) encodes a string.
                offset += Encoding.UTF8.GetBytes(message).Length + 1;
            }

            foreach (var message in Messages)
            {
                // текстовое сообщение 
                writer.Write(message);
            }
        }
    }
}
