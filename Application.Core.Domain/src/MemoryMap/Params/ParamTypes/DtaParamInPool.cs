/*
 * Content of a pooled block: an allocated size, a used size and the used bytes. Deserialize reads
 * two Int32 counts and then UsedBytes bytes. Serialize writes the counts, then Data in reversed
 * byte order, then 0xFF filler up to AllocatedBytes. Equality compares only Data, byte by byte.
 */
using System;
using System.Linq;
using System.Text;

using Application.Core.Utils.BinaryReadersWriters;
using System.IO;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;
using System.Numerics;

namespace Application.Core.Domain.MemoryMap.Params.ParamTypes
{
	public class DtaParamInPool : ISerializable, IEquatable<DtaParamInPool>
	{
		public int AllocatedBytes { get; set; }
		public int UsedBytes { get; set; }
		public byte[] Data { get; set; } = new byte[0];

		public void Deserialize(BinaryReader reader)
		{
			AllocatedBytes = reader.ReadInt32();
			UsedBytes = reader.ReadInt32();

			Data = UsedBytes == 0 ? new byte[0] : reader.ReadBytes(UsedBytes);
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(AllocatedBytes);
			writer.Write(UsedBytes);
			if (Data != null)
			{
				writer.Write(Data.Reverse().ToArray());
			}

			// Example: AllocatedBytes 16 and UsedBytes 10 add six 0xFF bytes. The filler size
			// comes from UsedBytes, not from Data.Length.
			int paddingLength = AllocatedBytes - UsedBytes;
			if (paddingLength > 0) // если количество занимаемых байт недостигнуто, то добить остаток FF'ми.
			{
				byte[] padding = Enumerable.Repeat((byte)0xFF, paddingLength).ToArray();
				writer.Write(padding);
			}
		}
		
		public override string ToString()
		{
            StringBuilder builder = new StringBuilder();
            builder.Append($"{AllocatedBytes}, {UsedBytes} [");
			foreach (var b in Data)
			{
                builder.Append($"{b}, ");
            }

            return builder.ToString();
		}
		
		public override bool Equals(object obj)
        {
            return Equals(obj as DtaParamInPool);
        }

        public bool Equals(DtaParamInPool other)
        {
            // The size counts are not compared, so two blocks with the same Data but different
            // AllocatedBytes are equal.
            if (other == null)
            {
                return false;
            }
            
            var fArr = Data;
            var sArr = other.Data;
            
            if (fArr.Length != sArr.Length)
            {
                return false;
            }
            
            for (int i = 0; i < fArr.Length; ++i)
            {
                if (fArr[i] != sArr[i])
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}
}
