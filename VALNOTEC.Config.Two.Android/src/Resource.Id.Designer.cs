#pragma warning disable 1591

namespace VALNOTEC.Config.Two.Android {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			public const int ACTextView = 2131624253;
			
			public const int ALT = 2131624062;
			
			public const int AccessAndAuthorizationGroup = 2131624233;
			
			public const int AccessAndAuthorizationGroupHeader = 2131624232;
			
			public const int ActionEmptyText = 2131624437;
			
			public const int ActionGroup = 2131624438;
			
			public const int ActionGroupHeader = 2131624435;
			
			public const int ActionGroupHeaderLayout = 2131624434;
			
			public const int AddActionButton = 2131624436;
			
			public const int AddAuthorizedPhoneNumberButton = 2131624455;
			
			public const int AddButton = 2131624166;
			
			public const int AddConnectedDeviceButton = 2131624195;
			
			public const int AddConnectionButton = 2131624216;
			
			public const int AddDeviceButton = 2131624369;
			
			public const int AddEncryptionKeyEditText = 2131624165;
			
			public const int AddItem = 2131624649;
			
			public const int AddPartitionButton = 2131624366;
			
			public const int AddRuleButton = 2131624439;
			
			public const int AddSceneButton = 2131624443;
			
			public const int AddSmsCustomMessageButton = 2131624470;
			
			public const int AddSmsForwardButton = 2131624463;
			
			public const int AddSmsNotificationButton = 2131624474;
			
			public const int AddTriggerButton = 2131624431;
			
			public const int AddUserButton = 2131624520;
			
			public const int AddedActionEmptyText = 2131624412;
			
			public const int AddedActionGroup = 2131624413;
			
			public const int AddedActionGroupHeader = 2131624411;
			
			public const int AddedActionsLayout = 2131624410;
			
			public const int AdditionalActivationConditionsGroup = 2131624526;
			
			public const int AdditionalActivationConditionsGroupHeader = 2131624525;
			
			public const int AdditionalInfoTextView = 2131624379;
			
			public const int AdditionalOptionsGroup = 2131624381;
			
			public const int AdditionalOptionsHeader = 2131624380;
			
			public const int AdditionalStatesGroup = 2131624560;
			
			public const int AdminGroup = 2131624519;
			
			public const int AdminGroupHeader = 2131624517;
			
			public const int AdvancedContentLayout = 2131624205;
			
			public const int AdvancedDownImageView = 2131624537;
			
			public const int AdvancedExpanderDown = 2131624468;
			
			public const int AdvancedExpanderLayout = 2131624466;
			
			public const int AdvancedExpanderUp = 2131624467;
			
			public const int AdvancedLayout = 2131624535;
			
			public const int AdvancedOptionsGroup = 2131624610;
			
			public const int AdvancedPortSettingsGroup = 2131624385;
			
			public const int AdvancedSettingsGroup = 2131624527;
			
			public const int AdvancedTextView = 2131624388;
			
			public const int AdvancedUpImageView = 2131624536;
			
			public const int AppLogoImage = 2131624299;
			
			public const int ArmedStatusTextView = 2131624561;
			
			public const int ArmingInputNameTextView = 2131624604;
			
			public const int ArmingParititonTextView = 2131624634;
			
			public const int AuthorizedPhoneNumberHeader = 2131624454;
			
			public const int AuthorizedPhoneNumbersGroup = 2131624457;
			
			public const int BackgroundButton = 2131624600;
			
			public const int BadgeButton = 2131624593;
			
			public const int BatteryTextView = 2131624254;
			
			public const int BufferFlushingGroup = 2131624384;
			
			public const int ButtonAction1 = 2131624213;
			
			public const int ButtonAction2 = 2131624212;
			
			public const int ButtonCancel = 2131624211;
			
			public const int ButtonFunctionsGroup = 2131624378;
			
			public const int ButtonFunctionsGroupHeader = 2131624377;
			
			public const int CTRL = 2131624063;
			
			public const int CancelButton = 2131624285;
			
			public const int CategoryTextView = 2131624532;
			
			public const int CellularNetworkBackupServer = 2131624496;
			
			public const int CellularNetworkGroupHeader = 2131624494;
			
			public const int CellularNetworkPrimaryServer = 2131624495;
			
			public const int ChannelsGroup = 2131624214;
			
			public const int CheckBox = 2131624544;
			
			public const int ChevronImageView = 2131624577;
			
			public const int ClassTextView = 2131624619;
			
			public const int ClearTextView = 2131624231;
			
			public const int ClickableLayout = 2131624579;
			
			public const int CloseButton = 2131624149;
			
			public const int CloseSearchButton = 2131624393;
			
			public const int ComboBox = 2131624597;
			
			public const int CommunicationStabilityGroup = 2131624241;
			
			public const int CommunicationStabilityGroupHeader = 2131624287;
			
			public const int CommunicationStabilityHeader = 2131624240;
			
