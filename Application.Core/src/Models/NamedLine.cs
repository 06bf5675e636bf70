/*
 * Value type for a line index that also has a letter-and-number name, with each letter covering
 * eight consecutive indexes. It converts implicitly to its int Index and explicitly from an int,
 * and compares and orders by Index. It implements IConvertible, mostly by converting Index.
 * Equality with an int looks only at Index, while equality with another NamedLine also checks the
 * derived letter and number.
 */
using System;
using System.Linq;

namespace Application.Core.Models
{
    public struct NamedLine : IConvertible, IComparable<NamedLine>, IComparable<int>, IEquatable<NamedLine>,
        IEquatable<int>
    {
        public int Index { get; }
        public int NamedIndex { get; }
        public char LinePrefix { get; }

        public NamedLine(int index)
        {
            // Index 1 gives 65 + 0 = 'A' and NamedIndex 1, so "A1". Index 9 gives 65 + 1 = 'B' and
            // (8 % 8) + 1 = 1, so "B1", and index 16 gives "B8". Integer division truncates toward
            // zero, so index 0 gives 'A' and NamedIndex (-1 % 8) + 1 = 0, which is "A0".
            int prefix = (65 + (index - 1) / 8);
            Index = index;
            LinePrefix = (char)prefix;
            NamedIndex = (Index - 1) % 8 + 1;
        }

        /// <summary>
        /// Get string view. It looks like A1, A2...
        /// </summary>
        public override string ToString() => $"{LinePrefix}{NamedIndex}";

        public override int GetHashCode()
        {
            // Mixes all three fields. Since the constructor derives all three from Index, equal
            // NamedLine values hash alike.
            var hashCode = 370954128;
            hashCode = hashCode * -1521134295 + Index.GetHashCode();
            hashCode = hashCode * -1521134295 + NamedIndex.GetHashCode();
            hashCode = hashCode * -1521134295 + LinePrefix.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Lets a NamedLine be used wherever an int is expected, yielding Index.
        /// </summary>
        public static implicit operator int(NamedLine nl) => nl.Index;

        /// <summary>
        /// Runs the constructor, so the letter and number are computed from the int.
        /// </summary>
        public static explicit operator NamedLine(int i) => new NamedLine(i);

        #region IComparable implementation

        public int CompareTo(NamedLine other) => Index.CompareTo(other.Index);

        public int CompareTo(int other) => Index.CompareTo(other);

        #endregion


        public override bool Equals(object obj)
        {
            // A boxed int is compared with Index only; any other type, null included, is unequal.
            if (obj is int val)
                return this.Equals(val);
            if (obj is NamedLine nL)
                return this.Equals(nL);

            return false;
        }

        #region IEquatable implementation

        public bool Equals(NamedLine other)
        {
            if (Index.Equals(other.Index) && NamedIndex.Equals(other.NamedIndex))
                return LinePrefix.Equals(other.LinePrefix);
            return false;
        }


        public bool Equals(int other) => Index.Equals(other);

        #endregion

        #region IConvertible implementation

        /// <summary>
        /// Reports Int32, matching the conversions below, which go through Index.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return TypeCode.Int32;
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return Convert.ChangeType(Index, conversionType, provider);
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            // Always true, whatever the index.
            return true;
        }

        public byte ToByte(IFormatProvider provider)
        {
            // Convert throws OverflowException when Index is outside 0 to 255. The other narrow
            // and unsigned conversions below throw the same way outside their own ranges.
            return Convert.ToByte(Index);
        }

        public char ToChar(IFormatProvider provider)
        {
            // Returns the letter, not a character built from Index.
            return LinePrefix;
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(Index);
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(Index);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return Convert.ToSingle(Index);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(Index);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(Index);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(Index);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(Index);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(Index);
        }

        public string ToString(IFormatProvider provider)
        {
            // Ignores the provider and returns the letter-and-number name, such as "A1".
            return ToString();
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(Index);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(Index);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(Index);
        }       

        #endregion
    }
}
