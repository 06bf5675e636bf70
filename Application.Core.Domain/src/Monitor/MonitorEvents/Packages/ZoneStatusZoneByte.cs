/*
 * Interprets a zone status byte bit by bit. Bits 0–1 form a low-battery level from 0 to 3, and
 * bits 2 to 7 are the tamper, alarm, malfunction, service time, reduced power and reserved flags.
 * Example: 0x0D gives low battery 1 with tamper and alarm set.
 */
namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class ZoneStatusZoneByte
    {
        public byte LowBatteryWarning => (byte)(Value & 0b00000011);

        public bool Tamper => ((Value & 0b00000100) >> 2) != 0;

        public bool Alarm => ((Value & 0b00001000) >> 3) != 0;

        public bool Malfunction => ((Value & 0b00010000) >> 4) != 0;

        public bool ServiceTime => ((Value & 0b00100000) >> 5) != 0;

        public bool ReducedPower => ((Value & 0b01000000) >> 6) != 0;

        public bool Reserved => ((Value & 0b10000000) >> 7) != 0;

        /// <summary>
        /// Not derived from Value, and not part of ToString or Equals.
        /// </summary>
        public bool IsGasDetector { get; set; }

        public byte Value { get; }

        public ZoneStatusZoneByte(byte value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return $"ZoneByte: {{LowBattery: {LowBatteryWarning}, Tamper: {Tamper}, Alarm: {Alarm}, Malfunction: {Malfunction}, " +
                $"ServiceTime: {ServiceTime}, ReducedPower: {ReducedPower}, Reserved: {Reserved}}}";
        }

        /// <summary>
        /// Two instances are equal when their raw bytes match; IsGasDetector is not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ZoneStatusZoneByte zoneByte && zoneByte.Value == Value;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
