/*
 * Pairs a device serial number with its section values and renders them as text: the serial, then
 * the sections joined by "||" in brackets.
 */
using System.Collections.Generic;
using System.Net.Mime;
using Application.Core.Domain.Snap.Packets;

namespace Application.Core.Services
{
    public class DeviceSnapL
    {
        public uint SerialNumber { get; }
        public ICollection<SectionValue> Sections { get; }

        public DeviceSnapL(uint serial, ICollection<SectionValue> sections)
        {
            SerialNumber = serial;
            Sections = sections;
        }

        public override string ToString()
        {
            // Each section is formatted by its own ToString, so serial 7 with sections A and B
            // yields "7: [A||B]".
            string sectionsString = string.Join("||", Sections);
            return $"{SerialNumber}: [{sectionsString}]";
        }
    }
}
