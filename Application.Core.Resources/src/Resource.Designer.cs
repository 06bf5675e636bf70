namespace Application.Core.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Application.Core.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AC {
            get {
                return ResourceManager.GetString("AC", resourceCulture);
            }
        }
        
        public static string AcceptSMSCommands {
            get {
                return ResourceManager.GetString("AcceptSMSCommands", resourceCulture);
            }
        }
        
        public static string AcceptSMSCommandsFromNumbersBelow {
            get {
                return ResourceManager.GetString("AcceptSMSCommandsFromNumbersBelow", resourceCulture);
            }
        }
        
        public static string Access {
            get {
                return ResourceManager.GetString("Access", resourceCulture);
            }
        }
        
        public static string AccessAndAuthorization {
            get {
                return ResourceManager.GetString("AccessAndAuthorization", resourceCulture);
            }
        }
        
        public static string AccessCode {
            get {
                return ResourceManager.GetString("AccessCode", resourceCulture);
            }
        }
        
        public static string AccessCodeAdmin {
            get {
                return ResourceManager.GetString("AccessCodeAdmin", resourceCulture);
            }
        }
        
        public static string AccessCodeHint {
            get {
                return ResourceManager.GetString("AccessCodeHint", resourceCulture);
            }
        }
        
        public static string AccessCodeLength {
            get {
                return ResourceManager.GetString("AccessCodeLength", resourceCulture);
            }
        }
        
        public static string AccessToAlarmAndFaultMemoryRequiresAuthorization {
            get {
                return ResourceManager.GetString("AccessToAlarmAndFaultMemoryRequiresAuthorization", resourceCulture);
            }
        }
        
        public static string AccessToFile {
            get {
                return ResourceManager.GetString("AccessToFile", resourceCulture);
            }
        }
        
        public static string AccessToModifyUsers {
            get {
                return ResourceManager.GetString("AccessToModifyUsers", resourceCulture);
            }
        }
        
        public static string AccountPartitionNumber {
            get {
                return ResourceManager.GetString("AccountPartitionNumber", resourceCulture);
            }
        }
        
        public static string AccountSystemNumber {
            get {
                return ResourceManager.GetString("AccountSystemNumber", resourceCulture);
            }
        }
        
        public static string AcnNumberTemplate {
            get {
                return ResourceManager.GetString("AcnNumberTemplate", resourceCulture);
            }
        }
        
        public static string AcnPartitionHint {
            get {
                return ResourceManager.GetString("AcnPartitionHint", resourceCulture);
            }
        }
        
        public static string AcnSystemHint {
            get {
                return ResourceManager.GetString("AcnSystemHint", resourceCulture);
            }
        }
        
        public static string Actions {
            get {
                return ResourceManager.GetString("Actions", resourceCulture);
            }
        }
        
        public static string ActionsAndScenes {
            get {
                return ResourceManager.GetString("ActionsAndScenes", resourceCulture);
            }
        }
        
        public static string ActionsExecution {
            get {
                return ResourceManager.GetString("ActionsExecution", resourceCulture);
            }
        }
        
        public static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }
        
        public static string Active2 {
            get {
                return ResourceManager.GetString("Active2", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddAuthorizedPhoneNumber {
            get {
                return ResourceManager.GetString("AddAuthorizedPhoneNumber", resourceCulture);
            }
        }
        
        public static string AddConditional {
            get {
                return ResourceManager.GetString("AddConditional", resourceCulture);
            }
        }
        
        public static string AddConnection {
            get {
                return ResourceManager.GetString("AddConnection", resourceCulture);
            }
        }
        
        public static string AddConnectionChannels {
            get {
                return ResourceManager.GetString("AddConnectionChannels", resourceCulture);
            }
        }
        
        public static string AddedActions {
            get {
                return ResourceManager.GetString("AddedActions", resourceCulture);
            }
        }
        
        public static string AddingActions {
            get {
                return ResourceManager.GetString("AddingActions", resourceCulture);
            }
        }
        
        public static string AdditionalActivationConditions {
            get {
                return ResourceManager.GetString("AdditionalActivationConditions", resourceCulture);
            }
        }
        
        public static string AdditionalInfoOptional {
            get {
                return ResourceManager.GetString("AdditionalInfoOptional", resourceCulture);
            }
        }
        
        public static string AdditionalParameters {
            get {
                return ResourceManager.GetString("AdditionalParameters", resourceCulture);
            }
        }
        
        public static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        public static string AddressCity {
            get {
                return ResourceManager.GetString("AddressCity", resourceCulture);
            }
        }
        
        public static string AddressFax {
            get {
                return ResourceManager.GetString("AddressFax", resourceCulture);
            }
        }
        
        public static string AddressIP {
            get {
                return ResourceManager.GetString("AddressIP", resourceCulture);
            }
        }
        
        public static string AddressIPHint {
            get {
                return ResourceManager.GetString("AddressIPHint", resourceCulture);
            }
        }
        
        public static string AddressLink {
            get {
                return ResourceManager.GetString("AddressLink", resourceCulture);
            }
        }
        
        public static string AddressName {
            get {
                return ResourceManager.GetString("AddressName", resourceCulture);
            }
        }
        
        public static string AddressPhone {
            get {
                return ResourceManager.GetString("AddressPhone", resourceCulture);
            }
        }
        
        public static string AddressStreet {
            get {
                return ResourceManager.GetString("AddressStreet", resourceCulture);
            }
        }
        
        public static string AddRule {
            get {
                return ResourceManager.GetString("AddRule", resourceCulture);
            }
        }
        
        public static string AddSmsCustomMessage {
            get {
                return ResourceManager.GetString("AddSmsCustomMessage", resourceCulture);
            }
        }
        
        public static string AddSmsForwarding {
            get {
                return ResourceManager.GetString("AddSmsForwarding", resourceCulture);
            }
        }
        
        public static string AddSmsNotification {
            get {
                return ResourceManager.GetString("AddSmsNotification", resourceCulture);
            }
        }
        
        public static string AddWirelessDevice {
            get {
                return ResourceManager.GetString("AddWirelessDevice", resourceCulture);
            }
        }
        
        public static string AddZoneDevice {
            get {
                return ResourceManager.GetString("AddZoneDevice", resourceCulture);
            }
        }
        
        public static string Admin {
            get {
                return ResourceManager.GetString("Admin", resourceCulture);
            }
        }
        
        public static string Advanced {
            get {
                return ResourceManager.GetString("Advanced", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Dimmer_13_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Dimmer_13_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Dimmer_14_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Dimmer_14_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Dimmer_15_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Dimmer_15_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Dimmer_19_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Dimmer_19_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Dimmer_20_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Dimmer_20_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Dimmer_34_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Dimmer_34_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Dimmer_38_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Dimmer_38_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Dimmer_9_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Dimmer_9_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Thermostat_2_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Thermostat_2_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_Thermostat_3_Fibaro {
            get {
                return ResourceManager.GetString("AdvancedParameter_Thermostat_3_Fibaro", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_WallPlug_2_Fibaro_EF {
            get {
                return ResourceManager.GetString("AdvancedParameter_WallPlug_2_Fibaro_EF", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_WallPlug_41_Fibaro_EF {
            get {
                return ResourceManager.GetString("AdvancedParameter_WallPlug_41_Fibaro_EF", resourceCulture);
            }
        }
        
        public static string AdvancedParameter_WallPlug_42_Fibaro_EF {
            get {
                return ResourceManager.GetString("AdvancedParameter_WallPlug_42_Fibaro_EF", resourceCulture);
            }
        }
        
        public static string AdvancedParameters {
            get {
                return ResourceManager.GetString("AdvancedParameters", resourceCulture);
            }
        }
        
        public static string AfterNumberOfViolations {
            get {
                return ResourceManager.GetString("AfterNumberOfViolations", resourceCulture);
            }
        }
        
        public static string AfterReceivingAsciiCharacter {
            get {
                return ResourceManager.GetString("AfterReceivingAsciiCharacter", resourceCulture);
            }
        }
        
        public static string AfterReceivingNumberOfCharacters {
            get {
                return ResourceManager.GetString("AfterReceivingNumberOfCharacters", resourceCulture);
            }
        }
        
        public static string AfterTime {
            get {
                return ResourceManager.GetString("AfterTime", resourceCulture);
            }
        }
        
        public static string AfterTimeForExit {
            get {
                return ResourceManager.GetString("AfterTimeForExit", resourceCulture);
            }
        }
        
        public static string Alarm {
            get {
                return ResourceManager.GetString("Alarm", resourceCulture);
            }
        }
        
        public static string AlarmAfterTimeForExit {
            get {
                return ResourceManager.GetString("AlarmAfterTimeForExit", resourceCulture);
            }
        }
        
        public static string AlarmAndChirp {
            get {
                return ResourceManager.GetString("AlarmAndChirp", resourceCulture);
            }
        }
        
        public static string AlarmDuration {
            get {
                return ResourceManager.GetString("AlarmDuration", resourceCulture);
            }
        }
        
        public static string AlarmFromDetectorsEventsGroup {
            get {
                return ResourceManager.GetString("AlarmFromDetectorsEventsGroup", resourceCulture);
            }
        }
        
        public static string AlarmFromDetectorsEventsGroupDescription {
            get {
                return ResourceManager.GetString("AlarmFromDetectorsEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string AlarmHistoryNotificationDisablingDelay {
            get {
                return ResourceManager.GetString("AlarmHistoryNotificationDisablingDelay", resourceCulture);
            }
        }
        
        public static string AlarmMemory {
            get {
                return ResourceManager.GetString("AlarmMemory", resourceCulture);
            }
        }
        
        public static string AlarmsAndInputsInterlockingStatesAreNotDisplayed {
            get {
                return ResourceManager.GetString("AlarmsAndInputsInterlockingStatesAreNotDisplayed", resourceCulture);
            }
        }
        
        public static string AlarmState {
            get {
                return ResourceManager.GetString("AlarmState", resourceCulture);
            }
        }
        
        public static string AllAuthorizedNumbersAreOccupied {
            get {
                return ResourceManager.GetString("AllAuthorizedNumbersAreOccupied", resourceCulture);
            }
        }
        
        public static string AllEventTypes {
            get {
                return ResourceManager.GetString("AllEventTypes", resourceCulture);
            }
        }
        
        public static string AllInputZonesOccupied {
            get {
                return ResourceManager.GetString("AllInputZonesOccupied", resourceCulture);
            }
        }
        
        public static string AllOutputZonesOccupied {
            get {
                return ResourceManager.GetString("AllOutputZonesOccupied", resourceCulture);
            }
        }
        
        public static string AllowQuickArmingWithoutUserAuthorization {
            get {
                return ResourceManager.GetString("AllowQuickArmingWithoutUserAuthorization", resourceCulture);
            }
        }
        
        public static string AllowSmsSending {
            get {
                return ResourceManager.GetString("AllowSmsSending", resourceCulture);
            }
        }
        
        public static string AllPartitionsAreOccupied {
            get {
                return ResourceManager.GetString("AllPartitionsAreOccupied", resourceCulture);
            }
        }
        
        public static string AllRemoteControllersAreOccupied {
            get {
                return ResourceManager.GetString("AllRemoteControllersAreOccupied", resourceCulture);
            }
        }
        
        public static string AllSmartTagsAreOccupied {
            get {
                return ResourceManager.GetString("AllSmartTagsAreOccupied", resourceCulture);
            }
        }
        
        public static string AllSmsForwardingsAreOccupied {
            get {
                return ResourceManager.GetString("AllSmsForwardingsAreOccupied", resourceCulture);
            }
        }
        
        public static string AllSmsMessagesCustomAreOccupied {
            get {
                return ResourceManager.GetString("AllSmsMessagesCustomAreOccupied", resourceCulture);
            }
        }
        
        public static string AllSmsNotificationsAreOccupied {
            get {
                return ResourceManager.GetString("AllSmsNotificationsAreOccupied", resourceCulture);
            }
        }
        
        public static string AllWiredOutputsAreOccupied {
            get {
                return ResourceManager.GetString("AllWiredOutputsAreOccupied", resourceCulture);
            }
        }
        
        public static string AllWirelessOutputsAreOccupied {
            get {
                return ResourceManager.GetString("AllWirelessOutputsAreOccupied", resourceCulture);
            }
        }
        
        public static string AllZonesAreOccupied {
            get {
                return ResourceManager.GetString("AllZonesAreOccupied", resourceCulture);
            }
        }
        
        public static string Always {
            get {
                return ResourceManager.GetString("Always", resourceCulture);
            }
        }
        
        public static string ALWAYS_Alarm {
            get {
                return ResourceManager.GetString("ALWAYS_Alarm", resourceCulture);
            }
        }
        
        public static string ALWAYS_AlarmAndChirp {
            get {
                return ResourceManager.GetString("ALWAYS_AlarmAndChirp", resourceCulture);
            }
        }
        
        public static string ALWAYS_ArmedStatus {
            get {
                return ResourceManager.GetString("ALWAYS_ArmedStatus", resourceCulture);
            }
        }
        
        public static string ALWAYS_CommunicationLoss {
            get {
                return ResourceManager.GetString("ALWAYS_CommunicationLoss", resourceCulture);
            }
        }
        
        public static string ALWAYS_GsmJammingIndicator {
            get {
                return ResourceManager.GetString("ALWAYS_GsmJammingIndicator", resourceCulture);
            }
        }
        
        public static string ALWAYS_PowerSupplyFault {
            get {
                return ResourceManager.GetString("ALWAYS_PowerSupplyFault", resourceCulture);
            }
        }
        
        public static string AlwaysTryToConnectToPrimaryServerAtFirst {
            get {
                return ResourceManager.GetString("AlwaysTryToConnectToPrimaryServerAtFirst", resourceCulture);
            }
        }
        
        public static string Ambulance {
            get {
                return ResourceManager.GetString("Ambulance", resourceCulture);
            }
        }
        
        public static string AnalyzerName {
            get {
                return ResourceManager.GetString("AnalyzerName", resourceCulture);
            }
        }
        
        public static string AnalyzerNameHint {
            get {
                return ResourceManager.GetString("AnalyzerNameHint", resourceCulture);
            }
        }
        
        public static string AnswerRestore {
            get {
                return ResourceManager.GetString("AnswerRestore", resourceCulture);
            }
        }
        
        public static string AnswersForSMSCommands {
            get {
                return ResourceManager.GetString("AnswersForSMSCommands", resourceCulture);
            }
        }
        
        public static string APN {
            get {
                return ResourceManager.GetString("APN", resourceCulture);
            }
        }
        
        public static string APNNameHint {
            get {
                return ResourceManager.GetString("APNNameHint", resourceCulture);
            }
        }
        
        public static string APNParameters {
            get {
                return ResourceManager.GetString("APNParameters", resourceCulture);
            }
        }
        
        public static string APNUserIdHint {
            get {
                return ResourceManager.GetString("APNUserIdHint", resourceCulture);
            }
        }
        
        public static string ApplicationError {
            get {
                return ResourceManager.GetString("ApplicationError", resourceCulture);
            }
        }
        
        public static string ApplicationSettings {
            get {
                return ResourceManager.GetString("ApplicationSettings", resourceCulture);
            }
        }
        
        public static string Arm {
            get {
                return ResourceManager.GetString("Arm", resourceCulture);
            }
        }
        
        public static string ArmedStatus {
            get {
                return ResourceManager.GetString("ArmedStatus", resourceCulture);
            }
        }
        
        public static string ArmImmediately {
            get {
                return ResourceManager.GetString("ArmImmediately", resourceCulture);
            }
        }
        
        public static string ArmInFullMode {
            get {
                return ResourceManager.GetString("ArmInFullMode", resourceCulture);
            }
        }
        
        public static string ArmingDelayTimeForEntry {
            get {
                return ResourceManager.GetString("ArmingDelayTimeForEntry", resourceCulture);
            }
        }
        
        public static string ArmingDelayTimeForExit {
            get {
                return ResourceManager.GetString("ArmingDelayTimeForExit", resourceCulture);
            }
        }
        
        public static string ArmingDelayTimeForExitCount {
            get {
                return ResourceManager.GetString("ArmingDelayTimeForExitCount", resourceCulture);
            }
        }
        
        public static string ArmingDisarmingByStateChange {
            get {
                return ResourceManager.GetString("ArmingDisarmingByStateChange", resourceCulture);
            }
        }
        
        public static string ArmingDisarmingByViolation {
            get {
                return ResourceManager.GetString("ArmingDisarmingByViolation", resourceCulture);
            }
        }
        
        public static string ArmingInput {
            get {
                return ResourceManager.GetString("ArmingInput", resourceCulture);
            }
        }
        
        public static string ArmingOnly {
            get {
                return ResourceManager.GetString("ArmingOnly", resourceCulture);
            }
        }
        
        public static string ArmingPartitionTemplate {
            get {
                return ResourceManager.GetString("ArmingPartitionTemplate", resourceCulture);
            }
        }
        
        public static string ArmInSleepMode {
            get {
                return ResourceManager.GetString("ArmInSleepMode", resourceCulture);
            }
        }
        
        public static string ArmInStayMode {
            get {
                return ResourceManager.GetString("ArmInStayMode", resourceCulture);
            }
        }
        
        public static string AttachFile {
            get {
                return ResourceManager.GetString("AttachFile", resourceCulture);
            }
        }
        
        public static string Attachment {
            get {
                return ResourceManager.GetString("Attachment", resourceCulture);
            }
        }
        
        public static string AttachmentFileExceedesMaximumSize {
            get {
                return ResourceManager.GetString("AttachmentFileExceedesMaximumSize", resourceCulture);
            }
        }
        
        public static string AttentionTheDeviceMayWorkIncorrectly {
            get {
                return ResourceManager.GetString("AttentionTheDeviceMayWorkIncorrectly", resourceCulture);
            }
        }
        
        public static string AutoArming {
            get {
                return ResourceManager.GetString("AutoArming", resourceCulture);
            }
        }
        
        public static string AutoArmingTime {
            get {
                return ResourceManager.GetString("AutoArmingTime", resourceCulture);
            }
        }
        
        public static string AutoDisarming {
            get {
                return ResourceManager.GetString("AutoDisarming", resourceCulture);
            }
        }
        
        public static string AutoDisarmingTime {
            get {
                return ResourceManager.GetString("AutoDisarmingTime", resourceCulture);
            }
        }
        
        public static string Automation {
            get {
                return ResourceManager.GetString("Automation", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }
        
        public static string BackupServer {
            get {
                return ResourceManager.GetString("BackupServer", resourceCulture);
            }
        }
        
        public static string BackupServerTemplate {
            get {
                return ResourceManager.GetString("BackupServerTemplate", resourceCulture);
            }
        }
        
        public static string Battery {
            get {
                return ResourceManager.GetString("Battery", resourceCulture);
            }
        }
        
        public static string BatteryVoltage {
            get {
                return ResourceManager.GetString("BatteryVoltage", resourceCulture);
            }
        }
        
        public static string BaudRate {
            get {
                return ResourceManager.GetString("BaudRate", resourceCulture);
            }
        }
        
        public static string BufferFlushing {
            get {
                return ResourceManager.GetString("BufferFlushing", resourceCulture);
            }
        }
        
        public static string Burglary24h {
            get {
                return ResourceManager.GetString("Burglary24h", resourceCulture);
            }
        }
        
        public static string BurglarySilent24h {
            get {
                return ResourceManager.GetString("BurglarySilent24h", resourceCulture);
            }
        }
        
        public static string Button {
            get {
                return ResourceManager.GetString("Button", resourceCulture);
            }
        }
        
        public static string ButtonOutOffTemplate {
            get {
                return ResourceManager.GetString("ButtonOutOffTemplate", resourceCulture);
            }
        }
        
        public static string ButtonOutOnTemplate {
            get {
                return ResourceManager.GetString("ButtonOutOnTemplate", resourceCulture);
            }
        }
        
        public static string ButtonsFunctions {
            get {
                return ResourceManager.GetString("ButtonsFunctions", resourceCulture);
            }
        }
        
        public static string CallBeforeSendingSms {
            get {
                return ResourceManager.GetString("CallBeforeSendingSms", resourceCulture);
            }
        }
        
        public static string Callisto32 {
            get {
                return ResourceManager.GetString("Callisto32", resourceCulture);
            }
        }
        
        public static string CallistoW {
            get {
                return ResourceManager.GetString("CallistoW", resourceCulture);
            }
        }
        
        public static string CameraNotFound {
            get {
                return ResourceManager.GetString("CameraNotFound", resourceCulture);
            }
        }
        
        public static string Cancel1 {
            get {
                return ResourceManager.GetString("Cancel1", resourceCulture);
            }
        }
        
        public static string Cancel2 {
            get {
                return ResourceManager.GetString("Cancel2", resourceCulture);
            }
        }
        
        public static string CanNotLoadFile {
            get {
                return ResourceManager.GetString("CanNotLoadFile", resourceCulture);
            }
        }
        
        public static string CanNotSaveFileTemplate {
            get {
                return ResourceManager.GetString("CanNotSaveFileTemplate", resourceCulture);
            }
        }
        
        public static string CanNotSendEmail {
            get {
                return ResourceManager.GetString("CanNotSendEmail", resourceCulture);
            }
        }
        
        public static string Category {
            get {
                return ResourceManager.GetString("Category", resourceCulture);
            }
        }
        
        public static string CellularNetwork {
            get {
                return ResourceManager.GetString("CellularNetwork", resourceCulture);
            }
        }
        
        public static string ChangeAdancedParameterToTemplate {
            get {
                return ResourceManager.GetString("ChangeAdancedParameterToTemplate", resourceCulture);
            }
        }
        
        public static string ChangeDeviceInDiagnosticMode {
            get {
                return ResourceManager.GetString("ChangeDeviceInDiagnosticMode", resourceCulture);
            }
        }
        
        public static string ChangeDeviceInProgrammingMode {
            get {
                return ResourceManager.GetString("ChangeDeviceInProgrammingMode", resourceCulture);
            }
        }
        
        public static string ChangeDimmerLevelToTemplate {
            get {
                return ResourceManager.GetString("ChangeDimmerLevelToTemplate", resourceCulture);
            }
        }
        
        public static string ChangeTime {
            get {
                return ResourceManager.GetString("ChangeTime", resourceCulture);
            }
        }
        
        public static string ChannelsByPriority {
            get {
                return ResourceManager.GetString("ChannelsByPriority", resourceCulture);
            }
        }
        
        public static string CheckTestsSendByDeviceConnectedToThePort {
            get {
                return ResourceManager.GetString("CheckTestsSendByDeviceConnectedToThePort", resourceCulture);
            }
        }
        
        public static string Chime {
            get {
                return ResourceManager.GetString("Chime", resourceCulture);
            }
        }
        
        public static string Chirp {
            get {
                return ResourceManager.GetString("Chirp", resourceCulture);
            }
        }
        
        public static string ChooseFile {
            get {
                return ResourceManager.GetString("ChooseFile", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string ClearLog {
            get {
                return ResourceManager.GetString("ClearLog", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CloseConnectionWithDevice {
            get {
                return ResourceManager.GetString("CloseConnectionWithDevice", resourceCulture);
            }
        }
        
        public static string CodeAlreadyUsed {
            get {
                return ResourceManager.GetString("CodeAlreadyUsed", resourceCulture);
            }
        }
        
        public static string ColorTheme {
            get {
                return ResourceManager.GetString("ColorTheme", resourceCulture);
            }
        }
        
        public static string CommaSeparatedValues {
            get {
                return ResourceManager.GetString("CommaSeparatedValues", resourceCulture);
            }
        }
        
        public static string CommunicationLoss {
            get {
                return ResourceManager.GetString("CommunicationLoss", resourceCulture);
            }
        }
        
        public static string CommunicationParameters {
            get {
                return ResourceManager.GetString("CommunicationParameters", resourceCulture);
            }
        }
        
        public static string CommunicationStability {
            get {
                return ResourceManager.GetString("CommunicationStability", resourceCulture);
            }
        }
        
        public static string CommunicationWithMonitoringCenterEventsGroup {
            get {
                return ResourceManager.GetString("CommunicationWithMonitoringCenterEventsGroup", resourceCulture);
            }
        }
        
        public static string CommunicationWithMonitoringCenterEventsGroupDescription {
            get {
                return ResourceManager.GetString("CommunicationWithMonitoringCenterEventsGroupDescription", resourceCulture);
            }
        }
        
        public static string Conditionals {
            get {
                return ResourceManager.GetString("Conditionals", resourceCulture);
            }
        }
        
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        public static string ConfigurationCreationFail {
            get {
                return ResourceManager.GetString("ConfigurationCreationFail", resourceCulture);
            }
        }
        
        public static string ConfigurationCreationSuccessTemplate {
            get {
                return ResourceManager.GetString("ConfigurationCreationSuccessTemplate", resourceCulture);
            }
        }
        
        public static string ConfigurationList {
            get {
                return ResourceManager.GetString("ConfigurationList", resourceCulture);
            }
        }
        
        public static string ConfigurationLoadedSuccefully {
            get {
                return ResourceManager.GetString("ConfigurationLoadedSuccefully", resourceCulture);
            }
        }
        
        public static string ConfigurationMemoryImage {
            get {
                return ResourceManager.GetString("ConfigurationMemoryImage", resourceCulture);
            }
        }
        
        public static string ConfigurationPort {
            get {
                return ResourceManager.GetString("ConfigurationPort", resourceCulture);
            }
        }
        
        public static string ConfigurationSavedSuccefully {
            get {
                return ResourceManager.GetString("ConfigurationSavedSuccefully", resourceCulture);
            }
        }
        
        public static string ConfigurationUsesExtensionModulesNotPresent {
            get {
                return ResourceManager.GetString("ConfigurationUsesExtensionModulesNotPresent", resourceCulture);
            }
        }
        
        public static string ConfigurationWasReadSuccessfully {
            get {
                return ResourceManager.GetString("ConfigurationWasReadSuccessfully", resourceCulture);
            }
        }
        
        public static string ConfigurationWasWriteSuccessfully {
            get {
                return ResourceManager.GetString("ConfigurationWasWriteSuccessfully", resourceCulture);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        public static string ConnectedDevices {
            get {
                return ResourceManager.GetString("ConnectedDevices", resourceCulture);
            }
        }
        
        public static string ConnectedWiredInputs {
            get {
                return ResourceManager.GetString("ConnectedWiredInputs", resourceCulture);
            }
        }
        
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }
        
        public static string ConnectionChannels {
            get {
                return ResourceManager.GetString("ConnectionChannels", resourceCulture);
            }
        }
        
        public static string ConnectionFailed {
            get {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }
        
        public static string ConnectionLost {
            get {
                return ResourceManager.GetString("ConnectionLost", resourceCulture);
            }
        }
        
        public static string ConnectionName {
            get {
                return ResourceManager.GetString("ConnectionName", resourceCulture);
            }
        }
        
        public static string Connections {
            get {
                return ResourceManager.GetString("Connections", resourceCulture);
            }
        }
        
        public static string ConnectionSettings {
            get {
                return ResourceManager.GetString("ConnectionSettings", resourceCulture);
            }
        }
        
        public static string ConnectionStepConnecting {
            get {
                return ResourceManager.GetString("ConnectionStepConnecting", resourceCulture);
            }
        }
        
        public static string ConnectionStepDetectingDevice {
            get {
                return ResourceManager.GetString("ConnectionStepDetectingDevice", resourceCulture);
            }
        }
        
        public static string ConnectionStepItem_AvaKeys {
            get {
                return ResourceManager.GetString("ConnectionStepItem_AvaKeys", resourceCulture);
            }
        }
        
        public static string ConnectionStepItem_Detectors {
            get {
                return ResourceManager.GetString("ConnectionStepItem_Detectors", resourceCulture);
            }
        }
        
        public static string ConnectionStepItem_Keypads {
            get {
                return ResourceManager.GetString("ConnectionStepItem_Keypads", resourceCulture);
            }
        }
        
        public static string ConnectionStepItem_Remotes {
            get {
                return ResourceManager.GetString("ConnectionStepItem_Remotes", resourceCulture);
            }
        }
        
        public static string ConnectionStepItem_Sirens {
            get {
                return ResourceManager.GetString("ConnectionStepItem_Sirens", resourceCulture);
            }
        }
        
        public static string ConnectionStepItem_Users {
            get {
                return ResourceManager.GetString("ConnectionStepItem_Users", resourceCulture);
            }
        }
        
        public static string ConnectionStepReadingConfiguration {
            get {
                return ResourceManager.GetString("ConnectionStepReadingConfiguration", resourceCulture);
            }
        }
        
        public static string ConnectionStepReadingDeviceInfo {
            get {
                return ResourceManager.GetString("ConnectionStepReadingDeviceInfo", resourceCulture);
            }
        }
        
        public static string ConnectionStepReadingDevices {
            get {
                return ResourceManager.GetString("ConnectionStepReadingDevices", resourceCulture);
            }
        }
        
        public static string ConnectionStepReadingEventHistory {
            get {
                return ResourceManager.GetString("ConnectionStepReadingEventHistory", resourceCulture);
            }
        }
        
        public static string ConnectionStepReadingUsers {
            get {
                return ResourceManager.GetString("ConnectionStepReadingUsers", resourceCulture);
            }
        }
        
        public static string ConnectionStepSendingFirmware {
            get {
                return ResourceManager.GetString("ConnectionStepSendingFirmware", resourceCulture);
            }
        }
    }
}