			public const int ConfigurationFilesRecyclerView = 2131624338;
			
			public const int ConfigurationsTextView = 2131624334;
			
			public const int ConnectedDevicesGroup = 2131624197;
			
			public const int ConnectedDevicesHeader = 2131624189;
			
			public const int ConnectedDevicesViewModelsGroup = 2131624374;
			
			public const int ConnectedDevicesViewModelsGroupHeader = 2131624373;
			
			public const int ConnectedWiredInputsGroup = 2131624370;
			
			public const int ConnectedWiredInputsGroupHeader = 2131624368;
			
			public const int ConnectionDefinitionGroup = 2131624163;
			
			public const int ConnectionGroup = 2131624207;
			
			public const int ConnectionGroupHeader = 2131624206;
			
			public const int ConnectionsGroup = 2131624218;
			
			public const int ConnectionsHeaderTextView = 2131624215;
			
			public const int ContactIdGroup = 2131624297;
			
			public const int ContactIdGroupHeader = 2131624296;
			
			public const int Content = 2131624545;
			
			public const int ContentFrame = 2131624325;
			
			public const int ContentTextView = 2131624589;
			
			public const int ControlPanelGroupHeader = 2131624481;
			
			public const int ControlPanelsHeader = 2131624346;
			
			public const int ControlPanelsRecyclerView = 2131624347;
			
			public const int DateTextView = 2131624250;
			
			public const int DaysRecyclerView = 2131624571;
			
			public const int DescriptionTextView = 2131624549;
			
			public const int DetailsTextView = 2131624621;
			
			public const int DetectButton = 2131624640;
			
			public const int DetectorsLayout = 2131624507;
			
			public const int DeviceEventsImage = 2131624418;
			
			public const int DeviceEventsImageDisable = 2131624420;
			
			public const int DeviceEventsTextView = 2131624419;
			
			public const int DeviceEventsTextViewDisable = 2131624421;
			
			public const int DeviceImageView = 2131624563;
			
			public const int DeviceInfoLayout = 2131624290;
			
			public const int DeviceInfoTextView = 2131624291;
			
			public const int DeviceLineGroup = 2131624185;
			
			public const int DeviceNameTextView = 2131624620;
			
			public const int DeviceTypeTextView = 2131624554;
			
			public const int DevicesEmptyText = 2131624408;
			
			public const int DevicesFrame = 2131624264;
			
			public const int DevicesGroup = 2131624409;
			
			public const int DevicesGroupHeader = 2131624407;
			
			public const int DevicesListGroup = 2131624164;
			
			public const int DevicesRecyclerView = 2131624341;
			
			public const int DisplaNameTextView = 2131624605;
			
			public const int DisplayNameTextView = 2131624531;
			
			public const int DisplayNameWithNumberTextView = 2131624632;
			
			public const int DisplayedNumberTextView = 2131624595;
			
			public const int DotsItem = 2131624656;
			
			public const int DtmfPhoneNumbers = 2131624376;
			
			public const int ValnotecTextView = 2131624306;
			
			public const int EditButton = 2131624592;
			
			public const int EditedTimeTextView = 2131624550;
			
			public const int ElementTextView = 2131624608;
			
			public const int ElementsRecyclerView = 2131624609;
			
			public const int EmptyListTextView = 2131624337;
			
			public const int EmptyTargetDeviceType = 2131624340;
			
			public const int EmptyText = 2131624217;
			
			public const int EmptyTextAcceptSms = 2131624456;
			
			public const int EmptyTextAdmin = 2131624521;
			
			public const int EmptyTextConnectedDevicesGroup = 2131624196;
			
			public const int EmptyTextPartitions = 2131624516;
			
			public const int EmptyTextSmsCustomMessages = 2131624471;
			
			public const int EmptyTextSmsForwarding = 2131624464;
			
			public const int EmptyTextSmsNotification = 2131624475;
			
			public const int EmptyTextUser = 2131624518;
			
			public const int EndButton = 2131624191;
			
			public const int ErrorMessageTextView = 2131624148;
			
			public const int ErrorTextView = 2131624283;
			
			public const int EthernetBackupServer = 2131624493;
			
			public const int EthernetGroupHeader = 2131624491;
			
			public const int EthernetPrimaryServer = 2131624492;
			
			public const int EventClassImageView = 2131624588;
			
			public const int EventClassTextView = 2131624599;
			
			public const int EventsControlGroup = 2131624528;
			
			public const int EventsGroup = 2131624170;
			
			public const int EventsGroupHeader = 2131624169;
			
			public const int EventsGroupsTextView = 2131624626;
			
			public const int ExpandDownImageView = 2131624574;
			
			public const int ExpandUpImageView = 2131624573;
			
			public const int ExpanderIconLayout = 2131624572;
			
			public const int FUNCTION = 2131624064;
			
			public const int FileNameTextView = 2131624548;
			
			public const int FilterDateEnd = 2131624321;
			
