/*
 * Pairs a configuration with a caller-supplied hash function that takes a byte array and two ints
 * and returns a uint.
 */
using System;

namespace Application.Core.Tcl.Domain.Configuration
{
    public class WriteSmartHomeConfigurationInputModel
    {
        public SmartHomeConfiguration Configuration { get; set; }
        
        public Func<byte[], int, int, uint> HashFunction { get; set; }
    }
}
