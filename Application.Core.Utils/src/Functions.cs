using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Application.Core.Resources;

namespace Application.Core.Utils
{
    /// <summary>
    /// General helpers: numbers out of SNAP text, escaping, serial number and percent formatting,
    /// enum descriptions and the text checks used by the input fields.
    /// Helpers that need domain types (e.g. OsmDeviceType, DeviceModules) are written here over
    /// Enum or IEnumerable, since this project must not depend on the domain project.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Serials below this value belong to devices whose serial is printed as 7 hex digits; the
        /// others are printed as 9 decimal digits.
        /// </summary>
        private const uint HexSerialNumberLimit = 0x10000000;
        private const int HexSerialNumberLength = 7;
        private const int DecimalSerialNumberLength = 9;
        private const uint DecimalSerialNumberMax = 999999999;
        private const int EncryptionKeyMaxLength = 63;
        private const char EscapeChar = '\\';

        #region Strings

        /// <summary>
        /// Removes the placeholder marks ("{1}", "{2}", ...) a resource text carries and the spaces
        /// left around them, e.g. "Peripheral {1} lost" gives "Peripheral lost".
        /// </summary>
        public static string StripMarks(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;

            var stripped = Regex.Replace(text, @"\{\d+\}", string.Empty);
            stripped = Regex.Replace(stripped, @"\s{2,}", " ");
            return stripped.Trim();
        }

        /// <summary>
        /// Returns a separate copy of the text. With throwOnNull a null text throws
        /// ArgumentNullException; otherwise null gives null.
        /// </summary>
        public static string StringClone(this string value, bool throwOnNull = true)
        {
            if (value == null)
            {
                if (throwOnNull)
                    throw new ArgumentNullException(nameof(value));
                return null;
            }

            return new string(value.ToCharArray());
        }

        /// <summary>
        /// Puts the escape char '\' before every char of the text that is in chars, e.g. with
        /// { '\\', '"' } the text a"b gives a\"b.
        /// </summary>
        public static string GetEscapedString(string text, char[] chars)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;

            var builder = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                if (chars.Contains(c))
                    builder.Append(EscapeChar);
                builder.Append(c);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Reverses GetEscapedString: an escape char followed by one of chars gives that char.
        /// </summary>
        public static string GetUnEscapedString(string text, char[] chars)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;