			public const int FilterDateStart = 2131624318;
			
			public const int FilterIconButton = 2131624590;
			
			public const int FilterTimeEnd = 2131624322;
			
			public const int FilterTimeStart = 2131624319;
			
			public const int FilteringByTypeOfEventLayout = 2131624312;
			
			public const int FilteringByTypeOfEventTextView = 2131624313;
			
			public const int FilteringEditText = 2131624394;
			
			public const int FilteringEventTypesGroup = 2131624314;
			
			public const int FilteringLayout = 2131624390;
			
			public const int FirmwareFilesRecyclerView = 2131624343;
			
			public const int FirmwareHeaderTextView = 2131624542;
			
			public const int FirmwareLayout = 2131624484;
			
			public const int FirmwareTextView = 2131624249;
			
			public const int FirmwaresTextView = 2131624342;
			
			public const int FromTextView = 2131624317;
			
			public const int FullStateBackgroundButton = 2131624594;
			
			public const int GeneralGroup = 2131624267;
			
			public const int GeneralOptionsGroup = 2131624187;
			
			public const int GeneralOptionsGroupHeader = 2131624186;
			
			public const int HardwareHeaderTextView = 2131624543;
			
			public const int HardwareLayout = 2131624485;
			
			public const int HardwareTextView = 2131624248;
			
			public const int HeaderTextView = 2131624551;
			
			public const int HistoryEventsFilesRecyclerView = 2131624365;
			
			public const int HistoryEventsTextView = 2131624364;
			
			public const int IconImage = 2131624598;
			
			public const int ImageImageView = 2131624547;
			
			public const int ImportConfigurationButton = 2131624336;
			
			public const int ImportItem = 2131624654;
			
			public const int InfoItem = 2131624652;
			
			public const int InfoTextView = 2131624568;
			
			public const int InputsOutputsGroupHeader = 2131624308;
			
			public const int InputsOutputsViewModelsGroup = 2131624309;
			
			public const int InterlockinGroup = 2131624524;
			
			public const int InterlockinGroupHeader = 2131624523;
			
			public const int InvalidDateTextView = 2131624323;
			
			public const int InvalidTextTextView = 2131624584;
			
			public const int InvalidTextView = 2131624567;
			
			public const int IsDefaultTextView = 2131624603;
			
			public const int KeypadGroup = 2131624243;
			
			public const int KeypadHeader = 2131624242;
			
			public const int KeypadsLayout = 2131624508;
			
			public const int LeftMenuCard = 2131624331;
			
			public const int LeftMenuDrawerList = 2131624333;
			
			public const int LeftMenuList = 2131624328;
			
			public const int LeftNavigationHeader = 2131624327;
			
			public const int LimitsGroup = 2131624461;
			
			public const int LimitsGroupHeader = 2131624460;
			
			public const int LinkControlGroup = 2131624209;
			
			public const int LinkControlGroupHeader = 2131624208;
			
			public const int ListItemIconButton = 2131624530;
			
			public const int ListItemLabel = 2131624529;
			
			public const int ListItemLayout = 2131624564;
			
			public const int ListeningItem = 2131624651;
			
			public const int LoadingLayout = 2131624586;
			
			public const int LockTextView = 2131624230;
			
			public const int LocksGroup = 2131624237;
			
			public const int LocksHeader = 2131624236;
			
			public const int LocksLayout = 2131624486;
			
			public const int LogEventsRecyclerView = 2131624225;
			
			public const int LogFrame = 2131624265;
			
			public const int LogoImage = 2131624480;
			
			public const int LossOfWirelessDevicesGroup = 2131624239;
			
			public const int LossOfWirelessDevicesHeader = 2131624238;
			
			public const int META = 2131624065;
			
			public const int MagnifySearchButton = 2131624392;
			
			public const int MainLayout = 2131624146;
			
			public const int ManufacturerTextView = 2131624617;
			
			public const int MigrateItem = 2131624653;
			
			public const int MiniProgButtonImage = 2131624159;
			
			public const int MiniProgButtonImageDisable = 2131624161;
			
			public const int MiniProgButtonImageTextView = 2131624160;
			
			public const int MiniProgButtonImageTextViewDisable = 2131624162;
			
			public const int ModeTextView = 2131624633;
			
			public const int ModelLayout = 2131624482;
			
			public const int ModulesLayout = 2131624500;
			
			public const int MoveImage = 2131624585;
			
			public const int MvvmCrossTagId = 2131624010;
			
			public const int MvxBindingTagUnique = 2131624011;
			
			public const int NameEditText = 2131624387;
			
			public const int NameTextView = 2131624386;
			
			public const int NetworkParametersGroup = 2131624286;
			
			public const int NetworkParametersGroupHeader = 2131624183;
			
			public const int NoConnectionChannelsUsingSmsButton = 2131624451;
			
			public const int NoConnectionChannelsUsingSmsTextView = 2131624450;
			
