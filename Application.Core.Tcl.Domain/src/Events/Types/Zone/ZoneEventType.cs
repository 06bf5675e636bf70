namespace Application.Core.Tcl.Domain.Events.Types.Zone
{
    /// <summary>
    /// Names of the zone events, written as the middle part of "ZONE-&lt;name&gt;-&lt;detail&gt;".
    /// </summary>
    public static class ZoneEventType
    {
        public const string ALARM_BEGIN = "ALARM_BEGIN";
        public const string ALARM_END = "ALARM_END";
        public const string MALFUNCTION_BEGIN = "MALFUNCTION_BEGIN";
        public const string MALFUNCTION_END = "MALFUNCTION_END";
        public const string SERVICE_BEGIN = "SERVICE_BEGIN";
        public const string SERVICE_END = "SERVICE_END";
        public const string TAMPER_BEGIN = "TAMPER_BEGIN";
        public const string TAMPER_END = "TAMPER_END";
    }
}
