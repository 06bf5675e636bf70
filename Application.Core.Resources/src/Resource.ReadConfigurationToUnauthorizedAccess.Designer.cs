namespace Application.Core.Resources {
    using System;
    
    
    public partial class Resource {
        
        public static string ReadConfiguration {
            get {
                return ResourceManager.GetString("ReadConfiguration", resourceCulture);
            }
        }
        
        public static string ReadDevice {
            get {
                return ResourceManager.GetString("ReadDevice", resourceCulture);
            }
        }
        
        public static string ReadingConfiguration {
            get {
                return ResourceManager.GetString("ReadingConfiguration", resourceCulture);
            }
        }
        
        public static string ReadingSmartDeviceParameters {
            get {
                return ResourceManager.GetString("ReadingSmartDeviceParameters", resourceCulture);
            }
        }
        
        public static string ReadingSmartHomeConfiguration {
            get {
                return ResourceManager.GetString("ReadingSmartHomeConfiguration", resourceCulture);
            }
        }
        
        public static string Recipient {
            get {
                return ResourceManager.GetString("Recipient", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string RefreshPorts {
            get {
                return ResourceManager.GetString("RefreshPorts", resourceCulture);
            }
        }
        
        public static string RegionalSettings {
            get {
                return ResourceManager.GetString("RegionalSettings", resourceCulture);
            }
        }
        
        public static string Register {
            get {
                return ResourceManager.GetString("Register", resourceCulture);
            }
        }
        
        public static string RegularUser {
            get {
                return ResourceManager.GetString("RegularUser", resourceCulture);
            }
        }
        
        public static string RemindMeLeter {
            get {
                return ResourceManager.GetString("RemindMeLeter", resourceCulture);
            }
        }
        
        public static string Remote {
            get {
                return ResourceManager.GetString("Remote", resourceCulture);
            }
        }
        
        public static string Remote2 {
            get {
                return ResourceManager.GetString("Remote2", resourceCulture);
            }
        }
        
        public static string RemoteController {
            get {
                return ResourceManager.GetString("RemoteController", resourceCulture);
            }
        }
        
        public static string RemoteControllers {
            get {
                return ResourceManager.GetString("RemoteControllers", resourceCulture);
            }
        }
        
        public static string RemoteControllers2 {
            get {
                return ResourceManager.GetString("RemoteControllers2", resourceCulture);
            }
        }
        
        public static string RemoteControllerWithFiveButtons {
            get {
                return ResourceManager.GetString("RemoteControllerWithFiveButtons", resourceCulture);
            }
        }
        
        public static string RemoteControllerWithFoursButtons {
            get {
                return ResourceManager.GetString("RemoteControllerWithFoursButtons", resourceCulture);
            }
        }
        
        public static string RemoteControllerWithTwoButtons {
            get {
                return ResourceManager.GetString("RemoteControllerWithTwoButtons", resourceCulture);
            }
        }
        
        public static string RemotesSmarts {
            get {
                return ResourceManager.GetString("RemotesSmarts", resourceCulture);
            }
        }
        
        public static string RemovalConfirmation {
            get {
                return ResourceManager.GetString("RemovalConfirmation", resourceCulture);
            }
        }
        
        public static string RemovalConfirmationSingle {
            get {
                return ResourceManager.GetString("RemovalConfirmationSingle", resourceCulture);
            }
        }
        
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string RemoveDevices {
            get {
                return ResourceManager.GetString("RemoveDevices", resourceCulture);
            }
        }
        
        public static string RemoveElementsConfirmation {
            get {
                return ResourceManager.GetString("RemoveElementsConfirmation", resourceCulture);
            }
        }
        
        public static string RemoveUnsentSmsMessagesOnPartitionDisarming {
            get {
                return ResourceManager.GetString("RemoveUnsentSmsMessagesOnPartitionDisarming", resourceCulture);
            }
        }
        
        public static string RepeatEvery {
            get {
                return ResourceManager.GetString("RepeatEvery", resourceCulture);
            }
        }
        
        public static string RepeatNotification {
            get {
                return ResourceManager.GetString("RepeatNotification", resourceCulture);
            }
        }
        
        public static string ReportAnIssue {
            get {
                return ResourceManager.GetString("ReportAnIssue", resourceCulture);
            }
        }
        
        public static string ReportGPRS {
            get {
                return ResourceManager.GetString("ReportGPRS", resourceCulture);
            }
        }
        
        public static string ReportOffHookTimeLongerThan {
            get {
                return ResourceManager.GetString("ReportOffHookTimeLongerThan", resourceCulture);
            }
        }
        
        public static string ReportPowerFailureLongerThan {
            get {
                return ResourceManager.GetString("ReportPowerFailureLongerThan", resourceCulture);
            }
        }
        
        public static string ReportWhenIntervalsBetweenDialledDigits {
            get {
                return ResourceManager.GetString("ReportWhenIntervalsBetweenDialledDigits", resourceCulture);
            }
        }
        
        public static string RequestArmingConfirmationInCaseOfFailure {
            get {
                return ResourceManager.GetString("RequestArmingConfirmationInCaseOfFailure", resourceCulture);
            }
        }
        
        public static string RequireDoubleArmingInTheEventOfZoneOrSystemFailure {
            get {
                return ResourceManager.GetString("RequireDoubleArmingInTheEventOfZoneOrSystemFailure", resourceCulture);
            }
        }
        
        public static string RequiredParameters {
            get {
                return ResourceManager.GetString("RequiredParameters", resourceCulture);
            }
        }
        
        public static string ResetSmartModule {
            get {
                return ResourceManager.GetString("ResetSmartModule", resourceCulture);
            }
        }
        
        public static string ResponseType {
            get {
                return ResourceManager.GetString("ResponseType", resourceCulture);
            }
        }
        
        public static string ResponseTypeDelayedTemplate {
            get {
                return ResourceManager.GetString("ResponseTypeDelayedTemplate", resourceCulture);
            }
        }
        
        public static string ResponseTypeOutput {
            get {
                return ResourceManager.GetString("ResponseTypeOutput", resourceCulture);
            }
        }
        
        public static string ResponseTypeZone {
            get {
                return ResourceManager.GetString("ResponseTypeZone", resourceCulture);
            }
        }
        
        public static string Restart {
            get {
                return ResourceManager.GetString("Restart", resourceCulture);
            }
        }
        
        public static string RestoreDefaultsConfirmationTemplate {
            get {
                return ResourceManager.GetString("RestoreDefaultsConfirmationTemplate", resourceCulture);
            }
        }
        
        public static string RestoreDefaultsOsmServerConnectionNotSupported {
            get {
                return ResourceManager.GetString("RestoreDefaultsOsmServerConnectionNotSupported", resourceCulture);
            }
        }
        
        public static string RestoringDefaults {
            get {
                return ResourceManager.GetString("RestoringDefaults", resourceCulture);
            }
        }
        
        public static string RetransmitTestMessageToTheServer {
            get {
                return ResourceManager.GetString("RetransmitTestMessageToTheServer", resourceCulture);
            }
        }
        
        public static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        public static string RF433 {
            get {
                return ResourceManager.GetString("RF433", resourceCulture);
            }
        }
        
        public static string RF868 {
            get {
                return ResourceManager.GetString("RF868", resourceCulture);
            }
        }
        
        public static string Rs232 {
            get {
                return ResourceManager.GetString("Rs232", resourceCulture);
            }
        }
        
        public static string Rts {
            get {
                return ResourceManager.GetString("Rts", resourceCulture);
            }
        }
        
        public static string RtsCts {
            get {
                return ResourceManager.GetString("RtsCts", resourceCulture);
            }
        }
        
        public static string Rule {
            get {
                return ResourceManager.GetString("Rule", resourceCulture);
            }
        }
        
        public static string Rules {
            get {
                return ResourceManager.GetString("Rules", resourceCulture);
            }
        }
        
        public static string Run {
            get {
                return ResourceManager.GetString("Run", resourceCulture);
            }
        }
        
        public static string SaturdayShortcut {
            get {
                return ResourceManager.GetString("SaturdayShortcut", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAdvanced {
            get {
                return ResourceManager.GetString("SaveAdvanced", resourceCulture);
            }
        }
        
        public static string SaveAsDots {
            get {
                return ResourceManager.GetString("SaveAsDots", resourceCulture);
            }
        }
        
        public static string SaveAsType {
            get {
                return ResourceManager.GetString("SaveAsType", resourceCulture);
            }
        }
        
        public static string SaveCurrentConfigurationHeader {
            get {
                return ResourceManager.GetString("SaveCurrentConfigurationHeader", resourceCulture);
            }
        }
        
        public static string SaveToFile {
            get {
                return ResourceManager.GetString("SaveToFile", resourceCulture);
            }
        }
        
        public static string SavingConfigurationFailed {
            get {
                return ResourceManager.GetString("SavingConfigurationFailed", resourceCulture);
            }
        }
        
        public static string SavingEventsFailed {
            get {
                return ResourceManager.GetString("SavingEventsFailed", resourceCulture);
            }
        }
        
        public static string Scan {
            get {
                return ResourceManager.GetString("Scan", resourceCulture);
            }
        }
        
        public static string Scene {
            get {
                return ResourceManager.GetString("Scene", resourceCulture);
            }
        }
        
        public static string Scenes {
            get {
                return ResourceManager.GetString("Scenes", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SearchResults {
            get {
                return ResourceManager.GetString("SearchResults", resourceCulture);
            }
        }
        
        public static string SEC_1 {
            get {
                return ResourceManager.GetString("SEC_1", resourceCulture);
            }
        }
        
        public static string SEC_1_MS_500 {
            get {
                return ResourceManager.GetString("SEC_1_MS_500", resourceCulture);
            }
        }
        
        public static string SEC_10 {
            get {
                return ResourceManager.GetString("SEC_10", resourceCulture);
            }
        }
        
        public static string SEC_15 {
            get {
                return ResourceManager.GetString("SEC_15", resourceCulture);
            }
        }
        
        public static string SEC_2 {
            get {
                return ResourceManager.GetString("SEC_2", resourceCulture);
            }
        }
        
        public static string SEC_20 {
            get {
                return ResourceManager.GetString("SEC_20", resourceCulture);
            }
        }
        
        public static string SEC_3 {
            get {
                return ResourceManager.GetString("SEC_3", resourceCulture);
            }
        }
        
        public static string SEC_30 {
            get {
                return ResourceManager.GetString("SEC_30", resourceCulture);
            }
        }
        
        public static string SEC_45 {
            get {
                return ResourceManager.GetString("SEC_45", resourceCulture);
            }
        }
        
        public static string SEC_5 {
            get {
                return ResourceManager.GetString("SEC_5", resourceCulture);
            }
        }
        
        public static string SEC_7 {
            get {
                return ResourceManager.GetString("SEC_7", resourceCulture);
            }
        }
        
        public static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        public static string SecondNumber {
            get {
                return ResourceManager.GetString("SecondNumber", resourceCulture);
            }
        }
        
        public static string SecondsFromLastUpdate {
            get {
                return ResourceManager.GetString("SecondsFromLastUpdate", resourceCulture);
            }
        }
        
        public static string Security {
            get {
                return ResourceManager.GetString("Security", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string Selected {
            get {
                return ResourceManager.GetString("Selected", resourceCulture);
            }
        }
        
        public static string SelectedEvents {
            get {
                return ResourceManager.GetString("SelectedEvents", resourceCulture);
            }
        }
        
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        public static string Sender {
            get {
                return ResourceManager.GetString("Sender", resourceCulture);
            }
        }
        
        public static string SendSystemEventsToAllAccounts {
            get {
                return ResourceManager.GetString("SendSystemEventsToAllAccounts", resourceCulture);
            }
        }
        
        public static string SendWithAllTests {
            get {
                return ResourceManager.GetString("SendWithAllTests", resourceCulture);
            }
        }
        
        public static string SendWithEvents {
            get {
                return ResourceManager.GetString("SendWithEvents", resourceCulture);
            }
        }
        
        public static string Sensitivity {
            get {
                return ResourceManager.GetString("Sensitivity", resourceCulture);
            }
        }
        
        public static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        public static string SerialNumberLengthTemplate {
            get {
                return ResourceManager.GetString("SerialNumberLengthTemplate", resourceCulture);
            }
        }
        
        public static string SerialPortSettings {
            get {
                return ResourceManager.GetString("SerialPortSettings", resourceCulture);
            }
        }
        
        public static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        public static string ServerAddressHint {
            get {
                return ResourceManager.GetString("ServerAddressHint", resourceCulture);
            }
        }
        
        public static string Servers {
            get {
                return ResourceManager.GetString("Servers", resourceCulture);
            }
        }
        
        public static string ServerTemplate {
            get {
                return ResourceManager.GetString("ServerTemplate", resourceCulture);
            }
        }
        
        public static string Service {
            get {
                return ResourceManager.GetString("Service", resourceCulture);
            }
        }
        
        public static string ServiceCode {
            get {
                return ResourceManager.GetString("ServiceCode", resourceCulture);
            }
        }
        
        public static string ServiceOrInstallerCode {
            get {
                return ResourceManager.GetString("ServiceOrInstallerCode", resourceCulture);
            }
        }
        
        public static string ServiceOrInstallerCodeRequired {
            get {
                return ResourceManager.GetString("ServiceOrInstallerCodeRequired", resourceCulture);
            }
        }
        
        public static string ServiceTime {
            get {
                return ResourceManager.GetString("ServiceTime", resourceCulture);
            }
        }
        
        public static string SetTemperaturToTemplate {
            get {
                return ResourceManager.GetString("SetTemperaturToTemplate", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string SettingsConfig {
            get {
                return ResourceManager.GetString("SettingsConfig", resourceCulture);
            }
        }
        
        public static string Share {
            get {
                return ResourceManager.GetString("Share", resourceCulture);
            }
        }
        
        public static string ShowFailuresHistoryWithSYSTEMDiode {
            get {
                return ResourceManager.GetString("ShowFailuresHistoryWithSYSTEMDiode", resourceCulture);
            }
        }
        
        public static string ShowPartitionArmingModeInsteadOfInputsInterlockingStates {
            get {
                return ResourceManager.GetString("ShowPartitionArmingModeInsteadOfInputsInterlockingStates", resourceCulture);
            }
        }
        
        public static string SIA {
            get {
                return ResourceManager.GetString("SIA", resourceCulture);
            }
        }
        
        public static string Signal {
            get {
                return ResourceManager.GetString("Signal", resourceCulture);
            }
        }
        
        public static string Signal2GInfo {
            get {
                return ResourceManager.GetString("Signal2GInfo", resourceCulture);
            }
        }
        
        public static string Signal3GInfo {
            get {
                return ResourceManager.GetString("Signal3GInfo", resourceCulture);
            }
        }
        
        public static string SignalDuration {
            get {
                return ResourceManager.GetString("SignalDuration", resourceCulture);
            }
        }
        
        public static string SignalLTEInfo {
            get {
                return ResourceManager.GetString("SignalLTEInfo", resourceCulture);
            }
        }
        
        public static string SignalStrength {
            get {
                return ResourceManager.GetString("SignalStrength", resourceCulture);
            }
        }
        
        public static string SignalWithSound {
            get {
                return ResourceManager.GetString("SignalWithSound", resourceCulture);
            }
        }
        
        public static string SIM1 {
            get {
                return ResourceManager.GetString("SIM1", resourceCulture);
            }
        }
        
        public static string SIM2 {
            get {
                return ResourceManager.GetString("SIM2", resourceCulture);
            }
        }
        
        public static string SIMAlwaysTryToConnectToPrimaryServerAtFirst {
            get {
                return ResourceManager.GetString("SIMAlwaysTryToConnectToPrimaryServerAtFirst", resourceCulture);
            }
        }
        
        public static string SimCardPinTemplate {
            get {
                return ResourceManager.GetString("SimCardPinTemplate", resourceCulture);
            }
        }
        
        public static string SIMNumberOfConnectionAttemptsBeforeSwitchingToBackupServer {
            get {
                return ResourceManager.GetString("SIMNumberOfConnectionAttemptsBeforeSwitchingToBackupServer", resourceCulture);
            }
        }
        
        public static string SIMNumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer {
            get {
                return ResourceManager.GetString("SIMNumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer", resourceCulture);
            }
        }
        
        public static string SIMServerTemplate {
            get {
                return ResourceManager.GetString("SIMServerTemplate", resourceCulture);
            }
        }
        
        public static string Siren {
            get {
                return ResourceManager.GetString("Siren", resourceCulture);
            }
        }
        
        public static string SirensAndKeypadsEventsGroup {
            get {
                return ResourceManager.GetString("SirensAndKeypadsEventsGroup", resourceCulture);
            }
        }
        
        public static string SirensAndKeypadsEventsGroupDescription {
            get {
                return ResourceManager.GetString("SirensAndKeypadsEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string SkipInitialStates {
            get {
                return ResourceManager.GetString("SkipInitialStates", resourceCulture);
            }
        }
        
        public static string SkipThisVersion {
            get {
                return ResourceManager.GetString("SkipThisVersion", resourceCulture);
            }
        }
        
        public static string SleepWhenBatteryVoltage {
            get {
                return ResourceManager.GetString("SleepWhenBatteryVoltage", resourceCulture);
            }
        }
        
        public static string SmartActionOsmServerConnectionNotSupported {
            get {
                return ResourceManager.GetString("SmartActionOsmServerConnectionNotSupported", resourceCulture);
            }
        }
        
        public static string SmartDevices {
            get {
                return ResourceManager.GetString("SmartDevices", resourceCulture);
            }
        }
        
        public static string SmartHome {
            get {
                return ResourceManager.GetString("SmartHome", resourceCulture);
            }
        }
        
        public static string SmartHomeConfiguration {
            get {
                return ResourceManager.GetString("SmartHomeConfiguration", resourceCulture);
            }
        }
        
        public static string SmartModuleResetWarning {
            get {
                return ResourceManager.GetString("SmartModuleResetWarning", resourceCulture);
            }
        }
        
        public static string SmartTagMarker {
            get {
                return ResourceManager.GetString("SmartTagMarker", resourceCulture);
            }
        }
        
        public static string SmartTagMarkers {
            get {
                return ResourceManager.GetString("SmartTagMarkers", resourceCulture);
            }
        }
        
        public static string SmokeDetector {
            get {
                return ResourceManager.GetString("SmokeDetector", resourceCulture);
            }
        }
        
        public static string SMS {
            get {
                return ResourceManager.GetString("SMS", resourceCulture);
            }
        }
        
        public static string SmsEncryptionKey {
            get {
                return ResourceManager.GetString("SmsEncryptionKey", resourceCulture);
            }
        }
        
        public static string SmsForwarding {
            get {
                return ResourceManager.GetString("SmsForwarding", resourceCulture);
            }
        }
        
        public static string SMSHandling {
            get {
                return ResourceManager.GetString("SMSHandling", resourceCulture);
            }
        }
        
        public static string SmsMessageText {
            get {
                return ResourceManager.GetString("SmsMessageText", resourceCulture);
            }
        }
        
        public static string SmsMode {
            get {
                return ResourceManager.GetString("SmsMode", resourceCulture);
            }
        }
        
        public static string SmsModeAfterFailedConnectionAttempts {
            get {
                return ResourceManager.GetString("SmsModeAfterFailedConnectionAttempts", resourceCulture);
            }
        }
        
        public static string SmsMonitoring {
            get {
                return ResourceManager.GetString("SmsMonitoring", resourceCulture);
            }
        }
        
        public static string SmsNotifications {
            get {
                return ResourceManager.GetString("SmsNotifications", resourceCulture);
            }
        }
        
        public static string SmsSettings {
            get {
                return ResourceManager.GetString("SmsSettings", resourceCulture);
            }
        }
        
        public static string SmsStatusEventsModified {
            get {
                return ResourceManager.GetString("SmsStatusEventsModified", resourceCulture);
            }
        }
        
        public static string SmsStatusLengthExceeded {
            get {
                return ResourceManager.GetString("SmsStatusLengthExceeded", resourceCulture);
            }
        }
        
        public static string SN {
            get {
                return ResourceManager.GetString("SN", resourceCulture);
            }
        }
        
        public static string Space {
            get {
                return ResourceManager.GetString("Space", resourceCulture);
            }
        }
        
        public static string SpProg {
            get {
                return ResourceManager.GetString("SpProg", resourceCulture);
            }
        }
        
        public static string StartListening {
            get {
                return ResourceManager.GetString("StartListening", resourceCulture);
            }
        }
        
        public static string StartListeningEventsToFile {
            get {
                return ResourceManager.GetString("StartListeningEventsToFile", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string StateOfSmartDevices {
            get {
                return ResourceManager.GetString("StateOfSmartDevices", resourceCulture);
            }
        }
        
        public static string Static {
            get {
                return ResourceManager.GetString("Static", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string StatusMessages {
            get {
                return ResourceManager.GetString("StatusMessages", resourceCulture);
            }
        }
        
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        public static string StopBits {
            get {
                return ResourceManager.GetString("StopBits", resourceCulture);
            }
        }
        
        public static string StopListeningEventsToFile {
            get {
                return ResourceManager.GetString("StopListeningEventsToFile", resourceCulture);
            }
        }
        
        public static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        public static string SundayShortcut {
            get {
                return ResourceManager.GetString("SundayShortcut", resourceCulture);
            }
        }
        
        public static string SupportedTypes {
            get {
                return ResourceManager.GetString("SupportedTypes", resourceCulture);
            }
        }
        
        public static string SwitchControlPanelMode {
            get {
                return ResourceManager.GetString("SwitchControlPanelMode", resourceCulture);
            }
        }
        
        public static string System {
            get {
                return ResourceManager.GetString("System", resourceCulture);
            }
        }
        
        public static string SystemAccount {
            get {
                return ResourceManager.GetString("SystemAccount", resourceCulture);
            }
        }
        
        public static string SystemTime {
            get {
                return ResourceManager.GetString("SystemTime", resourceCulture);
            }
        }
        
        public static string Tamper {
            get {
                return ResourceManager.GetString("Tamper", resourceCulture);
            }
        }
        
        public static string Tamper24h {
            get {
                return ResourceManager.GetString("Tamper24h", resourceCulture);
            }
        }
        
        public static string TargetDeviceType {
            get {
                return ResourceManager.GetString("TargetDeviceType", resourceCulture);
            }
        }
        
        public static string Tcp {
            get {
                return ResourceManager.GetString("Tcp", resourceCulture);
            }
        }
        
        public static string TcpEncryptionKey {
            get {
                return ResourceManager.GetString("TcpEncryptionKey", resourceCulture);
            }
        }
        
        public static string TcpIpMonitoring {
            get {
                return ResourceManager.GetString("TcpIpMonitoring", resourceCulture);
            }
        }
        
        public static string TechnicalInformation {
            get {
                return ResourceManager.GetString("TechnicalInformation", resourceCulture);
            }
        }
        
        public static string TechnicalSupportVALNOTEC {
            get {
                return ResourceManager.GetString("TechnicalSupportVALNOTEC", resourceCulture);
            }
        }
        
        public static string TemperatureCurrent {
            get {
                return ResourceManager.GetString("TemperatureCurrent", resourceCulture);
            }
        }
        
        public static string TemperatureSet {
            get {
                return ResourceManager.GetString("TemperatureSet", resourceCulture);
            }
        }
        
        public static string TemporarilyBlockAccessAfterThreeFailedAuthorizationAttempts {
            get {
                return ResourceManager.GetString("TemporarilyBlockAccessAfterThreeFailedAuthorizationAttempts", resourceCulture);
            }
        }
        
        public static string TemporaryKeyboardLockAfterThreeAccessFailures {
            get {
                return ResourceManager.GetString("TemporaryKeyboardLockAfterThreeAccessFailures", resourceCulture);
            }
        }
        
        public static string TEOL {
            get {
                return ResourceManager.GetString("TEOL", resourceCulture);
            }
        }
        
        public static string TestEventsPeriod {
            get {
                return ResourceManager.GetString("TestEventsPeriod", resourceCulture);
            }
        }
        
        public static string TestInactiveSimCard {
            get {
                return ResourceManager.GetString("TestInactiveSimCard", resourceCulture);
            }
        }
        
        public static string TestMessage {
            get {
                return ResourceManager.GetString("TestMessage", resourceCulture);
            }
        }
        
        public static string TestPresenceEvery {
            get {
                return ResourceManager.GetString("TestPresenceEvery", resourceCulture);
            }
        }
        
        public static string TestsSentToServerPeriodically {
            get {
                return ResourceManager.GetString("TestsSentToServerPeriodically", resourceCulture);
            }
        }
        
        public static string TextBoxValidationError {
            get {
                return ResourceManager.GetString("TextBoxValidationError", resourceCulture);
            }
        }
        
        public static string TextHint {
            get {
                return ResourceManager.GetString("TextHint", resourceCulture);
            }
        }
        
        public static string Theme {
            get {
                return ResourceManager.GetString("Theme", resourceCulture);
            }
        }
        
        public static string ThemeEditor {
            get {
                return ResourceManager.GetString("ThemeEditor", resourceCulture);
            }
        }
        
        public static string ThereIsAlreadyDeviceWithThisLineNumber {
            get {
                return ResourceManager.GetString("ThereIsAlreadyDeviceWithThisLineNumber", resourceCulture);
            }
        }
        
        public static string ThereIsAlreadyDeviceWithThisOutputNumber {
            get {
                return ResourceManager.GetString("ThereIsAlreadyDeviceWithThisOutputNumber", resourceCulture);
            }
        }
        
        public static string ThereIsAlreadyDeviceWithThisRadioID {
            get {
                return ResourceManager.GetString("ThereIsAlreadyDeviceWithThisRadioID", resourceCulture);
            }
        }
        
        public static string ThereIsAlreadyDeviceWithThisSerialNumber {
            get {
                return ResourceManager.GetString("ThereIsAlreadyDeviceWithThisSerialNumber", resourceCulture);
            }
        }
        
        public static string ThereIsNoDeviceWithThisLineNumber {
            get {
                return ResourceManager.GetString("ThereIsNoDeviceWithThisLineNumber", resourceCulture);
            }
        }
        
        public static string Thermostat {
            get {
                return ResourceManager.GetString("Thermostat", resourceCulture);
            }
        }
        
        public static string TheSameForAllOutputs {
            get {
                return ResourceManager.GetString("TheSameForAllOutputs", resourceCulture);
            }
        }
        
        public static string ThursdayShortcut {
            get {
                return ResourceManager.GetString("ThursdayShortcut", resourceCulture);
            }
        }
        
        public static string TiltAndMovementSensor {
            get {
                return ResourceManager.GetString("TiltAndMovementSensor", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TimeOfOutputActivation {
            get {
                return ResourceManager.GetString("TimeOfOutputActivation", resourceCulture);
            }
        }
        
        public static string TimeoutExceeded {
            get {
                return ResourceManager.GetString("TimeoutExceeded", resourceCulture);
            }
        }
        
        public static string Timer {
            get {
                return ResourceManager.GetString("Timer", resourceCulture);
            }
        }
        
        public static string TimeSinceLastTransmission {
            get {
                return ResourceManager.GetString("TimeSinceLastTransmission", resourceCulture);
            }
        }
        
        public static string Timetable {
            get {
                return ResourceManager.GetString("Timetable", resourceCulture);
            }
        }
        
        public static string Timetables {
            get {
                return ResourceManager.GetString("Timetables", resourceCulture);
            }
        }
        
        public static string TimeToDetect {
            get {
                return ResourceManager.GetString("TimeToDetect", resourceCulture);
            }
        }
        
        public static string TimeToDisarm {
            get {
                return ResourceManager.GetString("TimeToDisarm", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string ToAddTEOLBRemoveZone {
            get {
                return ResourceManager.GetString("ToAddTEOLBRemoveZone", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string TotalLength {
            get {
                return ResourceManager.GetString("TotalLength", resourceCulture);
            }
        }
        
        public static string TotalLengthOfStatusMessagesWasExceeded {
            get {
                return ResourceManager.GetString("TotalLengthOfStatusMessagesWasExceeded", resourceCulture);
            }
        }
        
        public static string TransmitDataWhenExternalPhoneLineIsAvailable {
            get {
                return ResourceManager.GetString("TransmitDataWhenExternalPhoneLineIsAvailable", resourceCulture);
            }
        }
        
        public static string Transmitter {
            get {
                return ResourceManager.GetString("Transmitter", resourceCulture);
            }
        }
        
        public static string TransmitterInformationEventsGroupDescription {
            get {
                return ResourceManager.GetString("TransmitterInformationEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string TransmitterPowerEventsGroup {
            get {
                return ResourceManager.GetString("TransmitterPowerEventsGroup", resourceCulture);
            }
        }
        
        public static string TransmitterPowerEventsGroupDescription {
            get {
                return ResourceManager.GetString("TransmitterPowerEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string Transmitters {
            get {
                return ResourceManager.GetString("Transmitters", resourceCulture);
            }
        }
        
        public static string TransmitterSettings {
            get {
                return ResourceManager.GetString("TransmitterSettings", resourceCulture);
            }
        }
        
        public static string TransmitterStatesEventsGroup {
            get {
                return ResourceManager.GetString("TransmitterStatesEventsGroup", resourceCulture);
            }
        }
        
        public static string TransmitterStatesGroupDescription {
            get {
                return ResourceManager.GetString("TransmitterStatesGroupDescription", resourceCulture);
            }
        }
        
        public static string Triggers {
            get {
                return ResourceManager.GetString("Triggers", resourceCulture);
            }
        }
        
        public static string TuesdayShortcut {
            get {
                return ResourceManager.GetString("TuesdayShortcut", resourceCulture);
            }
        }
        
        public static string TurnOff {
            get {
                return ResourceManager.GetString("TurnOff", resourceCulture);
            }
        }
        
        public static string TurnOffOutput {
            get {
                return ResourceManager.GetString("TurnOffOutput", resourceCulture);
            }
        }
        
        public static string TurnOn {
            get {
                return ResourceManager.GetString("TurnOn", resourceCulture);
            }
        }
        
        public static string TurnOnOutput {
            get {
                return ResourceManager.GetString("TurnOnOutput", resourceCulture);
            }
        }
        
        public static string TurnOnOutputTemporarily {
            get {
                return ResourceManager.GetString("TurnOnOutputTemporarily", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string UnauthorizedAccess {
            get {
                return ResourceManager.GetString("UnauthorizedAccess", resourceCulture);
            }
        }
    }
}