			public const int NoConnectionChannelsUsingTcpButton = 2131624345;
			
			public const int NoConnectionChannelsUsingTcpTextView = 2131624344;
			
			public const int NoResultsEditText = 2131624395;
			
			public const int NodeNumberTextView = 2131624618;
			
			public const int OkButton = 2131624311;
			
			public const int OpenButton = 2131624150;
			
			public const int OpenTextView = 2131624288;
			
			public const int OptionsGroup = 2131624453;
			
			public const int OptionsGroupHeader = 2131624452;
			
			public const int OsmButtonImage = 2131624155;
			
			public const int OsmButtonImageDisable = 2131624157;
			
			public const int OsmButtonImageTextView = 2131624156;
			
			public const int OsmButtonImageTextViewDisable = 2131624158;
			
			public const int OutputChirpOptionsGroup = 2131624245;
			
			public const int OutputChirpOptionsHeader = 2131624244;
			
			public const int OutputNumberTextView = 2131624556;
			
			public const int OutputZoneTextView = 2131624638;
			
			public const int OutputsGroup = 2131624222;
			
			public const int OutputsHeader = 2131624221;
			
			public const int PSTNTextView = 2131624256;
			
			public const int PageUrlTextView = 2131624307;
			
			public const int Pager = 2131624262;
			
			public const int PairDeviceButton = 2131624403;
			
			public const int ParametersGroup = 2131624397;
			
			public const int ParametersGroupHeader = 2131624406;
			
			public const int ParititonsLayout = 2131624487;
			
			public const int PartitionGroup = 2131624220;
			
			public const int PartitionInfoRecyclerView = 2131624534;
			
			public const int PartitionsGroup = 2131624367;
			
			public const int PartitionsGroupHeader = 2131624515;
			
			public const int PartitionsHeader = 2131624219;
			
			public const int PartitionsTextView = 2131624558;
			
			public const int PasswordGroup = 2131624147;
			
			public const int PhoneLineSettingsGroup = 2131624375;
			
			public const int PhoneNumberGroup = 2131624154;
			
			public const int PhoneNumberTextTextView = 2131624539;
			
			public const int PhoneNumberTextView = 2131624538;
			
			public const int PhotoServerGroup = 2131624235;
			
			public const int PhotoServerGroupHeader = 2131624234;
			
			public const int PortTextView = 2131624591;
			
			public const int ProductIdTextView = 2131624615;
			
			public const int ProductTypeIDTextView = 2131624616;
			
			public const int ProgressBar = 2131624587;
			
			public const int ProgressBar1group = 2131624631;
			
			public const int ProgressBar2groups = 2131624630;
			
			public const int ProgressBar3groups = 2131624629;
			
			public const int ProgressBar4groups = 2131624628;
			
			public const int ProgressBarTotal = 2131624627;
			
			public const int QRScanButton = 2131624650;
			
			public const int RadioButton = 2131624582;
			
			public const int ReadAdvancedButton = 2131624612;
			
			public const int ReadButton = 2131624613;
			
			public const int RecipientTextTextView = 2131624625;
			
			public const int RecipientTextView = 2131624624;
			
			public const int RefreshDeviceButton = 2131624404;
			
			public const int RemoteControllersLayout = 2131624504;
			
			public const int RemoveButton = 2131624194;
			
			public const int ReportIssueLayout = 2131624304;
			
			public const int ReportIssueTextView = 2131624305;
			
			public const int ResetSmartModuleButton = 2131624402;
			
			public const int ResponseTypeInfoTextView = 2131624636;
			
			public const int ResponseTypeTextView = 2131624555;
			
			public const int RestoreButton = 2131624382;
			
			public const int RetryButton = 2131624284;
			
			public const int RightMenuCard = 2131624332;
			
			public const int RightMenuList = 2131624330;
			
			public const int RightUpperTextView = 2131624635;
			
			public const int RunButton = 2131624442;
			
			public const int SHIFT = 2131624066;
			
			public const int SYM = 2131624067;
			
			public const int SaveAdvancedButton = 2131624611;
			
			public const int SaveAsTypeTextView = 2131624389;
			
			public const int SaveButton = 2131624268;
			
			public const int SaveItem = 2131624658;
			
			public const int SaveTextView = 2131624289;
			
			public const int ScenesListGroup = 2131624414;
			
			public const int SearchItem = 2131624655;
			
			public const int SearchTextLayout = 2131624391;
			
			public const int SearchedElementsGroups = 2131624396;
			
			public const int SecurityGroup = 2131624449;
			
			public const int SelectAllButton = 2131624192;
			
			public const int SelectingButtons = 2131624190;
			
			public const int SendItem = 2131624659;
			
			public const int SendWithAllTestsGroup = 2131624293;
			
			public const int SendWithAllTestsGroupHeader = 2131624292;
			
			public const int SendWithEventsGroup = 2131624295;
			
			public const int SendWithEventsGroupHeader = 2131624294;
			
