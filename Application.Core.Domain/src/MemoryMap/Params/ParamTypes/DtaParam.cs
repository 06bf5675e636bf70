/*
 * Parameter whose table slot holds a four-byte address, while its content is a DtaParamInPool kept
 * in ObjectValue. Serialize and Deserialize handle only the address, so the pooled content is not
 * part of this binary form. Equality compares the pooled content and ignores Address.
 */
using System;
using System.IO;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
	public class DtaParam : Param, IEquatable<DtaParam>
	{
		public int Address { get; set; }
		
		public DtaParamInPool GetValue()
		{
			return (DtaParamInPool)ObjectValue;
		}
		
		public void SetValue(DtaParamInPool value)
		{
			ObjectValue = value;
		}
		
		public DtaParam()
		{
			// Both constructors start from an empty DtaParamInPool, so GetValue on a new instance
			// does not return null.
			SetValue(new DtaParamInPool());
		}

		public DtaParam(int index) : base(index)
		{
			Type = ParamType.Dta;
            Length = 4; // Длина для хранения указателя в структуре.
            
            SetValue(new DtaParamInPool());
		}

		public override void Deserialize(BinaryReader reader)
		{
			Address = reader.ReadInt32();
		}
		
		public override void Serialize(BinaryWriter writer)
		{
			writer.Write(Address);
		}
		
		public override bool Equals(object obj)
        {
            return Equals(obj as DtaParam);
        }
        
        public bool Equals(DtaParam other)
        {
            return base.Equals(other) && this.ObjectValue != null && this.ObjectValue.Equals(other.ObjectValue);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}
}
