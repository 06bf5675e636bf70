/*
 * Gives localized display text for monitoring-event codes through static read-only string
 * properties on the partial Resource class, one property per resource key. Each getter passes its
 * own name as a literal key to ResourceManager.GetString, together with resourceCulture, so the
 * text is looked up on every read and never stored here. The keys fall into two families. The
 * MonitorEventCommunication_ entries are flat names. The MonitorEventEvent_ entries are sometimes
 * refined by double-underscore segments such as __Bearers__, __FailItems__, __Notifications__,
 * __Locks__, __DoneBy__ and __DoneWith__. The properties share only ResourceManager and
 * resourceCulture, and they can be read in any order.
 */
namespace Application.Core.Resources {
    public partial class Resource {
        
        /// <summary>
        /// The key literal must match the stored entry name character for character.
        /// ResourceManager compares names case-sensitively unless its IgnoreCase flag is set. A
        /// misspelt key still compiles, but at run time it returns null instead of text.
        /// </summary>
        public static string MonitorEventCommunication_TEST_SMS_OLD {
            get {
                // Passing resourceCulture rather than a fixed culture lets one member choose the
                // language for every property in this class. When resourceCulture is null,
                // GetString uses the calling thread's CurrentUICulture. When the chosen culture
                // has no such entry, the lookup falls back through parent cultures to the neutral
                // resources.
                return ResourceManager.GetString("MonitorEventCommunication_TEST_SMS_OLD", resourceCulture);
            }
        }

        /// <summary>
        /// The property name and the key literal are the same string. If you rename one, rename the
        /// other and the stored entry too. Otherwise the property keeps compiling but finds
        /// nothing.
        /// </summary>
        public static string MonitorEventCommunication_TEST_WIFI {
            get {
                // Nothing is cached in this property, so each read repeats the resource lookup for
                // the current culture. A change to resourceCulture between two reads can therefore
                // make them return text in different languages.
                return ResourceManager.GetString("MonitorEventCommunication_TEST_WIFI", resourceCulture);
            }
        }

        /// <summary>
        /// Like the other MonitorEventCommunication_ keys, this one has no double-underscore
        /// qualifier, so it has exactly one text per culture rather than a family of variants.
        /// </summary>
        public static string MonitorEventCommunication_TIME_ADJUST {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_TIME_ADJUST", resourceCulture);
            }
        }

        /// <summary>
        /// The underscore after VOICE matters here. VOICE_HANDSHAKE_ERROR and the next key,
        /// VOICECALL_ACK, are spelt differently, so a key written as VOICE_CALL_ACK would match
        /// neither entry.
        /// </summary>
        public static string MonitorEventCommunication_VOICE_HANDSHAKE_ERROR {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_VOICE_HANDSHAKE_ERROR", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the acknowledgement text stored under MonitorEventCommunication_VOICECALL_ACK.
        /// As with every getter here, the result is null when no culture in the fallback chain
        /// holds that key.
        /// </summary>
        public static string MonitorEventCommunication_VOICECALL_ACK {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_VOICECALL_ACK", resourceCulture);
            }
        }

