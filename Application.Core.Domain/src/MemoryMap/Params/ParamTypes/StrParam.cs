/*
 * Parameter of type Str with Length 0 and no value accessor or binary form of its own, so reading
 * and writing it through Param does nothing. Equality uses only the base Param fields.
 */
using System;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
    public class StrParam : Param, IEquatable<StrParam>
    {
        public StrParam()
        {
        }
        
        public StrParam(int index) : base(index)
        {
            Length = 0;
            Type = ParamType.Str;
        }
        
        public override bool Equals(object obj)
        {
            return this.Equals(obj as StrParam);
        }
        
        public bool Equals(StrParam other)
        {
            return 
                base.Equals((Param) other);
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
