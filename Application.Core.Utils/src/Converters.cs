/*
 * Provides stateless extension methods that convert between strings, bytes, hex text, bit sets and
 * time units. Most are independent; a few reuse another overload: ToHexString on byte[] uses the
 * byte overload, ReverseEveryByte uses Reverse, and the byte ToA1A8Standard uses the short one.
 * Most parsing helpers return 0 on bad input instead of throwing. AsciiStringToByte and HexToBytes
 * let framework exceptions through. Time conversions compute in double and truncate toward zero
 * when they cast back to an integer type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Application.Core.Utils
{
    [ExcludeFromCodeCoverage]
    public static class Converters
    {
        #region Common types

        #region string
        public static byte[] ToBytes(this string input)
        {
            return Encoding.UTF8.GetBytes(input);
        }

        public static string ToUTF8String(this byte[] bytes)
        {
            if(bytes == null)
            {
                return string.Empty;
            }

            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Parses decimal text, so "200" gives 200. TryParse leaves ret at 0 on failure, so "300"
        /// or "ab" both return 0, the same as "0".
        /// </summary>
        public static byte UTF8ToByte(this string input)
        {
            byte ret = 0;
            byte.TryParse(input, out ret);
            return ret;
        }

        /// <summary>
        /// Reads the string in two-character pairs at even offsets, so "0AFF" becomes {0x0A, 0xFF}.
        /// An invalid pair throws from Convert.ToByte.
        /// </summary>
        public static byte[] HexToBytes(this string hexString)
        {
            return Enumerable.Range(0, hexString.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(hexString.Substring(x, 2), 16))
                .ToArray();
        }

        #endregion

        #region object

        //This method does not work with string - the string has to be encoded first
        public static byte[] ToBytes(this object obj)
        {
            // SizeOf and StructureToPtr use the unmanaged layout of the value, so the bytes follow
            // its marshalling layout, not managed memory.
            int size = Marshal.SizeOf(obj);
            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(obj, ptr, false);
            byte[] bytes = new byte[size];
            Marshal.Copy(ptr, bytes, 0, size);
            Marshal.FreeHGlobal(ptr);

            return bytes;
        }

        #endregion

        #endregion

        #region byte

        public static string ToStringWithZeros(this byte value)
        {
            // Pads to two digits only below 10, so 7 gives "07" and 42 gives "42". Values of 100
            // or more keep all three digits.
            return (value < 10 ? "0" : string.Empty) + value.ToString();
        }

        public static byte AsciiStringToByte(this string value)
        {
            // Convert.ToByte parses decimal text: it returns 0 for null and throws on non-numeric
            // text or values above 255.
            return Convert.ToByte(value);
        }

        #endregion

        #region string
        public static uint HexToUInt(this string value)
        {
           uint returnValue;
           // HexNumber does not accept a "0x" prefix, so "1F" gives 31 but "0x1F" fails and
           // returns 0. A result of 0 cannot be told apart from the input "0".
           if (!uint.TryParse(value, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out returnValue))
                return 0;
            return returnValue;
        }

        public static ushort HexToUShort(this string value)
        {
            ushort returnValue;
            if (!ushort.TryParse(value, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out returnValue))
                return 0;
            return returnValue;
        }

        public static byte HexToByte(this string value)
        {
            byte returnValue;
            if (!byte.TryParse(value, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out returnValue))
                return 0;
            return returnValue;
        }

        public static byte[] HexToByteArray(this string value, bool omit0x = false)
        {
            // With omit0x the first character pair is skipped. For "0x1A2B", numberChars is 3, the
            // array holds 2, and the loop parses "1A" and "2B". Any trailing odd character is
            // ignored.
            int prefix = omit0x ? 1 : 0;
            int numberChars = value.Length/2;
            byte[] returnValues = new byte[numberChars - prefix];

            int index = 0;
            for (int i = prefix; i < numberChars; i++)
            {
                try
                {
                    returnValues[index] = byte.Parse(value.Substring(i*2, 2), NumberStyles.HexNumber);
                }
                catch (Exception)
                {
                    // A pair that is not valid hex becomes 0 rather than stopping the conversion,
                    // so the output length always matches the pair count.
                    returnValues[index] = 0;
                }
                index++;
            }
            return returnValues;
        }

        #endregion

        #region byte

        public static string ToHexString(this byte value)
        {
            return value.ToString("X2");
        }

        #endregion

        #region ushort
        public static string ToHexString(this ushort value)
        {
            return value.ToString("X4");
        }
        #endregion

        #region long

        public static string ToHexString(this long value)
        {
            // X16 writes the two's-complement bits for negative values, so -1 gives sixteen F
            // digits.
            return value.ToString("X16");
        }

        #endregion

        #region uint

        public static string ToHexString(this uint value, int padDigits = 8)
        {
            // A padDigits of zero or less gives the plain "X" format with no padding. For 255, the
            // default of 8 gives "000000FF", while 0 gives "FF".
            return value.ToString("X" + (padDigits > 0 ? padDigits.ToString() : ""));
        }

        #endregion

        #region int

        public static string ToHexString(this int value, int padDigits = 8)
        {
            return value.ToString("X" + (padDigits > 0 ? padDigits.ToString() : ""));
        }

        #endregion

        #region byte[]

        public static string ToHexString(this byte[] data, int iStartIdx = 0, int iLength = -1)
        {
            string sValue = "";
            // A negative length means "to the end". With a 4-byte array and iStartIdx 1, iLength
            // becomes 3.
            if (iLength < 0 && data != null)
                iLength = data.Length - iStartIdx;

            // A null or empty array, or a range running past the end, yields an empty string
            // rather than an exception.
            if (data != null && data.Length > 0 && (iStartIdx + iLength) <= data.Length)
            {
                for (int i = iStartIdx; i < iStartIdx + iLength; i++)
                {
                    sValue += ToHexString(data[i]);
                }
            }
            return sValue;
        }


        public static byte ToByte(this ICollection<bool> values)
        {
            byte ret = 0x00;
            int pow = 1;
            // The first element maps to bit 0, the next to bit 1, and so on. {true, false, true}
            // gives 1 + 4 = 5.
            foreach (bool value in values)
            {
                ret += (byte) (value ? pow : 0);
                pow <<= 1;
            }

            return ret;
        }

        #endregion

        #region UInt32

        public static uint ToUint(this string str)
        {
            uint ret = 0;

            try
            {
                // Any parse failure, including null, overflow or a negative sign, is swallowed,
                // and 0 is returned.
                ret = uint.Parse(str);
            }
            catch (Exception)
            {
            }

            return ret;
        }

        public static long MilisecondsToSeconds(this long miliseconds)
        {
            // Division in double then a cast truncates, so 1999 ms gives 1 second.
            return (long)(miliseconds/1000d);
        }

        public static uint MilisecondsToSeconds(this uint miliseconds)
        {
            return (uint)(miliseconds / 1000d);
        }

        public static long TenMilisecondsToSeconds(this long miliseconds)
        {
            return (long)(miliseconds / 100d);
        }

        public static double TenMilisecondsToSeconds(this uint miliseconds)
        {
            // The uint overloads of the TenMiliseconds conversions return double and keep the
            // fraction: 250 units gives 2.5 seconds. The long overload returns 2.
            return (double)(miliseconds / 100d);
        }

        public static long TenMilisecondsToMinutes(this long value)
        {
            // One minute is 6000 ten-millisecond units, and one hour is 360000, as in the methods
            // below.
            return (long)(value / 6000d);
        }

        public static double TenMilisecondsToMinutes(this uint value)
        {
            return (double)(value / 6000d);
        }

        public static uint TenMilisecondsToMinutes(this double value)
        {
            return (uint)(value / 6000d);
        }

        public static long TenMilisecondsToHours(this long value)
        {
            return (long)(value / 360000d);
        }

        public static double TenMilisecondsToHours(this uint value)
        {
            return (double)(value / 360000d);
        }

        public static uint TenMilisecondsToHours(this double value)
        {
            return (uint)(value / 360000d);
        }

        public static long SecondsToMiliseconds(this long miliseconds)
        {
            return (long)(miliseconds * 1000d);
        }

        public static long SecondsToTenMiliseconds(this long seconds)
        {
            return (long)(seconds * 100d);
        }

        public static uint SecondsToTenMiliseconds(this uint seconds)
        {
            return (uint)(seconds * 100d);
        }

        public static long SecondsToTenMiliseconds(this double seconds)
        {
            return (long)(seconds * 100d);
        }

        public static uint TenMilisecondsToMiliseconds(this uint tenMiliseconds)
        {
            return (uint)(tenMiliseconds * 10d);
        }

        public static long TenMilisecondsToMiliseconds(this long tenMiliseconds)
        {
            return (long)(tenMiliseconds * 10d);
        }

        public static uint MilisecondsToTenMiliseconds(this uint miliseconds)
        {
            return (uint)(miliseconds / 10d);
        }

        public static long MilisecondsToTenMiliseconds(this long miliseconds)
        {
            return (long)(miliseconds / 10d);
        }

        public static long MilisecondsToTenMiliseconds(this double miliseconds)
        {
            return (long)(miliseconds / 10d);
        }

        public static long MinutesToTenMiliseconds(this long value)
        {
            // 60 seconds times 100 units per second: 2 minutes gives 12000.
            return (long)(value * 60d * 100d);
        }

        public static uint MinutesToTenMiliseconds(this uint value)
        {
            return (uint)(value * 60d * 100d);
        }

        public static long MinutesToTenMiliseconds(this double value)
        {
            return (long)(value * 60d * 100d);
        }

        public static long HoursToTenMiliseconds(this long value)
        {
            return (long)(value * 60d * 60d * 100d);
        }

        public static uint HoursToTenMiliseconds(this uint value)
        {
            return (uint)(value * 60d * 60d * 100d);
        }

        public static long HoursToTenMiliseconds(this double value)
        {
            return (long)(value * 60d * 60d * 100d);
        }
        #endregion

        #region Byte[]

        public static int GetFirstOccurance(this byte[] byteArray, byte byteToFind)
        {
            // Returns -1 when the byte is absent. Array.IndexOf throws on a null array.
            return Array.IndexOf(byteArray, byteToFind);
        }

        #endregion


        public static string ToA1A8Standard(this short value)
        {
            // Maps a zero-based index to a hex code whose low nibble runs 1 to 8 within each group
            // of eight, and each group raises the high nibble by one from A. For example, 10 gives
            // numb 2 and multp 1, so 0xA1 + 0x10 + 2 = 0xB3, which prints "B3". The index 0 gives
            // "A1" and 7 gives "A8".
            int start = 0xA1;
            int numb = value % 8;
            int multp = value / 8;
            var s = (short) (start + (multp << 4) + numb);
            return s.ToString("X2");
        }

        public static string ToA1A8Standard(this byte value)
        {
            return ToA1A8Standard((short)value);
        }

        public static byte Reverse(this byte value)
        {
            // Mirrors the bit order, so bit 0 swaps with bit 7, bit 1 with bit 6, and so on. 0x01
            // becomes 0x80 and 0x0F becomes 0xF0.
            return (byte)(((value & 0B00000001) << 7) | 
                          ((value & 0B00000010) << 5) | 
                          ((value & 0B00000100) << 3) | 
                          ((value & 0B00001000) << 1) | 
                          ((value & 0B00010000) >> 1) | 
                          ((value & 0B00100000) >> 3) |
                          ((value & 0B01000000) >> 5) |
                          ((value & 0B10000000) >> 7));
        }

        public static byte[] ReverseEveryByte(this byte[] values)
        {
            // Writes into a new array, so the input is left unchanged.
            byte[] result = new byte[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                result[i] = values[i].Reverse();
            }

            return result;            
        }

        /// <summary>
        /// Convert the string to a byte array. Order is kept.
        /// </summary>
        /// <param name="str">String to convert.</param>
        /// <returns>The byte array.</returns>
        public static byte[] GetBytes(this string str)
        {
            // Copies the raw UTF-16 code units, two bytes per char, in the machine's byte order.
            // This is not UTF-8 like ToBytes, and only GetString reverses it.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Convert the byte array to its string representation. Order is kept.
        /// </summary>
        /// <param name="bytes">Array to convert.</param>
        /// <returns>String representation.</returns>
        public static string GetString(this byte[] bytes)
        {
            // Rebuilds chars from pairs of bytes laid out by GetBytes. The char count is the byte
            // length divided by two.
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }
    }
}