        /// <summary>
        /// Four WIFI_BIN_ keys follow: CONFIG, FIRMWARE, GET_CONFIG and RS. Each is its own entry,
        /// so WIFI_BIN_CONFIG and WIFI_BIN_GET_CONFIG are translated separately and need not share
        /// wording.
        /// </summary>
        public static string MonitorEventCommunication_WIFI_BIN_CONFIG {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_BIN_CONFIG", resourceCulture);
            }
        }

        /// <summary>
        /// The FIRMWARE entry under WIFI_BIN_ is distinct from the MonitorEventEvent_ notification
        /// keys that also mention firmware. Looking up one never yields the other's text.
        /// </summary>
        public static string MonitorEventCommunication_WIFI_BIN_FIRMWARE {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_BIN_FIRMWARE", resourceCulture);
            }
        }

        public static string MonitorEventCommunication_WIFI_BIN_GET_CONFIG {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_BIN_GET_CONFIG", resourceCulture);
            }
        }

        /// <summary>
        /// RS is used as it stands in the key. The property only returns the text stored under that
        /// exact spelling.
        /// </summary>
        public static string MonitorEventCommunication_WIFI_BIN_RS {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_BIN_RS", resourceCulture);
            }
        }

        /// <summary>
        /// WIFI_RECEIVED and WIFI_SENT, further down, form a pair of separate entries. A caller
        /// that chooses between them picks the property, and each property makes its own lookup.
        /// </summary>
        public static string MonitorEventCommunication_WIFI_RECEIVED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_RECEIVED", resourceCulture);
            }
        }

        /// <summary>
        /// WIFI_REGISTER_START and WIFI_REGISTERED, on the next property, differ by more than a
        /// suffix. Each spelling is a distinct key, so neither can stand in for the other when a
        /// translation is missing.
        /// </summary>
        public static string MonitorEventCommunication_WIFI_REGISTER_START {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_REGISTER_START", resourceCulture);
            }
        }

        public static string MonitorEventCommunication_WIFI_REGISTERED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_REGISTERED", resourceCulture);
            }
        }

        public static string MonitorEventCommunication_WIFI_SENT {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_SENT", resourceCulture);
            }
        }

        /// <summary>
        /// The three keys WIFI_SERVER_CONNECTED, WIFI_SERVER_START and WIFI_SESSION_START each
        /// resolve on their own. A culture that translates only some of them falls back per key,
        /// not per group.
        /// </summary>
        public static string MonitorEventCommunication_WIFI_SERVER_CONNECTED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_SERVER_CONNECTED", resourceCulture);
            }
        }

        public static string MonitorEventCommunication_WIFI_SERVER_START {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_SERVER_START", resourceCulture);
            }
        }

        /// <summary>
        /// This is the last MonitorEventCommunication_ property. From here on every key starts with
        /// the MonitorEventEvent_ prefix.
        /// </summary>
        public static string MonitorEventCommunication_WIFI_SESSION_START {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_WIFI_SESSION_START", resourceCulture);
            }
        }

        /// <summary>
        /// Here the double underscore follows MonitorEventEvent directly, with no event code
        /// between, so these entries hold qualifier texts on their own. DoneBy has Timer and Zone,
        /// and DoneWith has Keypad, RemoteController and SMS.
        /// </summary>
        public static string MonitorEventEvent__DoneBy__Timer {
            get {
                return ResourceManager.GetString("MonitorEventEvent__DoneBy__Timer", resourceCulture);
            }
        }

        /// <summary>
        /// The qualifier segments Timer and Zone use mixed case, unlike the upper-case event codes.
        /// Because name matching is case-sensitive by default, the literal must keep exactly this
        /// casing.
        /// </summary>
        public static string MonitorEventEvent__DoneBy__Zone {
            get {
                return ResourceManager.GetString("MonitorEventEvent__DoneBy__Zone", resourceCulture);
            }
        }

        public static string MonitorEventEvent__DoneWith__Keypad {
            get {
                return ResourceManager.GetString("MonitorEventEvent__DoneWith__Keypad", resourceCulture);
            }
        }

        /// <summary>
        /// RemoteController is a single segment with no inner underscore. Splitting it as
        /// Remote_Controller would point at a different, nonexistent key.
        /// </summary>
        public static string MonitorEventEvent__DoneWith__RemoteController {
            get {
                return ResourceManager.GetString("MonitorEventEvent__DoneWith__RemoteController", resourceCulture);
            }
        }

        public static string MonitorEventEvent__DoneWith__SMS {
            get {
                return ResourceManager.GetString("MonitorEventEvent__DoneWith__SMS", resourceCulture);
            }
        }

        /// <summary>
        /// ACCESS_CODE_DURESS and ACCESS_CODE_INVALID, on the next property, share a stem but are
        /// independent entries, each with its own localized text.
        /// </summary>
        public static string MonitorEventEvent_ACCESS_CODE_DURESS {
            get {
                return ResourceManager.GetString("MonitorEventEvent_ACCESS_CODE_DURESS", resourceCulture);
            }
        }

        public static string MonitorEventEvent_ACCESS_CODE_INVALID {
            get {
                return ResourceManager.GetString("MonitorEventEvent_ACCESS_CODE_INVALID", resourceCulture);
            }
        }

        /// <summary>
        /// The plain BEARER_LOST key sits beside nine __Bearers__ variants, and each one is a
        /// separate entry. For example, reading the GPRS property passes
        /// "MonitorEventEvent_BEARER_LOST__Bearers__GPRS", which can hold wording quite unlike the
        /// plain key's.
        /// </summary>
        public static string MonitorEventEvent_BEARER_LOST {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST", resourceCulture);
            }
        }

        /// <summary>
        /// The Bearers segments are 2G, 3G, 4G, ETHERNET, GPRS, GSM, SERVER, SMS and WIFI. A
        /// segment starting with a digit is harmless here because it never begins the identifier.
        /// </summary>
        public static string MonitorEventEvent_BEARER_LOST__Bearers__2G {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__2G", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_LOST__Bearers__3G {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__3G", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_LOST__Bearers__4G {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__4G", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_LOST__Bearers__ETHERNET {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__ETHERNET", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_LOST__Bearers__GPRS {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__GPRS", resourceCulture);
            }
        }

        /// <summary>
        /// The GSM variant under BEARER_LOST is a different key from the flat BEARER_RESTORE_GSM
        /// further down. Each is matched by its full literal only.
        /// </summary>
        public static string MonitorEventEvent_BEARER_LOST__Bearers__GSM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__GSM", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_LOST__Bearers__SERVER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__SERVER", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_LOST__Bearers__SMS {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__SMS", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_LOST__Bearers__WIFI {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__Bearers__WIFI", resourceCulture);
            }
        }

        /// <summary>
        /// The ZZZ segment is taken as it stands. Like the others, the property returns whatever
        /// text the matching entry holds for the active culture.
        /// </summary>
        public static string MonitorEventEvent_BEARER_LOST__ZZZ {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_LOST__ZZZ", resourceCulture);
            }
        }

        /// <summary>
        /// BEARER_RESTORE follows the same layout as BEARER_LOST: one plain key, then __Bearers__
        /// variants with the same nine segment spellings.
        /// </summary>
        public static string MonitorEventEvent_BEARER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__2G {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__2G", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__3G {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__3G", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__4G {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__4G", resourceCulture);
            }
        }

        /// <summary>
        /// ETHERNET here must match the casing and spelling used in the LOST family. Otherwise the
        /// restore and loss texts for one bearer are looked up under mismatched names.
        /// </summary>
        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__ETHERNET {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__ETHERNET", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__GPRS {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__GPRS", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__GSM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__GSM", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__SERVER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__SERVER", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__SMS {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__SMS", resourceCulture);
            }
        }

        public static string MonitorEventEvent_BEARER_RESTORE__Bearers__WIFI {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE__Bearers__WIFI", resourceCulture);
            }
        }

        /// <summary>
        /// BEARER_RESTORE_GSM uses a single underscore and is not the same entry as
        /// BEARER_RESTORE__Bearers__GSM. Both exist, so choosing the wrong property silently yields
        /// the other text rather than null.
        /// </summary>
        public static string MonitorEventEvent_BEARER_RESTORE_GSM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_BEARER_RESTORE_GSM", resourceCulture);
            }
        }

        /// <summary>
        /// The CONTROLLER_ keys come in pairs of begin and end states: LOST/RETURN,
        /// POWER_FAILURE/POWER_RESTORE and TAMPER/TAMPER_RESTORE. PERIPHERAL_ and SIREN_ use the
        /// same six suffixes.
        /// </summary>
        public static string MonitorEventEvent_CONTROLLER_LOST {
            get {
                return ResourceManager.GetString("MonitorEventEvent_CONTROLLER_LOST", resourceCulture);
            }
        }

        public static string MonitorEventEvent_CONTROLLER_POWER_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_CONTROLLER_POWER_FAILURE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_CONTROLLER_POWER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_CONTROLLER_POWER_RESTORE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_CONTROLLER_RETURN {
            get {
                return ResourceManager.GetString("MonitorEventEvent_CONTROLLER_RETURN", resourceCulture);
            }
        }

        /// <summary>
        /// CONTROLLER_TAMPER and CONTROLLER_TAMPER_RESTORE are separate lookups. Showing the pair
        /// in sequence needs two property reads, and each can fall back to a different culture.
        /// </summary>
        public static string MonitorEventEvent_CONTROLLER_TAMPER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_CONTROLLER_TAMPER", resourceCulture);
            }
        }

        public static string MonitorEventEvent_CONTROLLER_TAMPER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_CONTROLLER_TAMPER_RESTORE", resourceCulture);
            }
        }

        /// <summary>
        /// DIALER_DATA is a flat key with no qualifier, resolved like every other entry through
        /// ResourceManager and resourceCulture.
        /// </summary>
        public static string MonitorEventEvent_DIALER_DATA {
            get {
                return ResourceManager.GetString("MonitorEventEvent_DIALER_DATA", resourceCulture);
            }
        }

        /// <summary>
        /// DUALSIM_SWITCH is separate from the two NOTIFICATION entries ending in
        /// DUALSIM_SWITCH_TO_SIM1 and DUALSIM_SWITCH_TO_SIM2. Those are qualified keys of their
        /// own, not variants built from this one.
        /// </summary>
        public static string MonitorEventEvent_DUALSIM_SWITCH {
            get {
                return ResourceManager.GetString("MonitorEventEvent_DUALSIM_SWITCH", resourceCulture);
            }
        }

        /// <summary>
        /// The EC_TIMER_ pair, TIMEOUT and UPDATE, keeps its prefix as it stands. Both keys are
        /// looked up independently.
        /// </summary>
        public static string MonitorEventEvent_EC_TIMER_TIMEOUT {
            get {
                return ResourceManager.GetString("MonitorEventEvent_EC_TIMER_TIMEOUT", resourceCulture);
            }
        }

        public static string MonitorEventEvent_EC_TIMER_UPDATE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_EC_TIMER_UPDATE", resourceCulture);
            }
        }

        /// <summary>
        /// FACILITY_LOCK has one qualified variant, __Locks__SMSLIMIT. FACILITY_UNLOCK mirrors it
        /// with the same segment name, so the two pairs stay parallel only as long as both
        /// spellings match.
        /// </summary>
        public static string MonitorEventEvent_FACILITY_LOCK {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FACILITY_LOCK", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FACILITY_LOCK__Locks__SMSLIMIT {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FACILITY_LOCK__Locks__SMSLIMIT", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FACILITY_UNLOCK {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FACILITY_UNLOCK", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FACILITY_UNLOCK__Locks__SMSLIMIT {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FACILITY_UNLOCK__Locks__SMSLIMIT", resourceCulture);
            }
        }

        /// <summary>
        /// The FailItems variants exist for FAILURE_BEGIN and FAILURE_END, each with five segments:
        /// BATTERY, PHONE_LINE, POWER, SIM_1 and SIM_2. Each begin key has a matching end key with
        /// the same segment spelling.
        /// </summary>
        public static string MonitorEventEvent_FAILURE_BEGIN__FailItems__BATTERY {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_BEGIN__FailItems__BATTERY", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FAILURE_BEGIN__FailItems__PHONE_LINE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_BEGIN__FailItems__PHONE_LINE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FAILURE_BEGIN__FailItems__POWER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_BEGIN__FailItems__POWER", resourceCulture);
            }
        }

        /// <summary>
        /// SIM_1 here carries an underscore before the digit, whereas the dual-SIM notification
        /// keys write SIM1 with none. Copying a segment between families therefore needs care.
        /// </summary>
        public static string MonitorEventEvent_FAILURE_BEGIN__FailItems__SIM_1 {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_BEGIN__FailItems__SIM_1", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FAILURE_BEGIN__FailItems__SIM_2 {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_BEGIN__FailItems__SIM_2", resourceCulture);
            }
        }

        /// <summary>
        /// The FAILURE_END variants mirror the begin list exactly. A mismatch in one segment name
        /// would leave that end text resolving to null.
        /// </summary>
        public static string MonitorEventEvent_FAILURE_END__FailItems__BATTERY {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_END__FailItems__BATTERY", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FAILURE_END__FailItems__PHONE_LINE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_END__FailItems__PHONE_LINE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FAILURE_END__FailItems__POWER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_END__FailItems__POWER", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FAILURE_END__FailItems__SIM_1 {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_END__FailItems__SIM_1", resourceCulture);
            }
        }

        public static string MonitorEventEvent_FAILURE_END__FailItems__SIM_2 {
            get {
                return ResourceManager.GetString("MonitorEventEvent_FAILURE_END__FailItems__SIM_2", resourceCulture);
            }
        }

        /// <summary>
        /// The INPUT_ family has seventeen keys. They pair up as ARM/DISARM, LOCK/UNLOCK, ON/OFF,
        /// MALFUNCTION_BEGIN/END, SERVICE_BEGIN/END, POWER_FAILURE/RESTORE and
        /// TAMPER/TAMPER_RESTORE, with LOST, RESTORE and ON_EXTERNAL on their own.
        /// </summary>
        public static string MonitorEventEvent_INPUT_ARM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_ARM", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_DISARM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_DISARM", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_LOCK {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_LOCK", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_LOST {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_LOST", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_MALFUNCTION_BEGIN {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_MALFUNCTION_BEGIN", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_MALFUNCTION_END {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_MALFUNCTION_END", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_OFF {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_OFF", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_ON {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_ON", resourceCulture);
            }
        }

        /// <summary>
        /// INPUT_ON_EXTERNAL is its own entry, not INPUT_ON with a qualifier: it uses a single
        /// underscore, not the double-underscore form used elsewhere.
        /// </summary>
        public static string MonitorEventEvent_INPUT_ON_EXTERNAL {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_ON_EXTERNAL", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_POWER_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_POWER_FAILURE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_POWER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_POWER_RESTORE", resourceCulture);
            }
        }

        /// <summary>
        /// INPUT_RESTORE and INPUT_TAMPER_RESTORE are different keys. Reading one property never
        /// consults the other's entry.
        /// </summary>
        public static string MonitorEventEvent_INPUT_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_RESTORE", resourceCulture);
            }
        }

        /// <summary>
        /// INPUT_SERVICE_BEGIN and INPUT_SERVICE_END are distinct from the unprefixed SERVICE_BEGIN
        /// and SERVICE_END further down.
        /// </summary>
        public static string MonitorEventEvent_INPUT_SERVICE_BEGIN {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_SERVICE_BEGIN", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_SERVICE_END {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_SERVICE_END", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_TAMPER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_TAMPER", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_TAMPER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_TAMPER_RESTORE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_INPUT_UNLOCK {
            get {
                return ResourceManager.GetString("MonitorEventEvent_INPUT_UNLOCK", resourceCulture);
            }
        }

        /// <summary>
        /// The KEYPAD_ALARM_ keys are BURGLARY, FIRE, FIRE_END, HELP and SILENT. Only FIRE has an
        /// END counterpart among them.
        /// </summary>
        public static string MonitorEventEvent_KEYPAD_ALARM_BURGLARY {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYPAD_ALARM_BURGLARY", resourceCulture);
            }
        }

        public static string MonitorEventEvent_KEYPAD_ALARM_FIRE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYPAD_ALARM_FIRE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_KEYPAD_ALARM_FIRE_END {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYPAD_ALARM_FIRE_END", resourceCulture);
            }
        }

        public static string MonitorEventEvent_KEYPAD_ALARM_HELP {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYPAD_ALARM_HELP", resourceCulture);
            }
        }

        public static string MonitorEventEvent_KEYPAD_ALARM_SILENT {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYPAD_ALARM_SILENT", resourceCulture);
            }
        }

        /// <summary>
        /// KEYSWITCH stands alone, and KEYSWITCH_ALARM, KEYSWITCH_ALARM_HELP and
        /// KEYSWITCH_ALARM_SILENT extend it with single underscores. All four are independent
        /// entries, not a base plus qualifiers.
        /// </summary>
        public static string MonitorEventEvent_KEYSWITCH {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYSWITCH", resourceCulture);
            }
        }

        public static string MonitorEventEvent_KEYSWITCH_ALARM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYSWITCH_ALARM", resourceCulture);
            }
        }

        public static string MonitorEventEvent_KEYSWITCH_ALARM_HELP {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYSWITCH_ALARM_HELP", resourceCulture);
            }
        }

        public static string MonitorEventEvent_KEYSWITCH_ALARM_SILENT {
            get {
                return ResourceManager.GetString("MonitorEventEvent_KEYSWITCH_ALARM_SILENT", resourceCulture);
            }
        }

        /// <summary>
        /// MALFUNCTION_OFF and MALFUNCTION_ON use OFF/ON, whereas INPUT_MALFUNCTION_ uses
        /// BEGIN/END. The two families cannot share suffix logic.
        /// </summary>
        public static string MonitorEventEvent_MALFUNCTION_OFF {
            get {
                return ResourceManager.GetString("MonitorEventEvent_MALFUNCTION_OFF", resourceCulture);
            }
        }

        public static string MonitorEventEvent_MALFUNCTION_ON {
            get {
                return ResourceManager.GetString("MonitorEventEvent_MALFUNCTION_ON", resourceCulture);
            }
        }

        /// <summary>
        /// NEW_PHOTO is a flat key, looked up on each read like the rest.
        /// </summary>
        public static string MonitorEventEvent_NEW_PHOTO {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NEW_PHOTO", resourceCulture);
            }
        }

        /// <summary>
        /// NOTIFICATION has a plain key plus thirteen __Notifications__ variants, each resolved
        /// separately. For example, the STARTUP property passes
        /// "MonitorEventEvent_NOTIFICATION__Notifications__STARTUP" to GetString.
        /// </summary>
        public static string MonitorEventEvent_NOTIFICATION {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__CLIP {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__CLIP", resourceCulture);
            }
        }

        /// <summary>
        /// CONFIGURATION_CHANGE_START and CONFIGURATION_CHANGED, on the next property, differ in
        /// spelling beyond the suffix: CHANGE versus CHANGED. The literal must keep that
        /// distinction.
        /// </summary>
        public static string MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGE_START {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGE_START", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGED {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__CONFIGURATION_CHANGED", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__DUALSIM_SWITCH_TO_SIM1 {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__DUALSIM_SWITCH_TO_SIM1", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__DUALSIM_SWITCH_TO_SIM2 {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__DUALSIM_SWITCH_TO_SIM2", resourceCulture);
            }
        }

        /// <summary>
        /// FIFO_FAILURE and FIFO_OVERFLOW are two separate notification segments, with FIFO used as
        /// it stands in both.
        /// </summary>
        public static string MonitorEventEvent_NOTIFICATION__Notifications__FIFO_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__FIFO_FAILURE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__FIFO_OVERFLOW {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__FIFO_OVERFLOW", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__FIRMWARE_CHANGED {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__FIRMWARE_CHANGED", resourceCulture);
            }
        }

        /// <summary>
        /// FIRMWARE_UPGRADE_START and FIRMWARE_CHANGED are independent keys. A culture may
        /// translate one and fall back for the other.
        /// </summary>
        public static string MonitorEventEvent_NOTIFICATION__Notifications__FIRMWARE_UPGRADE_START {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__FIRMWARE_UPGRADE_START", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__MODEM_RESET {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__MODEM_RESET", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__STARTUP {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__STARTUP", resourceCulture);
            }
        }

        /// <summary>
        /// TIME_LOST and TIME_UPDATE close the Notifications list. They are separate from
        /// MonitorEventCommunication_TIME_ADJUST.
        /// </summary>
        public static string MonitorEventEvent_NOTIFICATION__Notifications__TIME_LOST {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__TIME_LOST", resourceCulture);
            }
        }

        public static string MonitorEventEvent_NOTIFICATION__Notifications__TIME_UPDATE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_NOTIFICATION__Notifications__TIME_UPDATE", resourceCulture);
            }
        }

        /// <summary>
        /// The OUTPUT_ keys are OFF, ON, TAMPER and TAMPER_RESTORE, the same on/off and tamper
        /// pairing used by the INPUT_ family.
        /// </summary>
        public static string MonitorEventEvent_OUTPUT_OFF {
            get {
                return ResourceManager.GetString("MonitorEventEvent_OUTPUT_OFF", resourceCulture);
            }
        }

        public static string MonitorEventEvent_OUTPUT_ON {
            get {
                return ResourceManager.GetString("MonitorEventEvent_OUTPUT_ON", resourceCulture);
            }
        }

        public static string MonitorEventEvent_OUTPUT_TAMPER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_OUTPUT_TAMPER", resourceCulture);
            }
        }

        public static string MonitorEventEvent_OUTPUT_TAMPER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_OUTPUT_TAMPER_RESTORE", resourceCulture);
            }
        }

        /// <summary>
        /// PARTITION_ARM has three single-underscore variants, FULL, NIGHT and STAY, plus
        /// PARTITION_DISARM. Each of these five is an independent entry.
        /// </summary>
        public static string MonitorEventEvent_PARTITION_ARM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PARTITION_ARM", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PARTITION_ARM_FULL {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PARTITION_ARM_FULL", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PARTITION_ARM_NIGHT {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PARTITION_ARM_NIGHT", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PARTITION_ARM_STAY {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PARTITION_ARM_STAY", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PARTITION_DISARM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PARTITION_DISARM", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PERIPHERAL_LOST {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PERIPHERAL_LOST", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PERIPHERAL_POWER_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PERIPHERAL_POWER_FAILURE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PERIPHERAL_POWER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PERIPHERAL_POWER_RESTORE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PERIPHERAL_RETURN {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PERIPHERAL_RETURN", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PERIPHERAL_TAMPER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PERIPHERAL_TAMPER", resourceCulture);
            }
        }

        public static string MonitorEventEvent_PERIPHERAL_TAMPER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_PERIPHERAL_TAMPER_RESTORE", resourceCulture);
            }
        }

        /// <summary>
        /// The POWER_OUT_ keys form two triples, FAILURE and RESTORE, each with a plain form and
        /// _DP and _KEYPAD forms. The suffixes are taken as they stand and must match in both
        /// triples.
        /// </summary>
        public static string MonitorEventEvent_POWER_OUT_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_POWER_OUT_FAILURE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_POWER_OUT_FAILURE_DP {
            get {
                return ResourceManager.GetString("MonitorEventEvent_POWER_OUT_FAILURE_DP", resourceCulture);
            }
        }

        public static string MonitorEventEvent_POWER_OUT_FAILURE_KEYPAD {
            get {
                return ResourceManager.GetString("MonitorEventEvent_POWER_OUT_FAILURE_KEYPAD", resourceCulture);
            }
        }

        public static string MonitorEventEvent_POWER_OUT_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_POWER_OUT_RESTORE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_POWER_OUT_RESTORE_DP {
            get {
                return ResourceManager.GetString("MonitorEventEvent_POWER_OUT_RESTORE_DP", resourceCulture);
            }
        }

        public static string MonitorEventEvent_POWER_OUT_RESTORE_KEYPAD {
            get {
                return ResourceManager.GetString("MonitorEventEvent_POWER_OUT_RESTORE_KEYPAD", resourceCulture);
            }
        }

        /// <summary>
        /// RFID125K_READOUT keeps the digits and letter together in one segment. The literal must
        /// be written exactly so to match.
        /// </summary>
        public static string MonitorEventEvent_RFID125K_READOUT {
            get {
                return ResourceManager.GetString("MonitorEventEvent_RFID125K_READOUT", resourceCulture);
            }
        }

        /// <summary>
        /// SERVICE_BEGIN and SERVICE_END have no INPUT_ prefix, so they resolve to different
        /// entries from the INPUT_SERVICE_ pair.
        /// </summary>
        public static string MonitorEventEvent_SERVICE_BEGIN {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SERVICE_BEGIN", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SERVICE_END {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SERVICE_END", resourceCulture);
            }
        }

        /// <summary>
        /// SIM_FAILURE and SIM_FAILURE_END are flat keys, distinct from the FailItems variants that
        /// name SIM_1 and SIM_2.
        /// </summary>
        public static string MonitorEventEvent_SIM_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIM_FAILURE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIM_FAILURE_END {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIM_FAILURE_END", resourceCulture);
            }
        }

        /// <summary>
        /// The SIREN_ family adds LOW_POWER_BEGIN/END and ON/OFF to the six suffixes it shares with
        /// CONTROLLER_ and PERIPHERAL_, giving ten keys.
        /// </summary>
        public static string MonitorEventEvent_SIREN_LOST {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_LOST", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIREN_LOW_POWER_BEGIN {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_LOW_POWER_BEGIN", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIREN_LOW_POWER_END {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_LOW_POWER_END", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIREN_OFF {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_OFF", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIREN_ON {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_ON", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIREN_POWER_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_POWER_FAILURE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIREN_POWER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_POWER_RESTORE", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIREN_RETURN {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_RETURN", resourceCulture);
            }
        }

        public static string MonitorEventEvent_SIREN_TAMPER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_TAMPER", resourceCulture);
            }
        }

        /// <summary>
        /// This is the last property. Like all the others, it performs a fresh lookup on each read
        /// and yields null if no culture in the fallback chain holds the key.
        /// </summary>
        public static string MonitorEventEvent_SIREN_TAMPER_RESTORE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_SIREN_TAMPER_RESTORE", resourceCulture);
            }
        }
    }
}
