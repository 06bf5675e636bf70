/*
 * Splits a text data stream into sections, using the start, end, section, escape and data-end
 * characters this service exposes.
 */
using System.Collections.Generic;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.Snap.Packets;

namespace Application.Core.Services
{
    public interface IParserService
    {
        char StringStartChar { get; }
        char StringEndChar { get; }
        char SectionChar { get; }
        char EscapeChar { get; }
        char[] EscapedChars { get; }
        char DataEndChar { get; }

        IList<string> GetSections(string data);
        /// <summary>
        /// charsRead reports how many characters of data were consumed.
        /// </summary>
        IList<string> GetSections(string data, out int charsRead);
        /// <summary>
        /// Parses a single section into a SectionValue.
        /// </summary>
        SectionValue GetSection(string data);
    }
}