			public const int SenderTextTextView = 2131624623;
			
			public const int SenderTextView = 2131624622;
			
			public const int SerialNumberGroup = 2131624184;
			
			public const int SerialNumberHeaderTextView = 2131624541;
			
			public const int SerialNumberLayout = 2131624483;
			
			public const int SerialNumberTextView = 2131624247;
			
			public const int SerialPortSettingsGroup = 2131624383;
			
			public const int ServerGroup = 2131624448;
			
			public const int ServerGroupHeader = 2131624447;
			
			public const int ServerTextView = 2131624252;
			
			public const int ServersGroup = 2131624204;
			
			public const int ServersGroupHeader = 2131624203;
			
			public const int SettingsButton = 2131624298;
			
			public const int Shadow = 2131624546;
			
			public const int ShareButton = 2131624335;
			
			public const int ShareItem = 2131624657;
			
			public const int ShareTextView = 2131624228;
			
			public const int SignalStrengthTextTextView = 2131624596;
			
			public const int SignalStrengthTextView = 2131624557;
			
			public const int SignalTextView = 2131624255;
			
			public const int SliderSeekBar = 2131624583;
			
			public const int SmartDeviceStateImage = 2131624422;
			
			public const int SmartDeviceStateImageDisable = 2131624424;
			
			public const int SmartDeviceStateTextView = 2131624423;
			
			public const int SmartDeviceStateTextViewDisable = 2131624425;
			
			public const int SmartDevicesEmptyText = 2131624428;
			
			public const int SmartDevicesGroup = 2131624405;
			
			public const int SmartDevicesLayout = 2131624501;
			
			public const int SmartHomePager = 2131624446;
			
			public const int SmartHomeRuleSubContentFrame = 2131624441;
			
			public const int SmartHomeRulesGroup = 2131624440;
			
			public const int SmartHomeScenesGroup = 2131624444;
			
			public const int SmartHomeTabLayout = 2131624445;
			
			public const int SmartTagsLayout = 2131624505;
			
			public const int SmsCustomMessageHeader = 2131624469;
			
			public const int SmsCustomMessagesGroup = 2131624472;
			
			public const int SmsEventsGroup = 2131624479;
			
			public const int SmsEventsGroupHeader = 2131624478;
			
			public const int SmsForwardGroup = 2131624167;
			
			public const int SmsForwardHeader = 2131624462;
			
			public const int SmsForwardsGroup = 2131624465;
			
			public const int SmsMessageGroup = 2131624168;
			
			public const int SmsModeBackupServer = 2131624499;
			
			public const int SmsModeGroupHeader = 2131624497;
			
			public const int SmsModePrimaryServer = 2131624498;
			
			public const int SmsNotifiactionHeader = 2131624473;
			
			public const int SmsNotificationGroup = 2131624476;
			
			public const int SoundSignallingGroup = 2131624372;
			
			public const int SoundSignallingGroupHeader = 2131624371;
			
			public const int StandardButtons = 2131624188;
			
			public const int StartButton = 2131624258;
			
			public const int StartItem = 2131624660;
			
			public const int StartListeningTextView = 2131624226;
			
			public const int StartStopButtonsLayout = 2131624257;
			
			public const int StateTextView = 2131624559;
			
			public const int StatusFrame = 2131624263;
			
			public const int StatusGroup = 2131624400;
			
			public const int StatusGroupHeader = 2131624399;
			
			public const int StatusMessagesGroup = 2131624477;
			
			public const int StatusOptionsGroup = 2131624398;
			
			public const int StepsGroup = 2131624281;
			
			public const int StopButton = 2131624259;
			
			public const int StopListeningTextView = 2131624227;
			
			public const int SubContentFrame = 2131624310;
			
			public const int SubRecyclerView = 2131624569;
			
			public const int SwitchCompat = 2131624565;
			
			public const int SwitchLayout = 2131624575;
			
			public const int TabLayout = 2131624261;
			
			public const int TargetDeviceTypeTextView = 2131624339;
			
			public const int TechnicalInformationHeader = 2131624614;
			
			public const int TechnicalSupportVALNOTECLayout = 2131624301;
			
			public const int TechnicalSupportVALNOTECTextView = 2131624302;
			
			public const int TechnicalSupportVALNOTECValueTextView = 2131624303;
			
			public const int TextTextView = 2131624566;
			
			public const int TimeImage = 2131624415;
			
			public const int TimeImageDisable = 2131624416;
			
			public const int TimeTextView = 2131624251;
			
			public const int TimeTextViewDisable = 2131624417;
			
			public const int TimetableViewModelsEmptyText = 2131624426;
			
			public const int TimetableViewModelsGroup = 2131624427;
			
			public const int ToTextView = 2131624320;
			
			public const int ToggleButton = 2131624562;
			
			public const int ToogleButtonTextTextView = 2131624576;
			
			public const int TotalLayout = 2131624506;
			
