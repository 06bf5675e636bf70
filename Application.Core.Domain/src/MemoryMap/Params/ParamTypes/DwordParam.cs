/*
 * Four-byte unsigned parameter whose Value is kept in ObjectValue and read back with
 * Convert.ToUInt32. GetMask and SetMask are the bit helpers used by subclasses that pack flags
 * into the value. It reads and writes one UInt32, and equality requires matching base fields and
 * value.
 */
using System;
using System.IO;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class DwordParam : Param, IEquatable<DwordParam>
    {
        public uint Value
        {
            get { return Convert.ToUInt32(ObjectValue); }
            set { ObjectValue =  value; }
        }
        
        /// <summary>
        /// Leaves Type and Length unset. Value reads as 0, because Convert.ToUInt32 maps null to 0.
        /// </summary>
        public DwordParam()
        {
        }

        public DwordParam(int index) : base(index)
        {
            Type = ParamType.Dword;
            Length = 4;
            Value = 0;
        }

        public override void Deserialize(BinaryReader reader)
        {
            ObjectValue = reader.ReadUInt32();
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(Value);
        }

        protected bool GetMask(uint mask)
        {
            return ((Value & mask) != 0);
        }

        protected void SetMask(uint mask, bool set)
        {
            // A mask with several bits sets or clears all of them together; for example,
            // SetMask(0x3, false) on 0x0F leaves 0x0C.
            Value = (set ? Value | mask : Value & ~mask);
        }
        
        public override bool Equals(object obj)
        {
            return Equals(obj as DwordParam);
        }
        
        public bool Equals(DwordParam other)
        {
            return 
                base.Equals(other) && 
                this.Value == other.Value;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
