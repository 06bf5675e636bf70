/*
 * Base for each memory-map parameter. It keeps the table index, ParamType, byte length, group and
 * the value as an untyped ObjectValue, which typed subclasses expose and read or write through
 * BinaryReader and BinaryWriter. GetEmpty builds a placeholder of a given type by reflection.
 * Equality here compares index, type, length and group only, and subclasses add the value.
 */
using System.IO;
using System.Linq;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Params
{
    public abstract class Param : ISerializable
    {
        /// <summary>
        /// Index of a param not (yet) placed in the table; the value MemoryBlock returns for an
        /// out-of-range number.
        /// </summary>
        public const int WrongIndex = -1;

        public int Index { get; set; }
        public ParamType Type { get; set; }
        public int Length { get; set; }
        public object ObjectValue { get; set; }
        public virtual ParamGroup Group { get; set; }
        
        protected Param()
        {
        }
        
        protected Param(int index)
        {
            Index = index;
        }
        
        /// <summary>
        /// Does nothing at this level, so a subclass that has no binary form of its own reads and
        /// writes nothing.
        /// </summary>
        public virtual void Deserialize(BinaryReader reader)
        {
        }

        public virtual void Serialize(BinaryWriter writer)
        {
        }

        public static Param GetEmpty(ParamType type, int index)
        {
            // The class name is the ParamType name plus "Param" in the ParamTypes namespace. For
            // example, ParamType.Dword yields a DwordParam built through its (int index)
            // constructor. If no such class exists, Type.GetType returns null and the call throws.
            return (Param)System.Activator.CreateInstance(System.Type.GetType("Application.Core.Domain.MemoryMap.Params.ParamTypes." + type + "Param"), index);
        }
        
        public override bool Equals(object obj)
        {
            return Equals(obj as Param);
        }
        
        public bool Equals(Param param)
        {
            return (param != null) && (Index == param.Index) && (Type == param.Type) && 
                   (Length == param.Length) && (Group == param.Group);
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        
        public override string ToString()
        {
            return string.Format("{0} [{1}]: {2}|{3}", GetType().Name, Type, Index, (ObjectValue));
        }

        public string ToDebugString()
        {
            return string.Format("{0} [{1}]: {2}|{3}", GetType().Name, Type, Index, (ObjectValue));
        }
    }
}
