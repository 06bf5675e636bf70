/*
 * Single-byte parameter whose Value is kept in ObjectValue and converted back with Convert.ToByte
 * on each read, so whatever is stored there must convert to a byte. It reads and writes exactly
 * one byte.
 */
using System;
using System.IO;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class ByteParam : Param, IEquatable<ByteParam>
    {
        public byte Value
        {
            get { return Convert.ToByte(ObjectValue);}
            set { ObjectValue = value; }
        }

        /// <summary>
        /// Leaves Type and Length unset. Value then reads as 0, because Convert.ToByte maps null to
        /// 0.
        /// </summary>
        public ByteParam()
        {
        }
        
        public ByteParam(int index) : base(index)
        {
            Type = ParamType.Byte;
            Length = 1;
            Value = 0;
        }
        
        public override void Deserialize(BinaryReader reader)
        {
            ObjectValue = reader.ReadByte();
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Value);
        }
        
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ByteParam);
        }
        
        public bool Equals(ByteParam other)
        {
            return 
                base.Equals((Param) other) && this.Value == other.Value;
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
