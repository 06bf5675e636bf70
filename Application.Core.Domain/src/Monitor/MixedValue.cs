/*
 * Holds one value that is an integer, a string or a byte array, tagged by the public type field
 * that records which kind was set last. Each constructor and each setter writes the tag along with
 * its own backing field and leaves the other fields as they were, so readers should check type
 * before trusting a getter. Monitor event classes build it from their payload bytes: a
 * BinaryString instance is decoded to text through VString, while a ByteArray instance is read
 * byte by byte through GetArrayItem.
 */
using System;
using System.Text;

namespace Application.Core.Domain.Monitor
{
    /// <summary>
    /// Объединение целочисленных и строковых значений
    /// </summary>
    public class MixedValue
    {
        /// <summary>
        /// Tag that decides what VString, Empty and GetArrayItem return; the setters overwrite it,
        /// so assigning VInteger after VString makes VString read as an empty string.
        /// </summary>
        public EventDataType type;

        int valueInteger;
        string valueString = "";
        /// <summary>
        /// Set only by the string constructor and exposed only through StringZeroTerminated;
        /// VString does not consult it.
        /// </summary>
        bool stringZeroTerminated;
        byte[] valueByteArray = null;

        public MixedValue()
        {
            valueInteger = 0;
            valueString = "";
            valueByteArray = null;
        }

        public int VInteger
        {
            get
            {
                return valueInteger;
            }
            set
            {
                this.type = EventDataType.Integer;
                valueInteger = value;
            }
        }

        public bool StringZeroTerminated
        {
            get
            {
                return this.stringZeroTerminated;
            }
        }

        public byte[] VByteArray
        {
            get
            {
                return this.valueByteArray;
            }
            set
            {
                this.type = EventDataType.ByteArray;
                this.valueByteArray = value;
            }
        }

        /// <summary>
        /// Returns the stored text only for String, decodes the byte array for BinaryString, and
        /// yields an empty string for Integer, ByteArray or any other tag.
        /// </summary>
        public string VString
        {
            get
            {
                string v = "";
                switch (this.type)
                {
                    case EventDataType.String:
                        v = valueString;
                        break;
                    case EventDataType.BinaryString:
                        v = GetString(valueByteArray);
                        break;
                    default:
                        v = "";
                        break;
                }
                return v;
            }
            set
            {
                this.type = EventDataType.String;
                valueString = value;
            }
        }

        public MixedValue(int init)
        {
            type = EventDataType.Integer;
            valueInteger = init;
        }

        public MixedValue(string init, bool zeroTerminated)
        {
            type = EventDataType.String;
            valueString = init;
            stringZeroTerminated = zeroTerminated;
        }

        public MixedValue(byte[] fromArray)
            : this(fromArray, 0, fromArray.Length)
        {
        }

        /// <summary>
        /// Copies length bytes starting at offset, so later changes to the caller's array don't
        /// reach this value; Array.Copy throws if offset plus length runs past the source.
        /// </summary>
        public MixedValue(byte[] fromArray, int offset, int length)
        {
            type = EventDataType.ByteArray;
            valueByteArray = new byte[length];
            Array.Copy(fromArray, offset, valueByteArray, 0, length);
        }

        public MixedValue(sbyte[] fromArray)
            : this(fromArray, 0, fromArray.Length)
        {
        }

        /// <summary>
        /// Each signed byte is cast to its unsigned bit pattern, so -1 becomes 255 and -128 becomes
        /// 128.
        /// </summary>
        public MixedValue(sbyte[] fromArray, int offset, int length)
        {
            type = EventDataType.ByteArray;
            valueByteArray = new byte[length];
            for (int ii = 0; ii < length; ii++)
            {
                byte valueByte = (byte)fromArray[offset + ii];
                valueByteArray[ii] = valueByte;
            }
        }
        /// <summary>
        /// Copies the whole array and tags it BinaryString, which makes VString decode it as text
        /// and GetArrayItem return 0 for every index.
        /// </summary>
        public MixedValue(byte[] fromArray, bool isBinaryString)
        {
            type = EventDataType.BinaryString;
            valueByteArray = new byte[fromArray.Length];
            Array.Copy(fromArray, 0, valueByteArray, 0, fromArray.Length);
        }

        /// <summary>
        /// Проверка на пустое значение
        /// </summary>
        /// <returns>Пусто/Не пусто</returns>
        public bool Empty()
        {
            // зануляемое значение
            if (this.type == EventDataType.None)
                return true;

            // проверка пустого массива или пустой бинарной строки
            if (this.type == EventDataType.ByteArray || this.type == EventDataType.BinaryString)
            {
                // A null or zero-length array counts as empty for both byte kinds, while an empty
                // string or a zero integer does not.
                if (valueByteArray == null || valueByteArray.Length == 0)
                    return true;
            }

            // целочисленное и строки всегда не будут пусты
            return false;
        }

        /// <summary>
        /// Чтение элемента массива байт
        /// </summary>
        /// <param name="index">Индекс запрашиваемого элемента массива</param>
        /// <returns></returns>
        public byte GetArrayItem(int index)
        {
            // Any index outside 0..Length-1, a null array or a tag other than ByteArray yields 0,
            // which can't be told apart from a stored zero byte.
            if (this.type != EventDataType.ByteArray ||
                valueByteArray == null ||
                valueByteArray.Length <= index ||
                index < 0)
                return 0;
            return valueByteArray[index];
        }

        /// <summary>
        /// Decodes the bytes up to the first zero byte as UTF-8: for bytes 0x41 0x42 0x00 0x43 the
        /// loop stops at maxPos 2 and the result is "AB". If decoding throws, the same prefix is
        /// returned as uppercase hex without dashes, here "4142".
        /// </summary>
        private string GetString(byte[] input)
        {
            int maxPos = 0;
            while (maxPos < input.Length && input[maxPos] > 0)
            {
                ++maxPos;
            }
            UTF8Encoding utf8 = new UTF8Encoding();
            string outString = "";
            try
            {
                outString = System.Text.Encoding.UTF8.GetString(input, 0, maxPos);
            }
            catch (Exception exc)
            {
                outString = BitConverter.ToString(input, 0, maxPos).Replace("-", "");
            }
            return outString;
        }
    }
}
