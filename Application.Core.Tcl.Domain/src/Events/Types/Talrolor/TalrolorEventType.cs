namespace Application.Core.Tcl.Domain.Events.Types.Talrolor
{
    /// <summary>
    /// Names of the TALROLOR panel events, written as the middle part of "TALROLOR-&lt;name&gt;-&lt;detail&gt;".
    /// </summary>
    public static class TalrolorEventType
    {
        /// <summary>
        /// Each value equals its constant name. Event names are hashed into a sector's event table,
        /// so changing a string changes the stored hash and which rules it matches.
        /// </summary>
        public const string ACCESS_CODE = "ACCESS_CODE";
        public const string FAILURE = "FAILURE";
        public const string FAILURE_END = "FAILURE_END";
        public const string INPUT_ARM = "INPUT_ARM";
        public const string INPUT_DISARM = "INPUT_DISARM";
        public const string INPUT_LOCK = "INPUT_LOCK";
        public const string INPUT_UNLOCK = "INPUT_UNLOCK";
        public const string INPUT_MALFUNCTION_BEGIN = "INPUT_MALFUNCTION_BEGIN";
        public const string INPUT_MALFUNCTION_END = "INPUT_MALFUNCTION_END";
        public const string INPUT_SERVICE_BEGIN = "INPUT_SERVICE_BEGIN";
        public const string INPUT_SERVICE_END = "INPUT_SERVICE_END";
        public const string INPUT_TAMPER = "INPUT_TAMPER";
        public const string INPUT_TAMPER_RESTORE = "INPUT_TAMPER_RESTORE";
        public const string KEYPAD_ALARM = "KEYPAD_ALARM";
        public const string NOTIFICATION = "NOTIFICATION";
        public const string OUTPUT_ON = "OUTPUT_ON";
        public const string OUTPUT_OFF = "OUTPUT_OFF";
        public const string OUTPUT_TAMPER = "OUTPUT_TAMPER";
        public const string OUTPUT_TAMPER_RESTORE = "OUTPUT_TAMPER_RESTORE";
        public const string PARTITION_ARM_AWAY = "PARTITION_ARM_AWAY";
        public const string PARTITION_ARM_NIGHT = "PARTITION_ARM_NIGHT";
        public const string PARTITION_ARM_STAY = "PARTITION_ARM_STAY";
        public const string PARTITION_DISARM = "PARTITION_DISARM";
        public const string POWER_OUT_FAILURE = "POWER_OUT_FAILURE";
        public const string POWER_OUT_RESTORE = "POWER_OUT_RESTORE";
        public const string STATE_BEGIN = "STATE_BEGIN";
        public const string STATE_END = "STATE_END";
    }
}
