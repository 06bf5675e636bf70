/*
 * Signals a rejected OSM password; the thrower may set the serial number.
 */
using System;

namespace Application.Core.Exceptions
{
    public class WrongOsmPaswordException : Exception
    {
        public uint SerialNumber { get; set; }

        public WrongOsmPaswordException()
        {
        }
    }
}