			public const int TransmitterHeader = 2131624348;
			
			public const int TransmitterRecyclerView = 2131624349;
			
			public const int TriggersEmptyText = 2131624432;
			
			public const int TriggersGroup = 2131624433;
			
			public const int TriggersGroupHeader = 2131624430;
			
			public const int TriggersHeaderLayout = 2131624429;
			
			public const int TypeAndSerialNumberTextView = 2131624637;
			
			public const int TypeHeaderTextView = 2131624540;
			
			public const int TypeTextView = 2131624246;
			
			public const int UnlockTextView = 2131624229;
			
			public const int UnpairDeviceButton = 2131624401;
			
			public const int UnselectAllButton = 2131624193;
			
			public const int UpperTextView = 2131624533;
			
			public const int UseDateFilteringLayout = 2131624315;
			
			public const int UseDateFilteringTextView = 2131624316;
			
			public const int UsersGroup = 2131624522;
			
			public const int UsersGroupHeader = 2131624502;
			
			public const int UsersLayout = 2131624503;
			
			public const int ValidityPeriodGroup = 2131624459;
			
			public const int ValidityPeriodGroupHeader = 2131624458;
			
			public const int ValueEditText = 2131624578;
			
			public const int ValueTextInputEditText = 2131624581;
			
			public const int ValueTextInputLayout = 2131624580;
			
			public const int ValueTextView = 2131624570;
			
			public const int VersionTextView = 2131624300;
			
			public const int WifiBackupServer = 2131624513;
			
			public const int WifiGroupHeader = 2131624511;
			
			public const int WifiPrimaryServer = 2131624512;
			
			public const int WiredInputButton = 2131624176;
			
			public const int WiredInputButtonDisable = 2131624178;
			
			public const int WiredInputButtonImage = 2131624175;
			
			public const int WiredInputButtonImageDisable = 2131624177;
			
			public const int WiredInputLayout = 2131624489;
			
			public const int WiredOutputButton = 2131624180;
			
			public const int WiredOutputButtonDisable = 2131624182;
			
			public const int WiredOutputButtonImage = 2131624179;
			
			public const int WiredOutputButtonImageDisable = 2131624181;
			
			public const int WiredOutputsLayout = 2131624490;
			
			public const int WirelessDeviceButton = 2131624172;
			
			public const int WirelessDeviceButtonDisable = 2131624174;
			
			public const int WirelessDeviceButtonImage = 2131624171;
			
			public const int WirelessDeviceButtonImageDisable = 2131624173;
			
			public const int WirelessDeviceTypeAndSerialNumberTextView = 2131624607;
			
			public const int WirelessDeviceTypeTextView = 2131624606;
			
			public const int WirelessPirCamLayout = 2131624509;
			
			public const int WirelessSirensLayout = 2131624510;
			
			public const int WrongAdminPasswordTextView = 2131624151;
			
			public const int ZoneModeTextView = 2131624553;
			
			public const int ZoneTypeTextView = 2131624552;
			
			public const int ZonesAndDevicesGroup = 2131624641;
			
			public const int ZonesAndDevicesHeader = 2131624639;
			
			public const int ZonesGroup = 2131624224;
			
			public const int ZonesGroupHeader = 2131624488;
			
			public const int ZonesHeader = 2131624223;

			public const int accessibility_action_clickable_span = 2131623964;

			public const int accessibility_custom_action_0 = 2131623965;

			public const int accessibility_custom_action_1 = 2131623966;

			public const int accessibility_custom_action_10 = 2131623967;

			public const int accessibility_custom_action_11 = 2131623968;

			public const int accessibility_custom_action_12 = 2131623969;

			public const int accessibility_custom_action_13 = 2131623970;

			public const int accessibility_custom_action_14 = 2131623971;

			public const int accessibility_custom_action_15 = 2131623972;

			public const int accessibility_custom_action_16 = 2131623973;

			public const int accessibility_custom_action_17 = 2131623974;

			public const int accessibility_custom_action_18 = 2131623975;

			public const int accessibility_custom_action_19 = 2131623976;

			public const int accessibility_custom_action_2 = 2131623977;

			public const int accessibility_custom_action_20 = 2131623978;

			public const int accessibility_custom_action_21 = 2131623979;

			public const int accessibility_custom_action_22 = 2131623980;

			public const int accessibility_custom_action_23 = 2131623981;

			public const int accessibility_custom_action_24 = 2131623982;

			public const int accessibility_custom_action_25 = 2131623983;

			public const int accessibility_custom_action_26 = 2131623984;

			public const int accessibility_custom_action_27 = 2131623985;

			public const int accessibility_custom_action_28 = 2131623986;

			public const int accessibility_custom_action_29 = 2131623987;

			public const int accessibility_custom_action_3 = 2131623988;

			public const int accessibility_custom_action_30 = 2131623989;

			public const int accessibility_custom_action_31 = 2131623990;

