/*
 * Interprets a zone options byte whose bits 3 to 7 are disabled, chime, interlocking after exit
 * time, ignore during arming and alarm after exit time. Bits 0 to 2 are not exposed. Example: 0x18
 * sets Disabled and Chime.
 */
namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class ZoneStatusZoneOptions
    {
        public bool Disabled => (Value & 0x08) != 0;

        public bool Chime => (Value & 0x0010) != 0;

        public bool InterlockingAfterTimeForExit => (Value & 0x20) != 0;

        public bool IgnoreDuringArming => (Value & 0x0040) != 0;

        public bool AlarmAfterTimeForExit => (Value & 0x0080) != 0;

        public byte Value { get; }

        public ZoneStatusZoneOptions(byte value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return $"ZoneOptions: {{Disabled: {Disabled}, Chime: {Chime}, InterlockingAfterTime: {InterlockingAfterTimeForExit}, " +
                $"IgnoreDuringArming: {IgnoreDuringArming}, AlarmAfterTime: {AlarmAfterTimeForExit}}}";
        }

        /// <summary>
        /// Two instances are equal when their raw bytes match.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ZoneStatusZoneOptions zoneOptions && zoneOptions.Value == Value;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
