/*
 * Two-byte unsigned parameter whose Value is kept in ObjectValue and read back with
 * Convert.ToUInt16, so whatever is stored there must convert to a ushort. It reads and writes one
 * UInt16, and equality requires matching base fields and value.
 */
using System;
using System.IO;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class WordParam : Param, IEquatable<WordParam>
    {
        public ushort Value
        {
            get { return Convert.ToUInt16(ObjectValue); }
            set { ObjectValue = value; }
        }

        /// <summary>
        /// Leaves Type and Length unset. Value reads as 0, because Convert.ToUInt16 maps null to 0.
        /// </summary>
        public WordParam()
        {
        }
        
        public WordParam(int index) : base(index)
        {
            Type = ParamType.Word;
            Length = 2;
            Value = 0;
        }
        
        public override void Deserialize(BinaryReader reader)
        {
            ObjectValue = reader.ReadUInt16();
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Value);
        }
        
        public override bool Equals(object obj)
        {
            return this.Equals(obj as WordParam);
        }
        
        public bool Equals(WordParam other)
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