			public const int accessibility_custom_action_4 = 2131623991;

			public const int accessibility_custom_action_5 = 2131623992;

			public const int accessibility_custom_action_6 = 2131623993;

			public const int accessibility_custom_action_7 = 2131623994;

			public const int accessibility_custom_action_8 = 2131623995;

			public const int accessibility_custom_action_9 = 2131623996;

			public const int action_bar = 2131624130;

			public const int action_bar_activity_content = 2131623944;

			public const int action_bar_container = 2131624129;

			public const int action_bar_root = 2131624125;

			public const int action_bar_spinner = 2131623945;

			public const int action_bar_subtitle = 2131624095;

			public const int action_bar_title = 2131624094;

			public const int action_container = 2131624350;

			public const int action_context_bar = 2131624131;

			public const int action_divider = 2131624361;

			public const int action_image = 2131624351;

			public const int action_menu_divider = 2131623946;

			public const int action_menu_presenter = 2131623947;

			public const int action_mode_bar = 2131624127;

			public const int action_mode_bar_stub = 2131624126;

			public const int action_mode_close_button = 2131624096;

			public const int action_text = 2131624352;

			public const int actions = 2131624362;

			public const int activity_chooser_view_content = 2131624097;

			public const int @add = 2131624042;

			public const int alertTitle = 2131624116;

			public const int all = 2131624076;

			public const int always = 2131624068;

			public const int appToolBar = 2131624153;

			public const int @async = 2131624077;

			public const int auto = 2131624020;

			public const int baseline = 2131624093;

			public const int beginning = 2131624060;

			public const int blocking = 2131624078;

			public const int bottom = 2131624024;

			public const int browser_actions_header_text = 2131624199;

			public const int browser_actions_menu_item_icon = 2131624202;

			public const int browser_actions_menu_item_text = 2131624201;

			public const int browser_actions_menu_items = 2131624200;

			public const int browser_actions_menu_view = 2131624198;

			public const int buttonPanel = 2131624103;

			public const int buttons_bar = 2131624152;

			public const int center = 2131624018;

			public const int center_horizontal = 2131624025;

			public const int center_vertical = 2131624026;

			public const int checkbox = 2131624123;

			public const int @checked = 2131624643;

			public const int chronometer = 2131624360;

			public const int clip_horizontal = 2131624073;

			public const int clip_vertical = 2131624074;

			public const int collapseActionView = 2131624069;

			public const int column = 2131624081;

			public const int column_reverse = 2131624082;

			public const int confirmation_dialog = 2131624210;

			public const int container = 2131624271;

			public const int content = 2131624119;

			public const int contentFrame = 2131624642;

			public const int contentPanel = 2131624106;

			public const int coordinator = 2131624272;

			public const int custom = 2131624113;

			public const int customPanel = 2131624112;

			public const int decor_content_parent = 2131624128;

			public const int default_activity_button = 2131624100;

			public const int design_bottom_sheet = 2131624274;

			public const int design_menu_item_action_area = 2131624279;

			public const int design_menu_item_action_area_stub = 2131624278;

			public const int design_menu_item_text = 2131624277;

			public const int design_navigation_view = 2131624276;

			public const int dialog_button = 2131624266;

			public const int disableHome = 2131624052;

			public const int drawer_layout = 2131624324;

			public const int edit_query = 2131624132;

			public const int end = 2131624019;

			public const int enterAlways = 2131624012;

			public const int enterAlwaysCollapsed = 2131624013;

			public const int exitUntilCollapsed = 2131624014;

			public const int expand_activities_button = 2131624098;

			public const int expanded_menu = 2131624122;

			public const int fill = 2131624041;

			public const int fill_horizontal = 2131624075;

			public const int fill_vertical = 2131624027;

			public const int filled = 2131624048;

			public const int @fixed = 2131624039;

			public const int flex_end = 2131624088;

			public const int flex_start = 2131624089;

			public const int forever = 2131624079;

			public const int ghost_view = 2131623954;

			public const int ghost_view_holder = 2131623955;

			public const int group_divider = 2131624118;

			public const int home = 2131623948;

			public const int homeAsUp = 2131624053;

			public const int icon = 2131624102;

			public const int icon_group = 2131624363;

			public const int ifRoom = 2131624070;

			public const int image = 2131624099;

			public const int info = 2131624356;

			public const int italic = 2131624080;

			public const int item_touch_helper_previous_elevation = 2131623953;

			public const int labeled = 2131624021;

			public const int largeLabel = 2131624270;

			public const int left = 2131624028;

			public const int line1 = 2131623997;

			public const int line3 = 2131623998;

			public const int listMode = 2131624050;

			public const int list_item = 2131624101;

			public const int masked = 2131624648;

			public const int message = 2131624145;

			public const int middle = 2131624061;

			public const int mini = 2131624035;

			public const int mtrl_child_content_container = 2131623936;

			public const int mtrl_internal_children_alpha_tag = 2131623937;

