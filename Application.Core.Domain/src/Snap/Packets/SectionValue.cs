/*
 * Holds one section of a Snap packet as a type plus a list of typed values, and converts between
 * that model and the section's text form. Parsing starts in the string constructor, which calls
 * DeserializeFrom. It reads an optional leading index number, checks the ':' after it, maps the
 * next character to a SectionType and hands the rest to ParseSingleValues, which fills Values per
 * type; the index, when present, is appended last. Serialize goes the other way from Type and
 * Values, and Equals and GetHashCode are both built on its output. GetValueOfType and
 * GetValueIfAny read typed values out of a collection of sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Utils;
using NLog;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// signle section data data
    /// </summary>
    public class SectionValue : ICloneable, IEquatable<SectionValue>
    {
        /// <summary>
        /// rae data of section (without ':' identifier)
        /// </summary>
        public string RawData { get; private set; } = string.Empty;

        /// <summary>
        /// list of section element values
        /// </summary>
        public IList<object> Values { get; private set; }

        /// <summary>
        /// type of section
        /// </summary>
        public SectionType Type { get; private set; }

        /// <summary>
        /// returns section serialized as string (with ':' identifier)
        /// </summary>
        public string Serialized
        {
            // Recomputed from Type and Values on each read, so it reflects later changes to Values
            // rather than RawData.
            get
            {
                return Serialize();
            }
        }

        public override string ToString()
        {
            // Gives e.g. 'LineIn: 3;7' for a LineIn section with values 3 and 7; each element of
            // Values is joined with ';' using its own ToString.
            string typeString = string.Format("{0}: ", Type);
            string valuesString = string.Join(";", Values);

            return typeString + valuesString;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SectionValue);
        }

        /// <summary>
        /// Two sections are equal when their types match and they serialize to the same text;
        /// RawData and the exact value objects are not compared, and types that Serialize turns
        /// into an empty string are equal whenever Type matches.
        /// </summary>
        public bool Equals(SectionValue other)
        {
            return other != null &&
                   Type == other.Type &&
                   this.Serialized == other.Serialized;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the same two parts that Equals compares, so equal sections hash alike;
                // unchecked lets the multiply by 397 wrap instead of throwing in a checked build.
                return (Type.GetHashCode() * 397) ^ (Serialized ?? string.Empty).GetHashCode();
            }
        }

        /// <summary>
        /// Filters sections by type, takes the match at sectionIndex (0 is the first) and casts its
        /// value at valueId to T. The cast unboxes, so T must be the exact stored type: a value
        /// parsed as uint cannot be read as int. Any failure, such as too few matches, a valueId
        /// past the end or a type mismatch, is logged with every section's ToString and rethrown
        /// unchanged.
        /// </summary>
        public static T GetValueOfType<T>(ICollection<SectionValue> sections, SectionType sectionType, int valueId = 0, int sectionIndex = 0) where T : IConvertible
        {
            try
            {
                var section = sections.Where(s => s.Type == sectionType).ElementAt(sectionIndex);
                return (T)section.Values[valueId];
            }
            catch (Exception ex)
            {
                var sectionsOutput = string.Join("||", sections.Select(s => s.ToString()));
                LogManager.GetCurrentClassLogger().Error(string.Format("Cannot get section {0} from data [{1}]\r\n{2}", sectionType, sectionsOutput, ex));
                throw;
            }
        }

        public static T GetValueIfAny<T>(ICollection<SectionValue> sections, SectionType searchType, T defaultValue = default(T), int valueId = 0, int sectionIndex = 0) where T : IConvertible
        {
            // Needs sectionIndex + 1 matches: sectionIndex 1 asks for the second section of that
            // type, so at least two must exist. Only a missing section yields defaultValue; a bad
            // valueId or a wrong T still throws from GetValueOfType.
            bool containsSection = sections.Count(s => (s.Type == searchType)) >= (sectionIndex + 1);
            return containsSection ? 
                (T)GetValueOfType<T>(sections, searchType, valueId, sectionIndex) :
                defaultValue;
        }

        /// <summary>
        /// serialize data as string
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            char sq = '\"';
            // Missing values fall back to an empty string, so cases that format value1 to value3
            // write nothing for them instead of throwing; SerialNumber reads Values[0] directly
            // and needs at least one value.
            object value1 = Values.Count > 0 ? Values[0] : string.Empty;
            object value2 = Values.Count > 1 ? Values[1] : string.Empty;
            object value3 = Values.Count > 2 ? Values[2] : string.Empty;

            switch (Type)
            {
                case SectionType.Active:
                    return "e";
                case SectionType.Inactive:
                    return "d";
                case SectionType.SerialNumber:
                    // Formats as uppercase hex: an int value 255 becomes 'NFF'.
                    return string.Format("N{0:X}", Values[0]);

                case SectionType.Name:
                    // Backslash and double quote are escaped before the name is wrapped in double
                    // quotes, the form ParseSingleValues reads back.
                    var escapedNameString = Functions.GetEscapedString(value1.ToString(), new[] { '\\', '"' });
                    return string.Format("n{0}{1}{0}", sq, escapedNameString);
                case SectionType.NameOutputWired:
                    var escapedNameStringOutputWired = Functions.GetEscapedString(value1.ToString(), new[] { '\\', '"' });
                    return string.Format("Z{0}{1}{0}", sq, escapedNameStringOutputWired);
                case SectionType.NameOutputWireless:
                    var escapedNameStringOutputWireless = Functions.GetEscapedString(value1.ToString(), new[] { '\\', '"' });
                    return string.Format("X{0}{1}{0}", sq, escapedNameStringOutputWireless);

                case SectionType.Number:
                    return string.Format("a{0}", value1);
                case SectionType.LineIn:
                    // Two values joined by 'z': values 3 and 7 give 'i3z7'.
                    return string.Format("i{0}z{1}", value1, value2);
                case SectionType.LineOut:
                    return string.Format("o{0}z{1}", value1, value2);

                case SectionType.SyncNumber:
                    return string.Format("s{0}", value1);
                case SectionType.RadioNumber:
                    return string.Format("r{0}", value1);
                case SectionType.UserNumber:
                    return string.Format("u{0}", value1);
                case SectionType.Partitions:
                    return string.Format("p{0}", value1);

                case SectionType.RemoteFunction:
                    return string.Format("b{0}f{1}", value1, value2);
                case SectionType.RemoteFunctionsMasked:
                    return string.Format("F{0}", value1);
                case SectionType.SignalLED:
                    return string.Format("g{0}", value1);
                case SectionType.VeryFrequentAlarms:
                    return string.Format("f{0}", value1);

                case SectionType.InputWired_Serial:
                    // These serial types write the bare value with no prefix character.
                    return string.Format("{0}", value1);
                case SectionType.OutputWired_Serial:
                    return string.Format("{0}", value1);
                case SectionType.Z_WAVE_Serial:
                    return string.Format("{0}", value1);

                case SectionType.Z_Wave_Data_Type:
                    return string.Format("T{0}", value1);
                case SectionType.Z_Wave_Data_Id:
                    return string.Format("D{0}", value1);
                case SectionType.Z_Wave_Data_Manufacturer:
                    return string.Format("M{0}", value1);
                case SectionType.Z_Wave_Data_Rule:
                    return string.Format("R{0}", value1);

                case SectionType.Z_WAVE_Class:
                    return string.Format("C{0}", value1);
                case SectionType.Z_WAVE_BasicState:
                    return string.Format("B{0}", value1);
                case SectionType.Z_WAVE_DimmerLevel:
                    // value2 is an empty string when only one value exists, so a one-value section
                    // gives 'L50' and values 50 and 3 give 'L50t3'.
                    var isEmpty = value2 as string;
                    //workaround for cases when second parameter is as empty string instead of null value
                    if (isEmpty != null && string.IsNullOrEmpty(isEmpty))
                    {
                        return string.Format("L{0}", value1);
                    }
                    return string.Format("L{0}t{1}", value1, value2);
                case SectionType.Z_WAVE_AlarmState:
                    return string.Format("A{0}", value1);
                case SectionType.Z_WAVE_TemperatureCurrent:
                    // The cast needs value1 to be a boxed double, as ParseSingleValues stores for
                    // these types; the number is formatted with Constants.FormatProviderWithDot
                    // rather than the current culture.
                    var current = ((double)value1).ToString(Constants.FormatProviderWithDot);
                    return "H" + current;
                case SectionType.Z_WAVE_TemperatureSet:
                    var set = ((double)value1).ToString(Constants.FormatProviderWithDot);
                    return "P" + set;

                case SectionType.Z_WAVE_AdvancedParameter:
                    // Values 2, 4 and 300 give 'c2l4v300'; ParseSingleValues reads this shape
                    // back.
                    return string.Format("c{0}l{1}v{2}", value1, value2, value3);

                case SectionType.EndOfData:
                    return "0";

                case SectionType.InputData_Delay:
                    // Input and output sub-sections carry a fixed '1' after their letter, then a
                    // sub-letter and the value, e.g. 'I1d5'.
                    return string.Format("I1d{0}", value1);
                case SectionType.InputData_InterlockingDisruptions:
                    return string.Format("I1i{0}", value1);
                case SectionType.InputData_Mode:
                    return string.Format("I1m{0}", value1);
                case SectionType.InputData_Options:
                    return string.Format("I1o{0}", value1);
                case SectionType.InputData_ResponseType:
                    return string.Format("I1r{0}", value1);
                case SectionType.InputData_Sensitivity:
                    return string.Format("I1s{0}", value1);

                case SectionType.OutputData_Duration:
                    return string.Format("O1d{0}", value1);
                case SectionType.OutputData_Options:
                    return string.Format("O1o{0}", value1);
                case SectionType.OutputData_Type:
                    return string.Format("O1t{0}", value1);

                case SectionType.Unknown:
                default:
                    break;
            }

            // Unknown, and every type without a case above (including the Z_Wave_Data, InputData
            // and OutputData group types), serializes to an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Deserializes from passed section data string - removes ':' identifier
        /// </summary>
        /// <param name="data"></param>
        public void DeserializeFrom(string data)
        {
            // RawData keeps the input as given; Values is cleared first, so calling this again
            // replaces the previous content. Values must already be a list, which the constructors
            // ensure.
            RawData = data;
            Values.Clear();
            // The flags drive a small state machine: leading index, the ':' check, the identifier
            // character, then the values. Each step adjusts index so that the loop's own increment
            // lands on the next character to handle.
            bool indexRead = false;
            bool prefixSymbolRead = false;
            bool identifierRead = false;
            bool dataRead = false;
            bool valuesSingleWritesStarted = false;
            int index;
            int realIndex = -1;
            for (index = 0; index < data.Length; index++)
            {
                if (dataRead) break;

                char c = data[index];
                if (!prefixSymbolRead)
                {
                    try
                    {
                        int readSymbolsAmount;
                        // Reads the leading number of the whole string; with '12:n"Hall"' and a
                        // reported count of 2, index goes from 0 to 2 and the loop step moves it
                        // to 3, the 'n'.
                        realIndex = Functions.GetFirstNumberInt(data, out readSymbolsAmount, false);

                        index += readSymbolsAmount;
                        indexRead = true;

                        // index == 0 is EOD
                        if (realIndex == 0)
                        {
                            Type = SectionType.EndOfData;
                            // dataRead stops the loop on its next pass, so nothing after the 0 is
                            // parsed and Values ends up holding just the index 0.
                            dataRead = true;
                        }
                    }
                    catch (FormatException)
                    {
                        // No leading number: index drops to -1 so the loop step brings it back to
                        // 0 and the first character is read as the identifier instead.
                        index -= 1;
                    }
                    prefixSymbolRead = true;
                }
                else if (indexRead && !valuesSingleWritesStarted)
                {
                    if (c == ':')
                        throw new FormatException("Unexpected ':' character in section.");

                    // The character before the current one must be the ':' that ends the index, so
                    // '12n' is rejected.
                    if (data[index - 1] != ':')
                        throw new FormatException("One ':' character is expected after id number.");

                    valuesSingleWritesStarted = true;
                    // Moving back one makes the next pass see the same character again, now in the
                    // identifier branch.
                    index -= 1;
                    continue;
                }
                else if (!identifierRead)
                {
                    Type = SnapEnumParser.CharAsSectionType(c);
                    identifierRead = true;

                    // An unrecognised identifier is not consumed: the same character is read again
                    // as the start of the values, so the default case in ParseSingleValues keeps
                    // it in the stored string.
                    if (Type == SectionType.Unknown)
                        index -= 1;

                    continue;
                }
                else
                {
                    // Everything after the identifier goes to ParseSingleValues in one call; the
                    // loop only finds where the values begin.
                    var valuesData = data.Substring(index);
                    ParseSingleValues(valuesData);
                    dataRead = true;
                }
            }

            if (indexRead)
            {
                // The index is appended after the parsed values, so '12:n"Hall"' yields Values
                // ['Hall', 12], with the name at 0 and the index at 1.
                Values.Add(realIndex);
            }
        }

        private void ParseSingleValues(string valuesData)
        {
            int value1, value2, start, valueStart, f;
            string str;
            switch (Type)
            {
                case SectionType.Name:
                case SectionType.NameOutputWireless:
                case SectionType.NameOutputWired:
                    // For the input '"Hall"' the first quote is at 0 and the last at 5, so
                    // Substring(1, 4) yields 'Hall' before unescaping.
                    valueStart = valuesData.IndexOf('"');
                    var valueEnd = valuesData.LastIndexOf('"');

                    //get string - it is excaped with "" and chars are escaped with '\'
                    str = Functions.GetUnEscapedString(valuesData.Substring(valueStart + 1, valueEnd - 1),
                        new[] { '\\', '"' }); //last '\' is not stored

                    Values.Add(str);
                    break;
                case SectionType.SerialNumber:
                case SectionType.Partitions:
                case SectionType.Z_Wave_Data_Type:
                case SectionType.Z_Wave_Data_Id:
                case SectionType.Z_Wave_Data_Manufacturer:
                case SectionType.Z_Wave_Data_Rule:
                    value1 = Functions.GetFirstNumberInt(valuesData, out f, true);
                    Values.Add(value1);
                    break;
                case SectionType.LineIn:
                case SectionType.LineOut:
                    //get first value
                    value1 = Functions.GetFirstNumberInt(valuesData, out start, false);
                    // start is used as the position just after the first number, which must hold
                    // 'z': '3z7' gives values 3 and 7, while '3x7' throws.
                    if (valuesData[start] != 'z')
                    {
                        throw new FormatException("In section LineIn/LineOut, 'z' character is expected after first value.");
                    }
                    valuesData = valuesData.Substring(start + 1);

                    //get second value
                    value2 = Functions.GetFirstNumberInt(valuesData, out start, false);
                    Values.Add(value1);
                    Values.Add(value2);
                    break;
                case SectionType.Z_WAVE_DimmerLevel:
                    //get first value
                    value1 = Functions.GetFirstNumberInt(valuesData, out valueStart, false);
                    // The level is stored first; the length check lets data that ends right after
                    // the number, such as '50', stop with one value, while '50t3' adds 3 as a
                    // second.
                    Values.Add(value1);

                    //if exists t character- it is duration- get second value
                    if (valuesData.Length > valueStart && valuesData[valueStart] == 't')
                    {
                        valuesData = valuesData.Substring(valueStart + 1);
                        value2 = Functions.GetFirstNumberInt(valuesData, out valueStart, false);
                        Values.Add(value2);
                    }
                    break;
                /////////////////////////////////////////////
                /// /////// one number int
                ////////////////////////////////////////////
                case SectionType.Number:
                case SectionType.SyncNumber:
                case SectionType.RadioNumber:
                case SectionType.UserNumber:
                case SectionType.OutputData_Type:
                case SectionType.InputData_Delay:
                case SectionType.InputData_Sensitivity:
                case SectionType.InputData_Mode:
                case SectionType.InputData_ResponseType:
                case SectionType.InputData_InterlockingDisruptions:
                case SectionType.Z_WAVE_BasicState:
                case SectionType.Z_WAVE_AlarmState:
                    value1 = Functions.GetFirstNumberInt(valuesData, out f, false);
                    Values.Add(value1);
                    break;
                /////////////////////////////////////////////////////
                /// /////////// one number unsigned int ////////////
                /////////////////////////////////////////////////////
                case SectionType.RemoteFunctionsMasked:
                case SectionType.OutputData_Duration:
                case SectionType.OutputData_Options:
                case SectionType.InputData_Options:
                    // These types are stored as uint, so GetValueOfType must be asked for uint,
                    // not int.
                    uint ui = Functions.GetFirstNumberUnsignedInt(valuesData, out f);
                    Values.Add(ui);
                    break;
                /////////////////////////////////////////////////////
                /// ///////////// string 1 character /////////////////
                /////////////////////////////////////////////////////
                case SectionType.Z_WAVE_Class:
                    // Stores the first character itself as a char; empty data throws
                    // IndexOutOfRangeException.
                    Values.Add(valuesData[0]);
                    break;
                /////////////////////////////////////////////////////
                /// ///////////// 2 int values /////////////////
                /////////////////////////////////////////////////////
                case SectionType.RemoteFunction:
                    value1 = Functions.GetFirstNumberInt(valuesData, out start, false);
                    // Same shape as LineIn with 'f' as separator: '2f5' gives 2 and 5.
                    if (valuesData[start] != 'f')
                    {
                        throw new FormatException("In section remote, 'f' character is expected after first value.");
                    }
                    valuesData = valuesData.Substring(start + 1);
                    //get second value
                    value2 = Functions.GetFirstNumberInt(valuesData, out start, false);

                    Values.Add(value1);
                    Values.Add(value2);
                    break;
                /////////////////////////////////////////////////////
                /// ///////////// flags int {1;0} /////////////////
                /////////////////////////////////////////////////////
                case SectionType.SignalLED:
                case SectionType.VeryFrequentAlarms:
                    f = Functions.GetFirstNumberInt(valuesData, out f, false);
                    if (f == 1 || f == 0)
                    {
                        Values.Add(f);
                    }
                    else
                    {
                        throw new FormatException("Only values [0-1] are expected.");
                    }
                    break;
                /////////////////////////////////////////////////////
                /// ///////////// one number double /////////////////
                /////////////////////////////////////////////////////
                case SectionType.Z_WAVE_TemperatureCurrent:
                case SectionType.Z_WAVE_TemperatureSet:
                    // Stored as double, which the temperature cases in Serialize cast back.
                    var d = Functions.GetFirstNumberDouble(valuesData, out f);
                    Values.Add(d);
                    break;
                case SectionType.Z_Wave_Data:
                    // Group types need at least three characters: one skipped, one naming the
                    // sub-type and at least one of value. For '1d5' the 'd' selects the sub-type
                    // through CharAsSectionTypeInner, Type is replaced by it, and '5' is parsed
                    // again under that type.
                    if (valuesData.Length < 3) throw new FormatException();

                    var zWaveDataType = SnapEnumParser.CharAsSectionTypeInner(valuesData[1], this.Type);
                    // The sub-type must belong to the same group by enum name prefix; the group
                    // type itself lacks the trailing underscore, so the recursive call never lands
                    // back on a group case.
                    if (!Enum.GetName(typeof(SectionType), zWaveDataType).StartsWith("Z_Wave_Data_"))
                        throw new FormatException("Unknown Z-Wave data type");

                    // From here Type holds the sub-type, which is what Serialize and
                    // GetValueOfType see; the group type is not kept.
                    this.Type = zWaveDataType;
                    this.ParseSingleValues(valuesData.Substring(2));
                    break;
                case SectionType.InputData:
                    if (valuesData.Length < 3) 
                        throw new FormatException();

                    var inputDataType = SnapEnumParser.CharAsSectionTypeInner(valuesData[1], this.Type);
                    if (!Enum.GetName(typeof(SectionType), inputDataType).StartsWith("InputData_"))
                        throw new FormatException("Unknown Input data type");

                    this.Type = inputDataType;
                    this.ParseSingleValues(valuesData.Substring(2));
                    break;
                case SectionType.OutputData:
                    if (valuesData.Length < 3)
                        throw new FormatException();

                    var outputDataType = SnapEnumParser.CharAsSectionTypeInner(valuesData[1], this.Type);
                    if (!Enum.GetName(typeof(SectionType), outputDataType).StartsWith("OutputData_"))
                        throw new FormatException("Unknown Output data type");

                    this.Type = outputDataType;
                    this.ParseSingleValues(valuesData.Substring(2));
                    break;
                case SectionType.Z_WAVE_AdvancedParameter:
                    //range of parameter
                    value1 = Functions.GetFirstNumberInt(valuesData, out start, false);
                    Values.Add(value1);
                    // value1 is added before this check, so a failure here leaves one value in
                    // Values when the exception propagates.
                    if (valuesData[start] != 'l')
                    {
                        throw new FormatException("In section Z-Wave Advanced, 'l' character is expected after first value.");
                    }
                 
                    valuesData = valuesData.Substring(start + 1);

                    //size of parameter- find 1, or 2, or 4
                    value2 = Functions.GetFirstNumberInt(valuesData, out start, false);
                    // The size must be 1, 2 or 4, and the last value after 'v' is read as uint, so
                    // data '2l4v300' gives [2, 4, 300u].
                    if (value2 == 1 || value2 == 2 || value2 == 4)
                    {
                        Values.Add(value2);
                    }
                    else
                    {
                        throw new FormatException("Only values {1, 2, 4} are expected.");
                    }

                    if (valuesData[start] != 'v')
                    {
                        throw new FormatException("In section Z-Wave Advanced, 'v' character is expected after second value.");
                    }

                    valuesData = valuesData.Substring(start + 1);
                    uint unsignedValue1 = Functions.GetFirstNumberUnsignedInt(valuesData, out start);
                    Values.Add(unsignedValue1);                    
                    break;
                // Active and Inactive carry no values; only a leading index, if any, ends up in
                // Values.
                case SectionType.Active:
                case SectionType.Inactive:
                    break;
                /////////////////////////////////////////////////////
                /// ///////////// default /////////////////
                /////////////////////////////////////////////////////
                default:
                    // Unrecognised types keep the whole remaining text as one string value.
                    Values.Add(valuesData);
                    break;
            }
        }

        public object Clone()
        {
            // Copies through the copy constructor; Values becomes a new list holding the same
            // element objects.
            return new SectionValue(this);
        }

        /// <summary>
        /// Replaces this section's content with the other's; the new Values list means later Add or
        /// Clear calls on either section do not affect the other.
        /// </summary>
        public void CopyFrom(SectionValue copyFrom)
        {
            this.RawData = Functions.StringClone(copyFrom.RawData, false);
            this.Type = copyFrom.Type;
            this.Values = new List<object>(copyFrom.Values);
        }

        /// <summary>
        /// Chains to the string constructor with an empty string, which parses nothing and leaves
        /// an empty list; Type and the given values are then set directly without any parsing or
        /// validation.
        /// </summary>
        public SectionValue(SectionType type, params object[] data) : this(string.Empty)
        {
            Type = type;
            foreach (var d in data)
            {
                Values.Add(d);
            }
        }

        /// <summary>
        /// Creates the list before DeserializeFrom runs, since that method clears and fills it;
        /// parse errors propagate out of the constructor.
        /// </summary>
        public SectionValue(string data)
        {
            RawData = data;
            Values = new List<object>(2);
            DeserializeFrom(RawData);
        }

        public SectionValue(SectionValue copyFrom)
        {
            this.RawData = Functions.StringClone(copyFrom.RawData, false);
            this.Type = copyFrom.Type;
            this.Values = new List<object>(copyFrom.Values);
        }
    }
}