            var builder = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == EscapeChar && i + 1 < text.Length && chars.Contains(text[i + 1]))
                    i++;
                builder.Append(text[i]);
            }

            return builder.ToString();
        }

        public static string EncloseInQuotations(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Keeps letters, digits, spaces and "_", "-", "." so the text can be used as a file name.
        /// </summary>
        public static string RemoveSpecialCharacters(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;

            return new string(text.Where(c => char.IsLetterOrDigit(c) || c == ' ' || c == '_' || c == '-' || c == '.').ToArray());
        }

        /// <summary>
        /// One item per ASCII code 0..127, so an item's index equals its code. Printable chars are
        /// shown as themselves, the others as their hex code (e.g. "0x0D").
        /// </summary>
        public static IEnumerable<string> GetAllAsciiCharacters()
        {
            for (int code = 0; code < 128; code++)
            {
                yield return code > 0x20 && code < 0x7F ? ((char)code).ToString() : "0x" + code.ToString("X2");
            }
        }

        /// <summary>
        /// A code is available when it neither equals a used code nor is a prefix of one (or the
        /// other way round), because the panel accepts a code as soon as its digits match.
        /// </summary>
        public static bool IsAvialableCode(this string code, string usedCode)
        {
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(usedCode))
                return true;

            return !code.StartsWith(usedCode, StringComparison.Ordinal) && !usedCode.StartsWith(code, StringComparison.Ordinal);
        }

        #endregion

        #region Numbers out of SNAP text

        /// <summary>
        /// Reads the number at the start of text (decimal with an optional '-', or hex digits when
        /// isHex). readSymbols is the count of chars used. No number at the start throws
        /// FormatException. Hex values above int.MaxValue keep their bits (e.g. FFFFFFFF gives -1).
        /// </summary>
        public static int GetFirstNumberInt(string text, out int readSymbols, bool isHex)
        {
            if (isHex)
            {
                var digits = ReadLeading(text, 0, c => Uri.IsHexDigit(c));
                readSymbols = digits.Length;
                return unchecked((int)uint.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            }

            int start = text != null && text.Length > 0 && text[0] == '-' ? 1 : 0;
            var number = ReadLeading(text, start, char.IsDigit);
            readSymbols = start + number.Length;
            return int.Parse((start == 1 ? "-" : string.Empty) + number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the decimal number at the start of text; readSymbols is the count of chars used.
        /// </summary>
        public static uint GetFirstNumberUnsignedInt(string text, out int readSymbols)
        {
            var number = ReadLeading(text, 0, char.IsDigit);
            readSymbols = number.Length;
            return uint.Parse(number, NumberStyles.None, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the number at the start of text with '.' as the decimal separator, e.g. "21.5t"
        /// gives 21.5 and readSymbols 4.
        /// </summary>
        public static double GetFirstNumberDouble(string text, out int readSymbols)
        {
            int start = text != null && text.Length > 0 && text[0] == '-' ? 1 : 0;
            bool dotRead = false;
            var number = ReadLeading(text, start, c =>
            {
                if (c == '.' && !dotRead)
                {
                    dotRead = true;
                    return true;
                }
                return char.IsDigit(c);
            });
            readSymbols = start + number.Length;
            return double.Parse((start == 1 ? "-" : string.Empty) + number, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Constants.FormatProviderWithDot);
        }

        private static string ReadLeading(string text, int start, Func<char, bool> accept)
        {
            if (text == null)
                throw new FormatException("No number in an empty text.");

            int end = start;
            while (end < text.Length && accept(text[end]))
                end++;

            if (end == start)
                throw new FormatException("The text does not start with a number.");

            return text.Substring(start, end - start);
        }

        #endregion

        #region Bytes

        /// <summary>
        /// Joins up to 8 bytes into one number, first byte lowest (little-endian), e.g. {0x01, 0x02}
        /// gives 0x0201. Bytes past the eighth are ignored.
        /// </summary>
        public static ulong BytesToValue(byte[] data)
        {
            ulong result = 0;
            if (data == null)
                return result;

            for (int i = Math.Min(data.Length, 8) - 1; i >= 0; i--)
            {
                result = (result << 8) | data[i];
            }

            return result;
        }

        /// <summary>
        /// Reads the 4 bytes at offset as a big-endian int, the memory map's order, e.g. 00 00 01 02
        /// gives 258.
        /// </summary>
        public static int GetInt(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }

        /// <summary>
        /// Copies src into target starting at index; target keeps its length.
        /// </summary>
        public static void ReplaceArrayContent(byte[] target, byte[] src, int index)
        {
            Array.Copy(src, 0, target, index, src.Length);
        }

        #endregion

        #region Enums

        /// <summary>
        /// Display text of an enum member: its [Description] looked up as a resource key, or the
        /// description itself when no such resource exists, or the member name without a
        /// description. A UniversalValue gives its text; other values give ToString().
        /// </summary>
        public static string EnumDescriptionToString(this object value)
        {
            if (value == null)
                return string.Empty;

            if (value is UniversalValue universalValue)
                return universalValue.RepresentationValue;

            if (!(value is Enum enumValue))
                return value.ToString();

            var description = GetAttributeDescription(enumValue);
            string localized = null;
            try
            {
                localized = Resource.ResourceManager.GetString(description, CultureInfo.CurrentUICulture);
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                localized = null;
            }

            return string.IsNullOrEmpty(localized) ? description : localized;
        }

        /// <summary>
        /// The raw [Description] text of an enum member (often a resource key), or the member
        /// name when it has none.
        /// </summary>
        public static string GetAttributeDescription(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>(false);
            return attribute != null ? attribute.Description : name;
        }

        /// <summary>
        /// True when the enum member is marked [Delayed] (input response types that react with a
        /// delay).
        /// </summary>
        public static bool GetAttributeDelayed(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<Attributes.DelayedAttribute>(false) != null;
        }

        #endregion

        #region Collections

        /// <summary>
        /// True when source holds every item of items.
        /// </summary>
        public static bool ContainsAll<T>(this IEnumerable<T> source, IEnumerable<T> items)
        {
            if (items == null)
                return true;
            if (source == null)
                return !items.Any();

            var sourceList = source as ICollection<T> ?? source.ToList();
            return items.All(sourceList.Contains);
        }

        /// <summary>
        /// Bit n of the mask is set when partition n is marked true, e.g. {0: true, 2: true} gives 5.
        /// </summary>
        public static int GetPartitionsMask(this IDictionary<short, bool> partitions)
        {
            int mask = 0;
            if (partitions == null)
                return mask;

            foreach (var partition in partitions)
            {
                if (partition.Value && partition.Key >= 0 && partition.Key < 32)
                    mask |= 1 << partition.Key;
            }

            return mask;
        }

        #endregion

        #region Formatting

        /// <summary>
        /// value as a percentage of max, limited to 0..100; a max of 0 or less gives 0.
        /// </summary>
        public static int ChangeAsPercent(double value, double max)
        {
            if (max <= 0)
                return 0;

            var percent = (int)(value * 100.0 / max);
            return Math.Max(0, Math.Min(100, percent));
        }

        /// <summary>
        /// The value followed by the percent unit, e.g. "57 %" or, without the space, "57%".
        /// </summary>
        public static string ValueToPercentString(int value, bool withSpace = true)
        {
            var unit = Resource.UnitPercentSufix;
            if (string.IsNullOrEmpty(unit))
                unit = "%";
            return value.ToString(CultureInfo.InvariantCulture) + (withSpace ? " " : string.Empty) + unit;
        }

        /// <summary>
        /// Date and time down to milliseconds, for logs, e.g. "2024-05-01 13:45:10.123".
        /// </summary>
        public static string LongDateTimeString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        public static TimeSpan MilisecondsToTimeSpan(long miliseconds)
        {
            return TimeSpan.FromMilliseconds(miliseconds);
        }

        #endregion

        #region Wireless serial numbers

        /// <summary>
        /// With hex the serial is written as hex, at least 7 digits (the form SNAP sections carry).
        /// Otherwise it is written the way it is printed on the device: 7 hex digits for serials
        /// below 0x10000000, else 9 decimal digits. A serial too large for 9 decimal digits throws
        /// ArgumentException.
        /// </summary>
        public static string WirelessDeviceSerialNumberToString(this uint serialNumber, bool hex = false)
        {
            if (hex || serialNumber < HexSerialNumberLimit)
                return serialNumber.ToString("X" + HexSerialNumberLength, CultureInfo.InvariantCulture);

            if (serialNumber > DecimalSerialNumberMax)
                throw new ArgumentException($"Serial number {serialNumber} has more than {DecimalSerialNumberLength} digits.");

            return serialNumber.ToString("D" + DecimalSerialNumberLength, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reverses WirelessDeviceSerialNumberToString: up to 7 chars are read as hex, 8 or 9 as
        /// decimal. Text that does not parse gives 0.
        /// </summary>
        public static uint StringToWirelessDeviceSerialNumber(this string text)
        {
            uint serial = 0;
            if (string.IsNullOrWhiteSpace(text))
                return serial;

            text = text.Trim();
            if (text.Length <= HexSerialNumberLength)
            {
                if (!uint.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out serial))
                    serial = 0;
            }
            else if (text.Length <= DecimalSerialNumberLength)
            {
                if (!uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out serial))
                    serial = 0;
            }

            return serial;
        }

        /// <summary>
        /// Count of chars of the printed serial: 7 for hex serials, 9 for decimal ones and for 0
        /// (no device known yet).
        /// </summary>
        public static int SerialNumberLength(uint serialNumber)
        {
            return serialNumber > 0 && serialNumber < HexSerialNumberLimit ? HexSerialNumberLength : DecimalSerialNumberLength;
        }

        #endregion

        #region Text checks (true = the text is accepted)

        public static bool IsWirelessDeviceSerialNumberCharacter(string text)
        {
            return text != null && text.All(Uri.IsHexDigit);
        }

        public static bool IsOnlyDigits(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(c => c >= '0' && c <= '9');
        }

        public static bool IsOnlyDigitsEmptyable(string text)
        {
            return string.IsNullOrEmpty(text) || IsOnlyDigits(text);
        }

        public static bool IsOnlyHexCharacters(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(Uri.IsHexDigit);
        }

        /// <summary>
        /// Account-style code: exactly 4 hex digits.
        /// </summary>
        public static bool IsHexCodeText(string text)
        {
            return text != null && text.Length == 4 && text.All(Uri.IsHexDigit);
        }

        /// <summary>
        /// Access code: 4 to 7 digits.
        /// </summary>
        public static bool IsCodeText(string text)
        {
            return IsOnlyDigits(text) && text.Length >= 4 && text.Length <= 7;
        }

        /// <summary>
        /// Access code under the stricter (grade 3) rule: 6 to 7 digits.
        /// </summary>
        public static bool IsLongCodeText(string text)
        {
            return IsOnlyDigits(text) && text.Length >= 6 && text.Length <= 7;
        }

        /// <summary>
        /// Phone number: an optional leading '+' and then digits.
        /// </summary>
        public static bool IsPhoneNumber(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^\+?[0-9]+$");
        }

        public static bool IsPhoneNumberEmptyable(string text)
        {
            return string.IsNullOrEmpty(text) || IsPhoneNumber(text);
        }

        public static bool IsValidPort(string text)
        {
            return IsOnlyDigits(text) && int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var port) && port >= 1 && port <= 65535;
        }

        /// <summary>
        /// Basic text (addresses, APN fields): printable ASCII only; may be empty.
        /// </summary>
        public static bool IsValidBasicText(string text)
        {
            return text == null || text.All(c => c >= 0x20 && c < 0x7F);
        }

        /// <summary>
        /// Encryption key: 1 to 63 printable ASCII chars (the key field holds 64 bytes with the zero).
        /// </summary>
        public static bool IsValidEncryptionKey(string key)
        {
            return !string.IsNullOrEmpty(key) && key.Length <= EncryptionKeyMaxLength && IsValidBasicText(key);
        }

        #endregion
    }
}