			public const int multiply = 2131624043;

			public const int name = 2131624514;

			public const int navigationHeaderDescription = 2131624602;

			public const int navigationHeaderTitle = 2131624601;

			public const int navigationView = 2131624326;

			public const int navigation_header_container = 2131624275;

			public const int never = 2131624071;

			public const int none = 2131624032;

			public const int normal = 2131624036;

			public const int notification_background = 2131624358;

			public const int notification_main_column = 2131624354;

			public const int notification_main_column_container = 2131624353;

			public const int nowrap = 2131624085;

			public const int off = 2131624646;

			public const int on = 2131624645;

			public const int outline = 2131624049;

			public const int parallax = 2131624033;

			public const int parentPanel = 2131624105;

			public const int parent_matrix = 2131623956;

			public const int pin = 2131624034;

			public const int progress_bar = 2131624282;

			public const int progress_circular = 2131623949;

			public const int progress_horizontal = 2131623950;

			public const int radio = 2131624124;

			public const int right = 2131624029;

			public const int rightNavigationView = 2131624329;

			public const int right_icon = 2131624357;

			public const int right_side = 2131624355;

			public const int row = 2131624083;

			public const int row_reverse = 2131624084;

			public const int save_non_transition_alpha = 2131623957;

			public const int save_overlay_view = 2131623958;

			public const int screen = 2131624044;

			public const int scroll = 2131624015;

			public const int scrollIndicatorDown = 2131624111;

			public const int scrollIndicatorUp = 2131624107;

			public const int scrollView = 2131624108;

			public const int scrollable = 2131624040;

			public const int search_badge = 2131624134;

			public const int search_bar = 2131624133;

			public const int search_button = 2131624135;

			public const int search_close_btn = 2131624140;

			public const int search_edit_frame = 2131624136;

			public const int search_go_btn = 2131624142;

			public const int search_mag_icon = 2131624137;

			public const int search_plate = 2131624138;

			public const int search_src_text = 2131624139;

			public const int search_voice_btn = 2131624143;

			public const int select_dialog_listview = 2131624144;

			public const int selected = 2131624022;

			public const int shortcut = 2131624120;

			public const int showCustom = 2131624054;

			public const int showHome = 2131624055;

			public const int showTitle = 2131624056;

			public const int smallLabel = 2131624269;

			public const int snackbar_action = 2131623938;

			public const int snackbar_text = 2131623939;

			public const int snap = 2131624016;

			public const int snapMargins = 2131624017;

			public const int space_around = 2131624090;

			public const int space_between = 2131624091;

			public const int space_evenly = 2131624092;

			public const int spacer = 2131624104;

			public const int split_action_bar = 2131623951;

			public const int src_atop = 2131624045;

			public const int src_in = 2131624046;

			public const int src_over = 2131624047;

			public const int start = 2131624030;

			public const int stretch = 2131624038;

			public const int submenuarrow = 2131624121;

			public const int submit_area = 2131624141;

			public const int tabMode = 2131624051;

			public const int tag_accessibility_actions = 2131623999;

			public const int tag_accessibility_clickable_spans = 2131624000;

			public const int tag_accessibility_heading = 2131624001;

			public const int tag_accessibility_pane_title = 2131624002;

			public const int tag_screen_reader_focusable = 2131624003;

			public const int tag_transition_group = 2131624004;

			public const int tag_unhandled_key_event_manager = 2131624005;

			public const int tag_unhandled_key_listeners = 2131624006;

			public const int text = 2131624007;

			public const int text2 = 2131624008;

			public const int textSpacerNoButtons = 2131624110;

			public const int textSpacerNoTitle = 2131624109;

			public const int textStart = 2131624037;

			public const int text_input_password_toggle = 2131624280;

			public const int textinput_counter = 2131623940;

			public const int textinput_error = 2131623941;

			public const int textinput_helper_text = 2131623942;

			public const int time = 2131624359;

			public const int title = 2131624009;

			public const int titleDividerNoCustom = 2131624117;

			public const int title_template = 2131624115;

			public const int toolbar = 2131624260;

			public const int top = 2131624031;

			public const int topPanel = 2131624114;

			public const int touch_outside = 2131624273;

			public const int transition_current_scene = 2131623959;

			public const int transition_layout_save = 2131623960;

			public const int transition_position = 2131623961;

			public const int transition_scene_layoutid_cache = 2131623962;

			public const int transition_transform = 2131623963;

			public const int @unchecked = 2131624644;

			public const int uniform = 2131624058;

			public const int unlabeled = 2131624023;

			public const int up = 2131623952;

			public const int useLogo = 2131624057;

			public const int view_offset_helper = 2131623943;

			public const int visible = 2131624647;

			public const int withText = 2131624072;

			public const int wrap = 2131624086;

			public const int wrap_content = 2131624059;

			public const int wrap_reverse = 2131624087;
		}
	}
}
#pragma warning restore 1591
