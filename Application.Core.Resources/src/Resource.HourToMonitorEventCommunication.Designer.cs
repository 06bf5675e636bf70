namespace Application.Core.Resources {
    public partial class Resource {
        
        public static string HOUR_1 {
            get {
                return ResourceManager.GetString("HOUR_1", resourceCulture);
            }
        }
        
        public static string HOUR_1_MIN_30 {
            get {
                return ResourceManager.GetString("HOUR_1_MIN_30", resourceCulture);
            }
        }
        
        public static string HOUR_10 {
            get {
                return ResourceManager.GetString("HOUR_10", resourceCulture);
            }
        }
        
        public static string HOUR_12 {
            get {
                return ResourceManager.GetString("HOUR_12", resourceCulture);
            }
        }
        
        public static string HOUR_15 {
            get {
                return ResourceManager.GetString("HOUR_15", resourceCulture);
            }
        }
        
        public static string HOUR_16 {
            get {
                return ResourceManager.GetString("HOUR_16", resourceCulture);
            }
        }
        
        public static string HOUR_18 {
            get {
                return ResourceManager.GetString("HOUR_18", resourceCulture);
            }
        }
        
        public static string HOUR_2 {
            get {
                return ResourceManager.GetString("HOUR_2", resourceCulture);
            }
        }
        
        public static string HOUR_23 {
            get {
                return ResourceManager.GetString("HOUR_23", resourceCulture);
            }
        }
        
        public static string HOUR_24 {
            get {
                return ResourceManager.GetString("HOUR_24", resourceCulture);
            }
        }
        
        public static string HOUR_3 {
            get {
                return ResourceManager.GetString("HOUR_3", resourceCulture);
            }
        }
        
        public static string HOUR_4 {
            get {
                return ResourceManager.GetString("HOUR_4", resourceCulture);
            }
        }
        
        public static string HOUR_5 {
            get {
                return ResourceManager.GetString("HOUR_5", resourceCulture);
            }
        }
        
        public static string HOUR_6 {
            get {
                return ResourceManager.GetString("HOUR_6", resourceCulture);
            }
        }
        
        public static string HOUR_7 {
            get {
                return ResourceManager.GetString("HOUR_7", resourceCulture);
            }
        }
        
        public static string HOUR_8 {
            get {
                return ResourceManager.GetString("HOUR_8", resourceCulture);
            }
        }
        
        public static string Http {
            get {
                return ResourceManager.GetString("Http", resourceCulture);
            }
        }
        
        public static string Hz {
            get {
                return ResourceManager.GetString("Hz", resourceCulture);
            }
        }
        
        public static string IgnoreAtsFailure {
            get {
                return ResourceManager.GetString("IgnoreAtsFailure", resourceCulture);
            }
        }
        
        public static string IgnoreDuringArming {
            get {
                return ResourceManager.GetString("IgnoreDuringArming", resourceCulture);
            }
        }
        
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        public static string ImportedConfigurationNotLoaded {
            get {
                return ResourceManager.GetString("ImportedConfigurationNotLoaded", resourceCulture);
            }
        }
        
        public static string ImportedConfigurationTemplate {
            get {
                return ResourceManager.GetString("ImportedConfigurationTemplate", resourceCulture);
            }
        }
        
        public static string ImportFromFile {
            get {
                return ResourceManager.GetString("ImportFromFile", resourceCulture);
            }
        }
        
        public static string Inactive {
            get {
                return ResourceManager.GetString("Inactive", resourceCulture);
            }
        }
        
        public static string IncludeThisConfiguration {
            get {
                return ResourceManager.GetString("IncludeThisConfiguration", resourceCulture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string InfoChangesLanguage {
            get {
                return ResourceManager.GetString("InfoChangesLanguage", resourceCulture);
            }
        }
        
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        public static string InformationEventsGroup {
            get {
                return ResourceManager.GetString("InformationEventsGroup", resourceCulture);
            }
        }
        
        public static string InformationEventsGroupDescription {
            get {
                return ResourceManager.GetString("InformationEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string InformationEventsGroupDescription300W {
            get {
                return ResourceManager.GetString("InformationEventsGroupDescription300W", resourceCulture);
            }
        }
        
        public static string InformationPort {
            get {
                return ResourceManager.GetString("InformationPort", resourceCulture);
            }
        }
        
        public static string InformationsAboutDevice {
            get {
                return ResourceManager.GetString("InformationsAboutDevice", resourceCulture);
            }
        }
        
        public static string InitialStates {
            get {
                return ResourceManager.GetString("InitialStates", resourceCulture);
            }
        }
        
        public static string InputDefaultNameTemplate {
            get {
                return ResourceManager.GetString("InputDefaultNameTemplate", resourceCulture);
            }
        }
        
        public static string InputLockTemplate {
            get {
                return ResourceManager.GetString("InputLockTemplate", resourceCulture);
            }
        }
        
        public static string InputNumber {
            get {
                return ResourceManager.GetString("InputNumber", resourceCulture);
            }
        }
        
        public static string Inputs {
            get {
                return ResourceManager.GetString("Inputs", resourceCulture);
            }
        }
        
        public static string InputsGroupDescription {
            get {
                return ResourceManager.GetString("InputsGroupDescription", resourceCulture);
            }
        }
        
        public static string InputsOutputs {
            get {
                return ResourceManager.GetString("InputsOutputs", resourceCulture);
            }
        }
        
        public static string InputsTest {
            get {
                return ResourceManager.GetString("InputsTest", resourceCulture);
            }
        }
        
        public static string Installer {
            get {
                return ResourceManager.GetString("Installer", resourceCulture);
            }
        }
        
        public static string InstallerCode {
            get {
                return ResourceManager.GetString("InstallerCode", resourceCulture);
            }
        }
        
        public static string Instant {
            get {
                return ResourceManager.GetString("Instant", resourceCulture);
            }
        }
        
        public static string InteriorDelayed {
            get {
                return ResourceManager.GetString("InteriorDelayed", resourceCulture);
            }
        }
        
        public static string Interlocking {
            get {
                return ResourceManager.GetString("Interlocking", resourceCulture);
            }
        }
        
        public static string IntervalBetweenSubsequentConnectionAttempts {
            get {
                return ResourceManager.GetString("IntervalBetweenSubsequentConnectionAttempts", resourceCulture);
            }
        }
        
        public static string InvalidAccessCode {
            get {
                return ResourceManager.GetString("InvalidAccessCode", resourceCulture);
            }
        }
        
        public static string InvalidDataFormat {
            get {
                return ResourceManager.GetString("InvalidDataFormat", resourceCulture);
            }
        }
        
        public static string InvalidDate {
            get {
                return ResourceManager.GetString("InvalidDate", resourceCulture);
            }
        }
        
        public static string Ip {
            get {
                return ResourceManager.GetString("Ip", resourceCulture);
            }
        }
        
        public static string IsEqualToInputNumber {
            get {
                return ResourceManager.GetString("IsEqualToInputNumber", resourceCulture);
            }
        }
        
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
        
        public static string Keypad {
            get {
                return ResourceManager.GetString("Keypad", resourceCulture);
            }
        }
        
        public static string KeypadAndRemoteController {
            get {
                return ResourceManager.GetString("KeypadAndRemoteController", resourceCulture);
            }
        }
        
        public static string Keypads {
            get {
                return ResourceManager.GetString("Keypads", resourceCulture);
            }
        }
        
        public static string KeypadsEventsGroup {
            get {
                return ResourceManager.GetString("KeypadsEventsGroup", resourceCulture);
            }
        }
        
        public static string KeypadsEventsGroupDescription {
            get {
                return ResourceManager.GetString("KeypadsEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string Kind {
            get {
                return ResourceManager.GetString("Kind", resourceCulture);
            }
        }
        
        public static string LackOfSpaceToSaveDevice {
            get {
                return ResourceManager.GetString("LackOfSpaceToSaveDevice", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string LessThan {
            get {
                return ResourceManager.GetString("LessThan", resourceCulture);
            }
        }
        
        public static string Light {
            get {
                return ResourceManager.GetString("Light", resourceCulture);
            }
        }
        
        public static string Limits {
            get {
                return ResourceManager.GetString("Limits", resourceCulture);
            }
        }
        
        public static string List {
            get {
                return ResourceManager.GetString("List", resourceCulture);
            }
        }
        
        public static string Listening {
            get {
                return ResourceManager.GetString("Listening", resourceCulture);
            }
        }
        
        public static string Lock {
            get {
                return ResourceManager.GetString("Lock", resourceCulture);
            }
        }
        
        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        public static string Locks {
            get {
                return ResourceManager.GetString("Locks", resourceCulture);
            }
        }
        
        public static string LockTheEventsLog {
            get {
                return ResourceManager.GetString("LockTheEventsLog", resourceCulture);
            }
        }
        
        public static string Log {
            get {
                return ResourceManager.GetString("Log", resourceCulture);
            }
        }
        
        public static string LogFile {
            get {
                return ResourceManager.GetString("LogFile", resourceCulture);
            }
        }
        
        public static string LossOfWirelessDevices {
            get {
                return ResourceManager.GetString("LossOfWirelessDevices", resourceCulture);
            }
        }
        
        public static string LowBatteryWarning {
            get {
                return ResourceManager.GetString("LowBatteryWarning", resourceCulture);
            }
        }
        
        public static string Lx2nbPhoneLineEventsGroupDescription {
            get {
                return ResourceManager.GetString("Lx2nbPhoneLineEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string Lx2nbTransmitterPowerEventsGroupDescription {
            get {
                return ResourceManager.GetString("Lx2nbTransmitterPowerEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string Lx2nbTransmitterStatesGroupDescription {
            get {
                return ResourceManager.GetString("Lx2nbTransmitterStatesGroupDescription", resourceCulture);
            }
        }
        
        public static string LxProg {
            get {
                return ResourceManager.GetString("LxProg", resourceCulture);
            }
        }
        
        public static string MagneticContact {
            get {
                return ResourceManager.GetString("MagneticContact", resourceCulture);
            }
        }
        
        public static string MagneticContactWithAdditionalInput {
            get {
                return ResourceManager.GetString("MagneticContactWithAdditionalInput", resourceCulture);
            }
        }
        
        public static string Malfunction {
            get {
                return ResourceManager.GetString("Malfunction", resourceCulture);
            }
        }
        
        public static string Manufacturer {
            get {
                return ResourceManager.GetString("Manufacturer", resourceCulture);
            }
        }
        
        public static string Mark {
            get {
                return ResourceManager.GetString("Mark", resourceCulture);
            }
        }
        
        public static string Mask {
            get {
                return ResourceManager.GetString("Mask", resourceCulture);
            }
        }
        
        public static string MaskHint {
            get {
                return ResourceManager.GetString("MaskHint", resourceCulture);
            }
        }
        
        public static string Maximum {
            get {
                return ResourceManager.GetString("Maximum", resourceCulture);
            }
        }
        
        public static string MaximumNumberOfUsers {
            get {
                return ResourceManager.GetString("MaximumNumberOfUsers", resourceCulture);
            }
        }
        
        public static string MaximumQuantity {
            get {
                return ResourceManager.GetString("MaximumQuantity", resourceCulture);
            }
        }
        
        public static string Medic {
            get {
                return ResourceManager.GetString("Medic", resourceCulture);
            }
        }
        
        public static string MemoryError {
            get {
                return ResourceManager.GetString("MemoryError", resourceCulture);
            }
        }
        
        public static string MemoryImageCmiFile {
            get {
                return ResourceManager.GetString("MemoryImageCmiFile", resourceCulture);
            }
        }
        
        public static string MemoryImageEmiFile {
            get {
                return ResourceManager.GetString("MemoryImageEmiFile", resourceCulture);
            }
        }
        
        public static string MemoryImageFiles {
            get {
                return ResourceManager.GetString("MemoryImageFiles", resourceCulture);
            }
        }
        
        public static string MemoryImageFilesSave {
            get {
                return ResourceManager.GetString("MemoryImageFilesSave", resourceCulture);
            }
        }
        
        public static string MemoryMap {
            get {
                return ResourceManager.GetString("MemoryMap", resourceCulture);
            }
        }
        
        public static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string Migrate {
            get {
                return ResourceManager.GetString("Migrate", resourceCulture);
            }
        }
        
        public static string Migration {
            get {
                return ResourceManager.GetString("Migration", resourceCulture);
            }
        }
        
        public static string MigrationBetweenSelectedDeviceTypes {
            get {
                return ResourceManager.GetString("MigrationBetweenSelectedDeviceTypes", resourceCulture);
            }
        }
        
        public static string MigrationFailed {
            get {
                return ResourceManager.GetString("MigrationFailed", resourceCulture);
            }
        }
        
        public static string Milisecond {
            get {
                return ResourceManager.GetString("Milisecond", resourceCulture);
            }
        }
        
        public static string MIN_1 {
            get {
                return ResourceManager.GetString("MIN_1", resourceCulture);
            }
        }
        
        public static string MIN_1_SEC_10 {
            get {
                return ResourceManager.GetString("MIN_1_SEC_10", resourceCulture);
            }
        }
        
        public static string MIN_1_SEC_30 {
            get {
                return ResourceManager.GetString("MIN_1_SEC_30", resourceCulture);
            }
        }
        
        public static string MIN_10 {
            get {
                return ResourceManager.GetString("MIN_10", resourceCulture);
            }
        }
        
        public static string MIN_15 {
            get {
                return ResourceManager.GetString("MIN_15", resourceCulture);
            }
        }
        
        public static string MIN_2 {
            get {
                return ResourceManager.GetString("MIN_2", resourceCulture);
            }
        }
        
        public static string MIN_2_SEC_30 {
            get {
                return ResourceManager.GetString("MIN_2_SEC_30", resourceCulture);
            }
        }
        
        public static string MIN_20 {
            get {
                return ResourceManager.GetString("MIN_20", resourceCulture);
            }
        }
        
        public static string MIN_3 {
            get {
                return ResourceManager.GetString("MIN_3", resourceCulture);
            }
        }
        
        public static string MIN_30 {
            get {
                return ResourceManager.GetString("MIN_30", resourceCulture);
            }
        }
        
        public static string MIN_4 {
            get {
                return ResourceManager.GetString("MIN_4", resourceCulture);
            }
        }
        
        public static string MIN_45 {
            get {
                return ResourceManager.GetString("MIN_45", resourceCulture);
            }
        }
        
        public static string MIN_5 {
            get {
                return ResourceManager.GetString("MIN_5", resourceCulture);
            }
        }
        
        public static string MinimalTimeOfExternalPhoneLineVoltageAbsence {
            get {
                return ResourceManager.GetString("MinimalTimeOfExternalPhoneLineVoltageAbsence", resourceCulture);
            }
        }
        
        public static string MiniProg {
            get {
                return ResourceManager.GetString("MiniProg", resourceCulture);
            }
        }
        
        public static string Minute {
            get {
                return ResourceManager.GetString("Minute", resourceCulture);
            }
        }
        
        public static string Mode {
            get {
                return ResourceManager.GetString("Mode", resourceCulture);
            }
        }
        
        public static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        
        public static string Modem {
            get {
                return ResourceManager.GetString("Modem", resourceCulture);
            }
        }
        
        public static string Modifiers {
            get {
                return ResourceManager.GetString("Modifiers", resourceCulture);
            }
        }
        
        public static string MondayShortcut {
            get {
                return ResourceManager.GetString("MondayShortcut", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_CmdArgs {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_CmdArgs", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_Communication {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_Communication", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_Eth {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_Eth", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_Event {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_Event", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_EventFromWirelessDevice {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_EventFromWirelessDevice", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_Gprs {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_Gprs", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_ModemResponse {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_ModemResponse", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_MultiStatus {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_MultiStatus", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_ReportEth {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_ReportEth", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_ReportGprs {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_ReportGprs", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_ReportSms {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_ReportSms", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_ReportWifi {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_ReportWifi", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_Sms {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_Sms", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_State {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_State", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_Voice {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_Voice", resourceCulture);
            }
        }
        
        public static string MonitorEvent_Category_Wifi {
            get {
                return ResourceManager.GetString("MonitorEvent_Category_Wifi", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_CID_HANDSHAKE {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_CID_HANDSHAKE", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_CID_KISSOFF {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_CID_KISSOFF", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_COMMAND {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_COMMAND", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_COMMAND_OK {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_COMMAND_OK", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_DIAL_ANSWERED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_DIAL_ANSWERED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_DIAL_CID {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_DIAL_CID", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_DIAL_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_DIAL_FAILURE", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_DIAL_HANG {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_DIAL_HANG", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_DIAL_SIA {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_DIAL_SIA", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_DIAL_VOICECALL {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_DIAL_VOICECALL", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_DTMF_SENDING {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_DTMF_SENDING", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_DTMF_SENDING_OLD {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_DTMF_SENDING_OLD", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_ETH_BIN_CONFIG {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_ETH_BIN_CONFIG", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_ETH_BIN_FIRMWARE {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_ETH_BIN_FIRMWARE", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_ETH_BIN_GET_CONFIG {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_ETH_BIN_GET_CONFIG", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_ETH_BIN_RS {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_ETH_BIN_RS", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_ETH_DHCP_NOT_OBTAINED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_ETH_DHCP_NOT_OBTAINED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_ETH_DHCP_OBTAINED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_ETH_DHCP_OBTAINED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_ETH_RECEIVED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_ETH_RECEIVED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_ETH_SENT {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_ETH_SENT", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GPRS_BIN_CONFIG {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GPRS_BIN_CONFIG", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GPRS_BIN_GET_CONFIG {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GPRS_BIN_GET_CONFIG", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GPRS_BIN_READ_EFIFO {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GPRS_BIN_READ_EFIFO", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GPRS_BIN_RS {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GPRS_BIN_RS", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GPRS_RECEIVED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GPRS_RECEIVED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GPRS_SENT {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GPRS_SENT", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GPRS_SESSION_START {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GPRS_SESSION_START", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GSM_REGISTER_START {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GSM_REGISTER_START", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_GSM_REGISTERED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_GSM_REGISTERED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_INCOMING_CSD_ACCEPTED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_INCOMING_CSD_ACCEPTED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_INCOMING_CSD_REJECTED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_INCOMING_CSD_REJECTED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_INCOMING_VOICE {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_INCOMING_VOICE", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_PRS_BIN_FIRMWARE {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_PRS_BIN_FIRMWARE", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_RS232_SENDING {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_RS232_SENDING", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_RS232_SENDING_OLD {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_RS232_SENDING_OLD", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SENDING_FAILURE {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SENDING_FAILURE", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SENDING_OK {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SENDING_OK", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_CONNECTED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_CONNECTED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_CONNECTED_ETH {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_CONNECTED_ETH", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_DISCONNECT {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_DISCONNECT", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_DISCONNECT_ETH {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_DISCONNECT_ETH", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_DISCONNECT_WIFI {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_DISCONNECT_WIFI", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_ESTABLISHED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_ESTABLISHED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_ESTABLISHED_ETH {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_ESTABLISHED_ETH", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_ESTABLISHED_WIFI {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_ESTABLISHED_WIFI", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_FAILURE_ETH {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_FAILURE_ETH", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_FAILURE_GPRS {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_FAILURE_GPRS", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_FAILURE_WIFI {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_FAILURE_WIFI", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_START {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_START", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_START_ETH {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_START_ETH", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_START_H {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_START_H", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_START_OLD {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_START_OLD", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SERVER_START_OLD_H {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SERVER_START_OLD_H", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SIA_ACK {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SIA_ACK", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SIA_HANDSHAKE {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SIA_HANDSHAKE", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SIA_NAK {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SIA_NAK", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SMS_FORWARD {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SMS_FORWARD", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SMS_RECEIVED {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SMS_RECEIVED", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SMS_SENDING_ERROR {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SMS_SENDING_ERROR", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SMS_SENT {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SMS_SENT", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_SMS_TELNUM_INVALID {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_SMS_TELNUM_INVALID", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_TEST_CID {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_TEST_CID", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_TEST_ETH {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_TEST_ETH", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_TEST_GPRS {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_TEST_GPRS", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_TEST_GPRS_OLD {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_TEST_GPRS_OLD", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_TEST_SIA {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_TEST_SIA", resourceCulture);
            }
        }
        
        public static string MonitorEventCommunication_TEST_SMS {
            get {
                return ResourceManager.GetString("MonitorEventCommunication_TEST_SMS", resourceCulture);
            }
        }
    }
}
