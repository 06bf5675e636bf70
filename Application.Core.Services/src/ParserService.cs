/*
 * Splits a delimited text line into sections, honouring quoted strings and backslash escapes
 * inside them, and reports how many characters were consumed up to and including the terminator.
 */
using Application.Core.Domain.Snap.Packets;

namespace Application.Core.Services
{
    using System.Collections.Generic;
    using System.Linq;

    public class ParserService : IParserService
    {
        public char StringStartChar => '"';
        public char StringEndChar => '"';
        public char SectionChar => ',';
        public char EscapeChar => '\\';
        public char DataEndChar => ';';

        public char[] EscapedChars => new[] {StringStartChar, StringEndChar, EscapeChar};

        public IList<string> GetSections(string data)
        {
            return GetSections(data, out _);
        }

        /// <summary>
        /// Separators and the terminator count only outside quotes, and the quotes stay in each
        /// section's text. For a,"b\"c",d;x the sections are a, "b"c" and d, and charsRead is 11
        /// because reading stops at the semicolon.
        /// </summary>
        public IList<string> GetSections(string data, out int charsRead)
        {
            bool escape = false;
            bool strings = false;
            string read = string.Empty;

            var sections = new List<string>();
            charsRead = 0;

            foreach (var c in data)
            {
                ++charsRead;

                if (c == DataEndChar && !strings)
                {
                    break;
                }
                else if (c == SectionChar && !strings)
                {
                    sections.Add(read);
                    read = string.Empty;
                }
                else if (escape)
                {
                    // The backslash was already appended, so it is removed only when it precedes a
                    // quote or another backslash; before any other character both are kept.
                    if (EscapedChars.Contains(c))
                    {
                        read = read.Substring(0, read.Length - 1);
                    }

                    read += c;
                    escape = false;
                }
                else
                {
                    read += c;

                    if (!strings)
                    {
                        strings = c == StringStartChar;
                    }
                    else if (c == StringEndChar)
                    {
                        strings = false;
                    }
                    else
                    {
                        // Escapes are recognised only inside a quoted string.
                        escape = c == EscapeChar;
                    }
                }
            }

            // A trailing section is added only if it is not blank, while empty sections between
            // separators are kept, so a,,b yields a, an empty string and b.
            if (!(string.IsNullOrWhiteSpace(read)))
            {
                sections.Add(read);
            }

            return sections;
        }

        public SectionValue GetSection(string data)
        {
            return new SectionValue(data);
        }
    }
}
