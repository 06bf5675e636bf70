namespace Application.Core.Resources
{
    public partial class Resource
    {
        public static string MonitorEventEvent_STATE_BEGIN {
            get {
                return ResourceManager.GetString("MonitorEventEvent_STATE_BEGIN", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_STATE_BEGIN__States__IN_DATA_CALL {
            get {
                return ResourceManager.GetString("MonitorEventEvent_STATE_BEGIN__States__IN_DATA_CALL", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_STATE_BEGIN__States__JAMMING {
            get {
                return ResourceManager.GetString("MonitorEventEvent_STATE_BEGIN__States__JAMMING", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_STATE_END {
            get {
                return ResourceManager.GetString("MonitorEventEvent_STATE_END", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_STATE_END__States__IN_DATA_CALL {
            get {
                return ResourceManager.GetString("MonitorEventEvent_STATE_END__States__IN_DATA_CALL", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_STATE_END__States__JAMMING {
            get {
                return ResourceManager.GetString("MonitorEventEvent_STATE_END__States__JAMMING", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_TIMEOUT_OFF {
            get {
                return ResourceManager.GetString("MonitorEventEvent_TIMEOUT_OFF", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_TIMEOUT_ON {
            get {
                return ResourceManager.GetString("MonitorEventEvent_TIMEOUT_ON", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK {
            get {
                return ResourceManager.GetString("MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK_IDLE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_TIMER_TIMEOUT__TimerItems__OFFHOOK_IDLE", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_TIMER_TIMEOUT__TimerItems__RS232_TEST {
            get {
                return ResourceManager.GetString("MonitorEventEvent_TIMER_TIMEOUT__TimerItems__RS232_TEST", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK {
            get {
                return ResourceManager.GetString("MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK_IDLE {
            get {
                return ResourceManager.GetString("MonitorEventEvent_TIMER_UPDATE__TimerItems__OFFHOOK_IDLE", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_TIMER_UPDATE__TimerItems__RS232_TEST {
            get {
                return ResourceManager.GetString("MonitorEventEvent_TIMER_UPDATE__TimerItems__RS232_TEST", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_WIRED_INPUT_ARM {
            get {
                return ResourceManager.GetString("MonitorEventEvent_WIRED_INPUT_ARM", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_WIRED_INPUT_TAMPER {
            get {
                return ResourceManager.GetString("MonitorEventEvent_WIRED_INPUT_TAMPER", resourceCulture);
            }
        }
        
        public static string MonitorEventEvent_WIRED_INPUT_TAMPER_END {
            get {
                return ResourceManager.GetString("MonitorEventEvent_WIRED_INPUT_TAMPER_END", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__AcFailure {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__AcFailure", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__Armed {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__Armed", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__AtsFailure {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__AtsFailure", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__BatteryFailure {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__BatteryFailure", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__IcFailureOrTamper {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__IcFailureOrTamper", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__OtherFailures {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__OtherFailures", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__PremisesLocked {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__PremisesLocked", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__Ready {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__Ready", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__WdActiveOrFailure {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__WdActiveOrFailure", resourceCulture);
            }
        }
        
        public static string MonitorEventState__InHas__ZoneViolated {
            get {
                return ResourceManager.GetString("MonitorEventState__InHas__ZoneViolated", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__ETH_CABLE_10 {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__ETH_CABLE_10", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__ETH_CABLE_100 {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__ETH_CABLE_100", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__ETH_CABLE_ERROR {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__ETH_CABLE_ERROR", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__ETH_WATCHDOG {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__ETH_WATCHDOG", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__GPRS_WATCHDOG {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__GPRS_WATCHDOG", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__GSM_WATCHDOG {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__GSM_WATCHDOG", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__SERVICE_CABLE_BEGIN {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__SERVICE_CABLE_BEGIN", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__SERVICE_CABLE_END {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__SERVICE_CABLE_END", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__SIM_ERROR {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__SIM_ERROR", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__SIM_OK {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__SIM_OK", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__VOICE_LIMIT_EXCEEDED {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__VOICE_LIMIT_EXCEEDED", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateGeneral__WIFI_WATCHDOG {
            get {
                return ResourceManager.GetString("MonitorEventState__StateGeneral__WIFI_WATCHDOG", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateINHAS__PREVENTION {
            get {
                return ResourceManager.GetString("MonitorEventState__StateINHAS__PREVENTION", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StateINHAS__PREVENTION_OVERRIDED {
            get {
                return ResourceManager.GetString("MonitorEventState__StateINHAS__PREVENTION_OVERRIDED", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__CID_CRC_INVALID {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__CID_CRC_INVALID", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__CID_FORMAT_INVALID {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__CID_FORMAT_INVALID", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__CID_HANDSHAKE {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__CID_HANDSHAKE", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__CID_KISSOFF {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__CID_KISSOFF", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__CID_VALID {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__CID_VALID", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__DIALTONE_BEGIN {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__DIALTONE_BEGIN", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__DIALTONE_END {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__DIALTONE_END", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__DTMF_END {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__DTMF_END", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__DTMF_HANDSHAKE_NONE {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__DTMF_HANDSHAKE_NONE", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__IGNORE_NUMBER_DUE_TO_PSTN {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__IGNORE_NUMBER_DUE_TO_PSTN", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__OFFHOOK {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__OFFHOOK", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__ONHOOK {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__ONHOOK", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__SIA_ACK {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__SIA_ACK", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__SIA_HANDSHAKE {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__SIA_HANDSHAKE", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__SIA_NAK {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__SIA_NAK", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__SIGNALING_END {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__SIGNALING_END", resourceCulture);
            }
        }
        
        public static string MonitorEventState__StatePSTN__TELNUM_VALID {
            get {
                return ResourceManager.GetString("MonitorEventState__StatePSTN__TELNUM_VALID", resourceCulture);
            }
        }
        
        public static string MonitorEventState_GENERAL {
            get {
                return ResourceManager.GetString("MonitorEventState_GENERAL", resourceCulture);
            }
        }
        
        public static string MonitorEventState_INHAS {
            get {
                return ResourceManager.GetString("MonitorEventState_INHAS", resourceCulture);
            }
        }
        
        public static string MonitorEventState_PSTN {
            get {
                return ResourceManager.GetString("MonitorEventState_PSTN", resourceCulture);
            }
        }
        
        public static string Monitoring {
            get {
                return ResourceManager.GetString("Monitoring", resourceCulture);
            }
        }
        
        public static string MonitoringCenter {
            get {
                return ResourceManager.GetString("MonitoringCenter", resourceCulture);
            }
        }
        
        public static string MonitoringEventPeripheralCommunicationLost {
            get {
                return ResourceManager.GetString("MonitoringEventPeripheralCommunicationLost", resourceCulture);
            }
        }
        
        public static string MonitoringEventPeripheralCommunicationReturn {
            get {
                return ResourceManager.GetString("MonitoringEventPeripheralCommunicationReturn", resourceCulture);
            }
        }
        
        public static string MonitoringEventPeripheralPowerFailure {
            get {
                return ResourceManager.GetString("MonitoringEventPeripheralPowerFailure", resourceCulture);
            }
        }
        
        public static string MonitoringEventPeripheralPowerRestore {
            get {
                return ResourceManager.GetString("MonitoringEventPeripheralPowerRestore", resourceCulture);
            }
        }
        
        public static string MonitoringEventPeripheralTamperBegin {
            get {
                return ResourceManager.GetString("MonitoringEventPeripheralTamperBegin", resourceCulture);
            }
        }
        
        public static string MonitoringEventPeripheralTamperRestore {
            get {
                return ResourceManager.GetString("MonitoringEventPeripheralTamperRestore", resourceCulture);
            }
        }
        
        public static string MonitorOsmServerConnectionNotSupported {
            get {
                return ResourceManager.GetString("MonitorOsmServerConnectionNotSupported", resourceCulture);
            }
        }
        
        public static string MonitorStart {
            get {
                return ResourceManager.GetString("MonitorStart", resourceCulture);
            }
        }
        
        public static string MonitorStop {
            get {
                return ResourceManager.GetString("MonitorStop", resourceCulture);
            }
        }
        
        public static string MotionDetector {
            get {
                return ResourceManager.GetString("MotionDetector", resourceCulture);
            }
        }
        
        public static string MotionDetectorPET {
            get {
                return ResourceManager.GetString("MotionDetectorPET", resourceCulture);
            }
        }
        
        public static string MotionDetectorPircam {
            get {
                return ResourceManager.GetString("MotionDetectorPircam", resourceCulture);
            }
        }
        
        public static string MotionDetectorWithCamera {
            get {
                return ResourceManager.GetString("MotionDetectorWithCamera", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NC {
            get {
                return ResourceManager.GetString("NC", resourceCulture);
            }
        }
        
        public static string NetworkName {
            get {
                return ResourceManager.GetString("NetworkName", resourceCulture);
            }
        }
        
        public static string NetworkNameHint {
            get {
                return ResourceManager.GetString("NetworkNameHint", resourceCulture);
            }
        }
        
        public static string NetworkParameters {
            get {
                return ResourceManager.GetString("NetworkParameters", resourceCulture);
            }
        }
        
        public static string New1 {
            get {
                return ResourceManager.GetString("New1", resourceCulture);
            }
        }
        
        public static string New2 {
            get {
                return ResourceManager.GetString("New2", resourceCulture);
            }
        }
        
        public static string NewAction {
            get {
                return ResourceManager.GetString("NewAction", resourceCulture);
            }
        }
        
        public static string NewApplicationVersionIsAvailable {
            get {
                return ResourceManager.GetString("NewApplicationVersionIsAvailable", resourceCulture);
            }
        }
        
        public static string NewConfiguration {
            get {
                return ResourceManager.GetString("NewConfiguration", resourceCulture);
            }
        }
        
        public static string NewRule {
            get {
                return ResourceManager.GetString("NewRule", resourceCulture);
            }
        }
        
        public static string NewScene {
            get {
                return ResourceManager.GetString("NewScene", resourceCulture);
            }
        }
        
        public static string NewVersion {
            get {
                return ResourceManager.GetString("NewVersion", resourceCulture);
            }
        }
        
        public static string Night {
            get {
                return ResourceManager.GetString("Night", resourceCulture);
            }
        }
        
        public static string NightWithPrealarm {
            get {
                return ResourceManager.GetString("NightWithPrealarm", resourceCulture);
            }
        }
        
        public static string NO {
            get {
                return ResourceManager.GetString("NO", resourceCulture);
            }
        }
        
        public static string No1 {
            get {
                return ResourceManager.GetString("No1", resourceCulture);
            }
        }
        
        public static string NoArmingInput {
            get {
                return ResourceManager.GetString("NoArmingInput", resourceCulture);
            }
        }
        
        public static string NoConectionToServer {
            get {
                return ResourceManager.GetString("NoConectionToServer", resourceCulture);
            }
        }
        
        public static string NoConnection {
            get {
                return ResourceManager.GetString("NoConnection", resourceCulture);
            }
        }
        
        public static string NoConnectionChannel {
            get {
                return ResourceManager.GetString("NoConnectionChannel", resourceCulture);
            }
        }
        
        public static string NoConnectionChannelsUsingSms {
            get {
                return ResourceManager.GetString("NoConnectionChannelsUsingSms", resourceCulture);
            }
        }
        
        public static string NoConnectionChannelsUsingTcpIp {
            get {
                return ResourceManager.GetString("NoConnectionChannelsUsingTcpIp", resourceCulture);
            }
        }
        
        public static string NodeNumber {
            get {
                return ResourceManager.GetString("NodeNumber", resourceCulture);
            }
        }
        
        public static string NoDevicesToAdd {
            get {
                return ResourceManager.GetString("NoDevicesToAdd", resourceCulture);
            }
        }
        
        public static string NoDisable {
            get {
                return ResourceManager.GetString("NoDisable", resourceCulture);
            }
        }
        
        public static string NoFileChosen {
            get {
                return ResourceManager.GetString("NoFileChosen", resourceCulture);
            }
        }
        
        public static string NoGsmSignal {
            get {
                return ResourceManager.GetString("NoGsmSignal", resourceCulture);
            }
        }
        
        public static string NoInformation {
            get {
                return ResourceManager.GetString("NoInformation", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoPorts {
            get {
                return ResourceManager.GetString("NoPorts", resourceCulture);
            }
        }
        
        public static string NoResults {
            get {
                return ResourceManager.GetString("NoResults", resourceCulture);
            }
        }
        
        public static string NoSmartHomeZWavemodule {
            get {
                return ResourceManager.GetString("NoSmartHomeZWavemodule", resourceCulture);
            }
        }
        
        public static string NoViolation {
            get {
                return ResourceManager.GetString("NoViolation", resourceCulture);
            }
        }
        
        public static string NoViolation2 {
            get {
                return ResourceManager.GetString("NoViolation2", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string NumberOfConnectionAttemptsBeforeSwitchingToBackupServer {
            get {
                return ResourceManager.GetString("NumberOfConnectionAttemptsBeforeSwitchingToBackupServer", resourceCulture);
            }
        }
        
        public static string NumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer {
            get {
                return ResourceManager.GetString("NumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer", resourceCulture);
            }
        }
        
        public static string Odd {
            get {
                return ResourceManager.GetString("Odd", resourceCulture);
            }
        }
        
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string Off2 {
            get {
                return ResourceManager.GetString("Off2", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        public static string On2 {
            get {
                return ResourceManager.GetString("On2", resourceCulture);
            }
        }
        
        public static string On3 {
            get {
                return ResourceManager.GetString("On3", resourceCulture);
            }
        }
        
        public static string OneHour {
            get {
                return ResourceManager.GetString("OneHour", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenDots {
            get {
                return ResourceManager.GetString("OpenDots", resourceCulture);
            }
        }
        
        public static string OperationInProgress {
            get {
                return ResourceManager.GetString("OperationInProgress", resourceCulture);
            }
        }
        
        public static string OperationNotRecommended {
            get {
                return ResourceManager.GetString("OperationNotRecommended", resourceCulture);
            }
        }
        
        public static string OperationWasCancelled {
            get {
                return ResourceManager.GetString("OperationWasCancelled", resourceCulture);
            }
        }
        
        public static string OsmCommandResultCommandErrorTemplate {
            get {
                return ResourceManager.GetString("OsmCommandResultCommandErrorTemplate", resourceCulture);
            }
        }
        
        public static string OsmCommandResultNotSend {
            get {
                return ResourceManager.GetString("OsmCommandResultNotSend", resourceCulture);
            }
        }
        
        public static string OsmCommandResultNotSendMsgTooLong {
            get {
                return ResourceManager.GetString("OsmCommandResultNotSendMsgTooLong", resourceCulture);
            }
        }
        
        public static string OsmCommandResultQueueFull {
            get {
                return ResourceManager.GetString("OsmCommandResultQueueFull", resourceCulture);
            }
        }
        
        public static string OsmCommandResultSendNoAck {
            get {
                return ResourceManager.GetString("OsmCommandResultSendNoAck", resourceCulture);
            }
        }
        
        public static string OsmConnectionError {
            get {
                return ResourceManager.GetString("OsmConnectionError", resourceCulture);
            }
        }
        
        public static string OsmDataRequired {
            get {
                return ResourceManager.GetString("OsmDataRequired", resourceCulture);
            }
        }
        
        public static string OsmPassword {
            get {
                return ResourceManager.GetString("OsmPassword", resourceCulture);
            }
        }
        
        public static string OsmPasswordRequred {
            get {
                return ResourceManager.GetString("OsmPasswordRequred", resourceCulture);
            }
        }
        
        public static string OsmServer {
            get {
                return ResourceManager.GetString("OsmServer", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string Out {
            get {
                return ResourceManager.GetString("Out", resourceCulture);
            }
        }
        
        public static string OutOfRangeValueProperSet {
            get {
                return ResourceManager.GetString("OutOfRangeValueProperSet", resourceCulture);
            }
        }
        
        public static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }
        
        public static string OutputDefaultNameTemplate {
            get {
                return ResourceManager.GetString("OutputDefaultNameTemplate", resourceCulture);
            }
        }
        
        public static string OutputNumber {
            get {
                return ResourceManager.GetString("OutputNumber", resourceCulture);
            }
        }
        
        public static string OutputReactionTime {
            get {
                return ResourceManager.GetString("OutputReactionTime", resourceCulture);
            }
        }
        
        public static string Outputs {
            get {
                return ResourceManager.GetString("Outputs", resourceCulture);
            }
        }
        
        public static string OutputsEventsGroup {
            get {
                return ResourceManager.GetString("OutputsEventsGroup", resourceCulture);
            }
        }
        
        public static string OutputsEventsGroupDescription {
            get {
                return ResourceManager.GetString("OutputsEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string OutputsTransmitterEventsGroupDescription {
            get {
                return ResourceManager.GetString("OutputsTransmitterEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string OutputZone {
            get {
                return ResourceManager.GetString("OutputZone", resourceCulture);
            }
        }
        
        public static string Pair {
            get {
                return ResourceManager.GetString("Pair", resourceCulture);
            }
        }
        
        public static string PairDevice {
            get {
                return ResourceManager.GetString("PairDevice", resourceCulture);
            }
        }
        
        public static string PairingDevices {
            get {
                return ResourceManager.GetString("PairingDevices", resourceCulture);
            }
        }
        
        public static string Panic1 {
            get {
                return ResourceManager.GetString("Panic1", resourceCulture);
            }
        }
        
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        public static string Parity {
            get {
                return ResourceManager.GetString("Parity", resourceCulture);
            }
        }
        
        public static string PartedSaveNotAvailable {
            get {
                return ResourceManager.GetString("PartedSaveNotAvailable", resourceCulture);
            }
        }
        
        public static string Partition {
            get {
                return ResourceManager.GetString("Partition", resourceCulture);
            }
        }
        
        public static string PartitionAccounts {
            get {
                return ResourceManager.GetString("PartitionAccounts", resourceCulture);
            }
        }
        
        public static string PartitionArmAway {
            get {
                return ResourceManager.GetString("PartitionArmAway", resourceCulture);
            }
        }
        
        public static string PartitionDefaultNameTemplate {
            get {
                return ResourceManager.GetString("PartitionDefaultNameTemplate", resourceCulture);
            }
        }
        
        public static string PartitionDisarmed {
            get {
                return ResourceManager.GetString("PartitionDisarmed", resourceCulture);
            }
        }
        
        public static string PartitionEventsGroup {
            get {
                return ResourceManager.GetString("PartitionEventsGroup", resourceCulture);
            }
        }
        
        public static string PartitionEventsGroupDescription {
            get {
                return ResourceManager.GetString("PartitionEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string PartitionNumber {
            get {
                return ResourceManager.GetString("PartitionNumber", resourceCulture);
            }
        }
        
        public static string Partitions {
            get {
                return ResourceManager.GetString("Partitions", resourceCulture);
            }
        }
        
        public static string PartitionSleepNight {
            get {
                return ResourceManager.GetString("PartitionSleepNight", resourceCulture);
            }
        }
        
        public static string PartitionStayDay {
            get {
                return ResourceManager.GetString("PartitionStayDay", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Perimeter {
            get {
                return ResourceManager.GetString("Perimeter", resourceCulture);
            }
        }
        
        public static string PerimeterExit {
            get {
                return ResourceManager.GetString("PerimeterExit", resourceCulture);
            }
        }
        
        public static string Period {
            get {
                return ResourceManager.GetString("Period", resourceCulture);
            }
        }
        
        public static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }
        
        public static string PhoneLine {
            get {
                return ResourceManager.GetString("PhoneLine", resourceCulture);
            }
        }
        
        public static string PhoneLineEventsGroupDescription {
            get {
                return ResourceManager.GetString("PhoneLineEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string PhoneLineSettings {
            get {
                return ResourceManager.GetString("PhoneLineSettings", resourceCulture);
            }
        }
        
        public static string PhoneNumber {
            get {
                return ResourceManager.GetString("PhoneNumber", resourceCulture);
            }
        }
        
        public static string PhotoServer {
            get {
                return ResourceManager.GetString("PhotoServer", resourceCulture);
            }
        }
        
        public static string PiecesSufix {
            get {
                return ResourceManager.GetString("PiecesSufix", resourceCulture);
            }
        }
        
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string PortConnectionFailed {
            get {
                return ResourceManager.GetString("PortConnectionFailed", resourceCulture);
            }
        }
        
        public static string PortNumberHint {
            get {
                return ResourceManager.GetString("PortNumberHint", resourceCulture);
            }
        }
        
        public static string PortSettings {
            get {
                return ResourceManager.GetString("PortSettings", resourceCulture);
            }
        }
        
        public static string PowerSupplyAndCommunicationStability {
            get {
                return ResourceManager.GetString("PowerSupplyAndCommunicationStability", resourceCulture);
            }
        }
        
        public static string PowerSupplyFault {
            get {
                return ResourceManager.GetString("PowerSupplyFault", resourceCulture);
            }
        }
        
        public static string PowerSupplyVoltage {
            get {
                return ResourceManager.GetString("PowerSupplyVoltage", resourceCulture);
            }
        }
        
        public static string PremisesArming {
            get {
                return ResourceManager.GetString("PremisesArming", resourceCulture);
            }
        }
        
        public static string PreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged {
            get {
                return ResourceManager.GetString("PreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged", resourceCulture);
            }
        }
        
        public static string Primary {
            get {
                return ResourceManager.GetString("Primary", resourceCulture);
            }
        }
        
        public static string PrimaryServer {
            get {
                return ResourceManager.GetString("PrimaryServer", resourceCulture);
            }
        }
        
        public static string PrimaryServerTemplate {
            get {
                return ResourceManager.GetString("PrimaryServerTemplate", resourceCulture);
            }
        }
        
        public static string ProblemWithFirmwareUpdate {
            get {
                return ResourceManager.GetString("ProblemWithFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string ProblemWithReadingConfiguration {
            get {
                return ResourceManager.GetString("ProblemWithReadingConfiguration", resourceCulture);
            }
        }
        
        public static string ProblemWithReadingEventsHistory {
            get {
                return ResourceManager.GetString("ProblemWithReadingEventsHistory", resourceCulture);
            }
        }
        
        public static string ProblemWithRestoringDefaults {
            get {
                return ResourceManager.GetString("ProblemWithRestoringDefaults", resourceCulture);
            }
        }
        
        public static string ProblemWithSerialNumber {
            get {
                return ResourceManager.GetString("ProblemWithSerialNumber", resourceCulture);
            }
        }
        
        public static string ProblemWithStaringMonitoringCenter {
            get {
                return ResourceManager.GetString("ProblemWithStaringMonitoringCenter", resourceCulture);
            }
        }
        
        public static string ProblemWithWritingConfiguration {
            get {
                return ResourceManager.GetString("ProblemWithWritingConfiguration", resourceCulture);
            }
        }
        
        public static string ProductID {
            get {
                return ResourceManager.GetString("ProductID", resourceCulture);
            }
        }
        
        public static string ProductTypeID {
            get {
                return ResourceManager.GetString("ProductTypeID", resourceCulture);
            }
        }
        
        public static string Protocol {
            get {
                return ResourceManager.GetString("Protocol", resourceCulture);
            }
        }
        
        public static string ReactToEvents {
            get {
                return ResourceManager.GetString("ReactToEvents", resourceCulture);
            }
        }
        
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        public static string ReadAdvanced {
            get {
                return ResourceManager.GetString("ReadAdvanced", resourceCulture);
            }
        }
    }
}
