#pragma warning disable 1591

namespace VALNOTEC.Config.Two.Android {
	
	
	public partial class Resource {
		
		public partial class Animation {
			
			// aapt resource value: 0x7f04001e
			public const int expand_z_enter = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int expand_z_exit = 2130968607;
			
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f100000
			public const int AboutImageIconForeground = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int AppAccentColor = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int Background1 = 2131755010;
			
			// aapt resource value: 0x7f100003
			public const int CSummarySegmentTransmitter = 2131755011;
			
			// aapt resource value: 0x7f100004
			public const int CSummarySegmentTransmitterInputs = 2131755012;
			
			// aapt resource value: 0x7f100005
			public const int CSummarySegmentTransmitterOutputs = 2131755013;
			
			// aapt resource value: 0x7f100006
			public const int SecondaryText = 2131755014;
			
			// aapt resource value: 0x7f100007
			public const int appBackground = 2131755015;
			
			// aapt resource value: 0x7f100008
			public const int background_popups = 2131755016;
			
			// aapt resource value: 0x7f100009
			public const int bgAlertDialogStyle = 2131755017;
			
			// aapt resource value: 0x7f10000a
			public const int bg_input_indicator = 2131755018;
			
			// aapt resource value: 0x7f10000b
			public const int bg_output_indicator = 2131755019;
			
			// aapt resource value: 0x7f10000c
			public const int bg_secondary_button = 2131755020;
			
			// aapt resource value: 0x7f10000d
			public const int button_partition_circle_color = 2131755021;
			
			// aapt resource value: 0x7f10000e
			public const int calendarBackgroundColor = 2131755022;
			
			// aapt resource value: 0x7f10000f
			public const int colorAccent = 2131755023;
			
			// aapt resource value: 0x7f100010
			public const int colorControlNormal = 2131755024;
			
			// aapt resource value: 0x7f100011
			public const int colorOnSecondaryMainJavaHex = 2131755025;
			
			// aapt resource value: 0x7f100012
			public const int colorOutputS12TransmitterClassColor = 2131755026;
			
			// aapt resource value: 0x7f100013
			public const int colorPartitionS00ClassColor = 2131755027;
			
			// aapt resource value: 0x7f100014
			public const int colorPrimary = 2131755028;
			
			// aapt resource value: 0x7f100015
			public const int colorSmartMonitorS20DefaultClassColor = 2131755029;
			
			// aapt resource value: 0x7f100016
			public const int colorTextControlDisabled = 2131755030;
			
			// aapt resource value: 0x7f100017
			public const int colorTextDisabled = 2131755031;
			
			// aapt resource value: 0x7f100018
			public const int end_monitor_control_accent = 2131755032;
			
			// aapt resource value: 0x7f100019
			public const int end_monitor_control_accent_over = 2131755033;
			
			// aapt resource value: 0x7f10001a
			public const int font_nok = 2131755034;
			
			// aapt resource value: 0x7f10001b
			public const int font_ok = 2131755035;
			
			// aapt resource value: 0x7f10001c
			public const int itemSettingsItemColor = 2131755036;
			
			// aapt resource value: 0x7f10001d
			public const int itemSettingsTransmitterItemColor = 2131755037;
			
			// aapt resource value: 0x7f10001e
			public const int item_answer_border = 2131755038;
			
			// aapt resource value: 0x7f10001f
			public const int popup_background = 2131755039;
			
			// aapt resource value: 0x7f100020
			public const int primary = 2131755040;
			
			// aapt resource value: 0x7f100021
			public const int primaryContrastColor = 2131755041;
			
			// aapt resource value: 0x7f100022
			public const int warningColor = 2131755042;
			
			// aapt resource value: 0x7f100023
			public const int CSummarySegmentDetectors = 2131755043;
			
			// aapt resource value: 0x7f100024
			public const int CSummarySegmentPartitions = 2131755044;
			
			// aapt resource value: 0x7f100025
			public const int CSummarySegmentRemoteControllers = 2131755045;
			
			// aapt resource value: 0x7f100026
			public const int CSummarySegmentSmartDevices = 2131755046;
			
			// aapt resource value: 0x7f100027
			public const int CSummarySegmentSmartTagMarkers = 2131755047;
			
			// aapt resource value: 0x7f100028
			public const int CSummarySegmentTotalFourGroups = 2131755048;
			
			// aapt resource value: 0x7f100029
			public const int CSummarySegmentTotalSingleGroup = 2131755049;
			
			// aapt resource value: 0x7f10002a
			public const int CSummarySegmentTotalThreeGroups = 2131755050;
			
			// aapt resource value: 0x7f10002b
			public const int CSummarySegmentTotalTwoGroups = 2131755051;
			
			// aapt resource value: 0x7f10002c
			public const int CSummarySegmentUsers = 2131755052;
			
			// aapt resource value: 0x7f10002d
			public const int CSummarySegmentWiredOutputs = 2131755053;
			
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f0901e5
			public const int Red = 2131296741;
			
			// aapt resource value: 0x7f0901e6
			public const int blue = 2131296742;
			
			// aapt resource value: 0x7f0901e7
			public const int colorButtonBorder = 2131296743;
			
			// aapt resource value: 0x7f0901e8
			public const int colorControlActive = 2131296744;
			
			// aapt resource value: 0x7f0901e9
			public const int colorImageWhite = 2131296745;
			
			// aapt resource value: 0x7f0901ea
			public const int colorTitle = 2131296746;
			
			// aapt resource value: 0x7f0901eb
			public const int color_control_activated = 2131296747;
			
			// aapt resource value: 0x7f0901ec
			public const int control_normal = 2131296748;
			
			// aapt resource value: 0x7f0901ed
			public const int purple = 2131296749;
			
			// aapt resource value: 0x7f0901ee
			public const int red = 2131296750;
			
			// aapt resource value: 0x7f0901ef
			public const int textLight = 2131296751;
			
			// aapt resource value: 0x7f0901f0
			public const int ve_blue = 2131296752;
			
			// aapt resource value: 0x7f0901f1
			public const int ve_grey = 2131296753;
			
			// aapt resource value: 0x7f0901f2
			public const int ve_red = 2131296754;
			
			// aapt resource value: 0x7f0901f3
			public const int wirelessInputPendant = 2131296755;
			
			// aapt resource value: 0x7f0901f4
			public const int wirelessPendantButtons = 2131296756;
			
			// aapt resource value: 0x7f0901f5
			public const int wirelessPendantSmartTag = 2131296757;
			
			// aapt resource value: 0x7f0901f6
			public const int VerySoftGray = 2131296758;
			
			// aapt resource value: 0x7f0901f7
			public const int Partition = 2131296759;
			
			// aapt resource value: 0x7f0901f8
			public const int Thermostat = 2131296760;
			
			// aapt resource value: 0x7f0901f9
			public const int LightMonitorDeviceBackgroundArmed = 2131296761;
			
			// aapt resource value: 0x7f0901fa
			public const int DarkMonitorDeviceBackgroundArmed = 2131296762;
			
			// aapt resource value: 0x7f0901fb
			public const int LightMonitorDeviceBackgroundBridged = 2131296763;
			
			// aapt resource value: 0x7f0901fc
			public const int DarkMonitorDeviceBackgroundBridged = 2131296764;
			
			// aapt resource value: 0x7f0901fd
			public const int LightMonitorDeviceBackgroundDisarmed = 2131296765;
			
			// aapt resource value: 0x7f0901fe
			public const int DarkMonitorDeviceBackgroundDisarmed = 2131296766;
			
			// aapt resource value: 0x7f0901ff
			public const int LightMonitorDeviceBackgroundFailure = 2131296767;
			
			// aapt resource value: 0x7f090200
			public const int DarkMonitorDeviceBackgroundFailure = 2131296768;
			
			// aapt resource value: 0x7f090201
			public const int LightMonitorDeviceBackgroundNoPartition = 2131296769;
			
			// aapt resource value: 0x7f090202
			public const int DarkMonitorDeviceBackgroundNoPartition = 2131296770;
			
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f110000
			public const int CommonListDivider = 2131820544;
			
			// aapt resource value: 0x7f110001
			public const int menu = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int check = 2131820546;
			
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f0e02d5
			public const int AccessToEmiFileDialogEditText = 2131624661;
			
			// aapt resource value: 0x7f0e02d6
			public const int ActionAdd = 2131624662;
			
			// aapt resource value: 0x7f0e02d7
			public const int AddAuthorizedPhoneNumberTooltipImage = 2131624663;
			
			// aapt resource value: 0x7f0e02d8
			public const int AddConfigurationFilesButton = 2131624664;
			
			// aapt resource value: 0x7f0e02d9
			public const int AddDeviceFloatingActionButton = 2131624665;
			
			// aapt resource value: 0x7f0e02da
			public const int AddSmsForwardTooltipImage = 2131624666;
			
			// aapt resource value: 0x7f0e02db
			public const int AddSmsReceptionRequestTooltipImage = 2131624667;
			
			// aapt resource value: 0x7f0e02dc
			public const int AdvancedOptionsHeader = 2131624668;
			
			// aapt resource value: 0x7f0e02dd
			public const int AppVersion = 2131624669;
			
			// aapt resource value: 0x7f0e02de
			public const int Apply_tv = 2131624670;
			
			// aapt resource value: 0x7f0e02df
			public const int AuthorizedPhoneNumberList = 2131624671;
			
			// aapt resource value: 0x7f0e02e0
			public const int AuthorizedPhoneNumberList_emptyLabel = 2131624672;
			
			// aapt resource value: 0x7f0e02e1
			public const int ClosedIcon = 2131624673;
			
			// aapt resource value: 0x7f0e02e2
			public const int CommunicationStability = 2131624674;
			
			// aapt resource value: 0x7f0e02e3
			public const int ConfigurationFilesGroupRecyclerView = 2131624675;
			
			// aapt resource value: 0x7f0e02e4
			public const int ConfigurationFilesTextView = 2131624676;
			
			// aapt resource value: 0x7f0e02e5
			public const int ConfigurationTitleImage = 2131624677;
			
			// aapt resource value: 0x7f0e02e6
			public const int Connection = 2131624678;
			
			// aapt resource value: 0x7f0e02e7
			public const int Container = 2131624679;
			
			// aapt resource value: 0x7f0e02e8
			public const int CustomMessagesContainer = 2131624680;
			
			// aapt resource value: 0x7f0e02e9
			public const int DataContainer = 2131624681;
			
			// aapt resource value: 0x7f0e02ea
			public const int DevicesEmptyTextView = 2131624682;
			
			// aapt resource value: 0x7f0e02eb
			public const int DevicesGroupRecyclerView = 2131624683;
			
			// aapt resource value: 0x7f0e02ec
			public const int DevicesInfoTextView = 2131624684;
			
			// aapt resource value: 0x7f0e02ed
			public const int DialogCancelButton = 2131624685;
			
			// aapt resource value: 0x7f0e02ee
			public const int DialogEditText = 2131624686;
			
			// aapt resource value: 0x7f0e02ef
			public const int DialogLoadingProgressBar = 2131624687;
			
			// aapt resource value: 0x7f0e02f0
			public const int DialogOkButton = 2131624688;
			
			// aapt resource value: 0x7f0e02f1
			public const int DialogRetryButton = 2131624689;
			
			// aapt resource value: 0x7f0e02f2
			public const int DialogSaveButton = 2131624690;
			
			// aapt resource value: 0x7f0e02f3
			public const int DialogTitleTextView = 2131624691;
			
			// aapt resource value: 0x7f0e02f4
			public const int ExpandedIcon = 2131624692;
			
			// aapt resource value: 0x7f0e02f5
			public const int GroupEmptyTextView = 2131624693;
			
			// aapt resource value: 0x7f0e02f6
			public const int GroupLayout = 2131624694;
			
			// aapt resource value: 0x7f0e02f7
			public const int HeaderTextTextView = 2131624695;
			
			// aapt resource value: 0x7f0e02f8
			public const int Image = 2131624696;
			
			// aapt resource value: 0x7f0e02f9
			public const int InlineEntry = 2131624697;
			
			// aapt resource value: 0x7f0e02fa
			public const int Label = 2131624698;
			
			// aapt resource value: 0x7f0e02fb
			public const int Limits = 2131624699;
			
			// aapt resource value: 0x7f0e02fc
			public const int LogEventImage = 2131624700;
			
			// aapt resource value: 0x7f0e02fd
			public const int LogHeaderText = 2131624701;
			
			// aapt resource value: 0x7f0e02fe
			public const int LogeventText = 2131624702;
			
			// aapt resource value: 0x7f0e02ff
			public const int MigrationToolbar = 2131624703;
			
			// aapt resource value: 0x7f0e0300
			public const int MonitorItemBackground = 2131624704;
			
			// aapt resource value: 0x7f0e0301
			public const int MonitorItemId = 2131624705;
			
			// aapt resource value: 0x7f0e0302
			public const int MonitorItemImage = 2131624706;
			
			// aapt resource value: 0x7f0e0303
			public const int MonitorItemPercentage = 2131624707;
			
			// aapt resource value: 0x7f0e0304
			public const int MonitorItemSignalStrength = 2131624708;
			
			// aapt resource value: 0x7f0e0305
			public const int NetworkParameters = 2131624709;
			
			// aapt resource value: 0x7f0e0306
			public const int Options = 2131624710;
			
			// aapt resource value: 0x7f0e0307
			public const int PartitionConnectedDevicesEmptyTextView = 2131624711;
			
			// aapt resource value: 0x7f0e0308
			public const int PartitionConnectedDevicesRecycleView = 2131624712;
			
			// aapt resource value: 0x7f0e0309
			public const int PartitionConnectedDevicesTitleTextView = 2131624713;
			
			// aapt resource value: 0x7f0e030a
			public const int PartitionInfoRecycler = 2131624714;
			
			// aapt resource value: 0x7f0e030b
			public const int PartitionRecycle = 2131624715;
			
			// aapt resource value: 0x7f0e030c
			public const int PartitionSoundSignallingHeaderBackImage = 2131624716;
			
			// aapt resource value: 0x7f0e030d
			public const int PasswordInputFieldEditText = 2131624717;
			
			// aapt resource value: 0x7f0e030e
			public const int PhoneNumber = 2131624718;
			
			// aapt resource value: 0x7f0e030f
			public const int PhoneNumberText = 2131624719;
			
			// aapt resource value: 0x7f0e0310
			public const int SearchListRecyclerView = 2131624720;
			
			// aapt resource value: 0x7f0e0311
			public const int SelectingButtonsLayout = 2131624721;
			
			// aapt resource value: 0x7f0e0312
			public const int SelectionModeButtonLayout = 2131624722;
			
			// aapt resource value: 0x7f0e0313
			public const int Servers = 2131624723;
			
			// aapt resource value: 0x7f0e0314
			public const int SmartDeviceStatusOptionsHeaderBackImage = 2131624724;
			
			// aapt resource value: 0x7f0e0315
			public const int SmsEvents = 2131624725;
			
			// aapt resource value: 0x7f0e0316
			public const int SmsForwardList = 2131624726;
			
			// aapt resource value: 0x7f0e0317
			public const int SmsForwardList_emptyLabel = 2131624727;
			
			// aapt resource value: 0x7f0e0318
			public const int SmsReceptionRequests = 2131624728;
			
			// aapt resource value: 0x7f0e0319
			public const int SmsReceptionRequestsHeader = 2131624729;
			
			// aapt resource value: 0x7f0e031a
			public const int SmsReceptionRequestsTitle = 2131624730;
			
			// aapt resource value: 0x7f0e031b
			public const int SmsReceptionRequests_emptyLabel = 2131624731;
			
			// aapt resource value: 0x7f0e031c
			public const int SmsResponseMessagesHeader = 2131624732;
			
			// aapt resource value: 0x7f0e031d
			public const int SmsResponseMessagesList = 2131624733;
			
			// aapt resource value: 0x7f0e031e
			public const int SmsResponseMessagesList_emptyLabel = 2131624734;
			
			// aapt resource value: 0x7f0e031f
			public const int StandardButtonsLayout = 2131624735;
			
			// aapt resource value: 0x7f0e0320
			public const int Text = 2131624736;
			
			// aapt resource value: 0x7f0e0321
			public const int TextInputFieldEditText = 2131624737;
			
			// aapt resource value: 0x7f0e0322
			public const int TextInputLayout = 2131624738;
			
			// aapt resource value: 0x7f0e0323
			public const int Time = 2131624739;
			
			// aapt resource value: 0x7f0e0324
			public const int TopToolbarTitle = 2131624740;
			
			// aapt resource value: 0x7f0e0325
			public const int ValidityPeriod = 2131624741;
			
			// aapt resource value: 0x7f0e0326
			public const int ZoneView_Event_Value = 2131624742;
			
			// aapt resource value: 0x7f0e0327
			public const int ZoneView_Name_Value = 2131624743;
			
			// aapt resource value: 0x7f0e0328
			public const int ZoneView_Output_Value = 2131624744;
			
			// aapt resource value: 0x7f0e0329
			public const int ZoneView_Partition_Value = 2131624745;
			
			// aapt resource value: 0x7f0e032a
			public const int ZoneView_Response_Value = 2131624746;
			
			// aapt resource value: 0x7f0e032b
			public const int ZoneView_State_Value = 2131624747;
			
			// aapt resource value: 0x7f0e032c
			public const int ZoneView_Strength_Value = 2131624748;
			
			// aapt resource value: 0x7f0e032d
			public const int ZoneView_Time_Value = 2131624749;
			
			// aapt resource value: 0x7f0e032e
			public const int ZoneView_Title = 2131624750;
			
			// aapt resource value: 0x7f0e032f
			public const int ZoneView_Type_Value = 2131624751;
			
			// aapt resource value: 0x7f0e0330
			public const int acTextView = 2131624752;
			
			// aapt resource value: 0x7f0e0331
			public const int accept = 2131624753;
			
			// aapt resource value: 0x7f0e0332
			public const int actionDevicesGroup = 2131624754;
			
			// aapt resource value: 0x7f0e0333
			public const int actionDevicesText = 2131624755;
			
			// aapt resource value: 0x7f0e0334
			public const int actionGroup = 2131624756;
			
			// aapt resource value: 0x7f0e0335
			public const int actionText = 2131624757;
			
			// aapt resource value: 0x7f0e0336
			public const int action_buttons = 2131624758;
			
			// aapt resource value: 0x7f0e0337
			public const int action_edit_triggers_add = 2131624759;
			
			// aapt resource value: 0x7f0e0338
			public const int action_group = 2131624760;
			
			// aapt resource value: 0x7f0e0339
			public const int action_remove = 2131624761;
			
			// aapt resource value: 0x7f0e033a
			public const int actionsListGroup = 2131624762;
			
			// aapt resource value: 0x7f0e033b
			public const int activeChannels = 2131624763;
			
			// aapt resource value: 0x7f0e033c
			public const int activity_control_panel_access_and_authorization_group = 2131624764;
			
			// aapt resource value: 0x7f0e033d
			public const int activity_control_panel_communication_stability_group = 2131624765;
			
			// aapt resource value: 0x7f0e033e
			public const int activity_control_panel_keypad_group = 2131624766;
			
			// aapt resource value: 0x7f0e033f
			public const int activity_control_panel_locks_group = 2131624767;
			
			// aapt resource value: 0x7f0e0340
			public const int activity_control_panel_loss_of_wireless_devices_group = 2131624768;
			
			// aapt resource value: 0x7f0e0341
			public const int activity_control_panel_output_chirp_group = 2131624769;
			
			// aapt resource value: 0x7f0e0342
			public const int activity_control_panel_photoserver_group = 2131624770;
			
			// aapt resource value: 0x7f0e0343
			public const int activity_new_configuration_advanced_eta2ss_title = 2131624771;
			
			// aapt resource value: 0x7f0e0344
			public const int activity_new_configuration_progress_container = 2131624772;
			
			// aapt resource value: 0x7f0e0345
			public const int activity_new_configuration_save_as_title = 2131624773;
			
			// aapt resource value: 0x7f0e0346
			public const int activity_new_configuration_title = 2131624774;
			
			// aapt resource value: 0x7f0e0347
			public const int activity_save_configuration_field_file_name = 2131624775;
			
			
			// aapt resource value: 0x7f0e0349
			public const int addActionButton = 2131624777;
			
			// aapt resource value: 0x7f0e034a
			public const int addAuthorizedNumberRecyclerView = 2131624778;
			
			// aapt resource value: 0x7f0e034b
			public const int addButton = 2131624779;
			
			// aapt resource value: 0x7f0e034c
			public const int addConnection = 2131624780;
			
			// aapt resource value: 0x7f0e034d
			public const int addConnectionMobilMiniAddImageView = 2131624781;
			
			// aapt resource value: 0x7f0e034e
			public const int addConnectionMobilMiniSettingsImageView = 2131624782;
			
			// aapt resource value: 0x7f0e034f
			public const int addConnectionMobileMiniProgLabel = 2131624783;
			
			// aapt resource value: 0x7f0e0350
			public const int addConnectionMobileOsmAddImageView = 2131624784;
			
			// aapt resource value: 0x7f0e0351
			public const int addConnectionMobileOsmServerLabel = 2131624785;
			
			// aapt resource value: 0x7f0e0352
			public const int addConnectionMobileOsmSettingsImageView = 2131624786;
			
			// aapt resource value: 0x7f0e0353
			public const int addDeviceToPartitionRecyclerView = 2131624787;
			
			// aapt resource value: 0x7f0e0354
			public const int add_partition_button = 2131624788;
			
			// aapt resource value: 0x7f0e0355
			public const int add_user_btn = 2131624789;
			
			// aapt resource value: 0x7f0e0356
			public const int addingmenuItem = 2131624790;
			
			// aapt resource value: 0x7f0e0357
			public const int additionInfo = 2131624791;
			
			// aapt resource value: 0x7f0e0358
			public const int additionalInfoLabel = 2131624792;
			
			// aapt resource value: 0x7f0e0359
			public const int additionalOptionsItemsList = 2131624793;
			
			// aapt resource value: 0x7f0e035a
			public const int additional_buttons = 2131624794;
			
			// aapt resource value: 0x7f0e035b
			public const int admin_empty_list_txt = 2131624795;
			
			// aapt resource value: 0x7f0e035c
			public const int admin_group = 2131624796;
			
			// aapt resource value: 0x7f0e035d
			public const int admin_txt = 2131624797;
			
			// aapt resource value: 0x7f0e035e
			public const int advancedContainer = 2131624798;
			
			// aapt resource value: 0x7f0e035f
			public const int advancedHeader = 2131624799;
			
			// aapt resource value: 0x7f0e0360
			public const int advanced_content_layout = 2131624800;
			
			// aapt resource value: 0x7f0e0361
			public const int advanced_down = 2131624801;
			
			// aapt resource value: 0x7f0e0362
			public const int advanced_options_group = 2131624802;
			
			// aapt resource value: 0x7f0e0363
			public const int advanced_options_layout = 2131624803;
			
			// aapt resource value: 0x7f0e0364
			public const int advanced_port_settings_rv = 2131624804;
			
			// aapt resource value: 0x7f0e0365
			public const int advanced_title_text_view = 2131624805;
			
			// aapt resource value: 0x7f0e0366
			public const int advanced_up = 2131624806;
			
			// aapt resource value: 0x7f0e0367
			public const int apply_required_on_device_title_text_view = 2131624807;
			
			// aapt resource value: 0x7f0e0368
			public const int armingInputName = 2131624808;
			
			// aapt resource value: 0x7f0e0369
			public const int arrowAdvancedDrawable = 2131624809;
			
			// aapt resource value: 0x7f0e036a
			public const int arrowDown = 2131624810;
			
			// aapt resource value: 0x7f0e036b
			public const int arrowUp = 2131624811;
			
			// aapt resource value: 0x7f0e036c
			public const int assign = 2131624812;
			
			// aapt resource value: 0x7f0e036d
			public const int attachedStatusMessagesHeader = 2131624813;
			
			// aapt resource value: 0x7f0e036e
			public const int authorizedPhoneNumbersHeader = 2131624814;
			
			// aapt resource value: 0x7f0e036f
			public const int authorizedPhoneNumbersPlusContainer = 2131624815;
			
			// aapt resource value: 0x7f0e0370
			public const int authorizedPhoneNumbersRecyclerView = 2131624816;
			
			// aapt resource value: 0x7f0e0371
			public const int autoScrollTextView = 2131624817;
			
			// aapt resource value: 0x7f0e0372
			public const int available_devices = 2131624818;
			
			// aapt resource value: 0x7f0e0373
			public const int available_devices_title = 2131624819;
			
			// aapt resource value: 0x7f0e0374
			public const int background = 2131624820;
			
			// aapt resource value: 0x7f0e0375
			public const int basicSettingsItemsList = 2131624821;
			
			// aapt resource value: 0x7f0e0376
			public const int basicSettingsLabel = 2131624822;
			
			// aapt resource value: 0x7f0e0377
			public const int basic_activities_man_menu_layout = 2131624823;
			
			// aapt resource value: 0x7f0e0378
			public const int basic_activities_standard_buttons = 2131624824;
			
			// aapt resource value: 0x7f0e0379
			public const int batteryTextView = 2131624825;
			
			// aapt resource value: 0x7f0e037a
			public const int btnStartMonitoring = 2131624826;
			
			// aapt resource value: 0x7f0e037b
			public const int btnStopMonitoring = 2131624827;
			
			// aapt resource value: 0x7f0e037c
			public const int btn_read_advanced = 2131624828;
			
			// aapt resource value: 0x7f0e037d
			public const int btn_read_data = 2131624829;
			
			// aapt resource value: 0x7f0e037e
			public const int btn_save_advanced = 2131624830;
			
			// aapt resource value: 0x7f0e037f
			public const int btn_save_data = 2131624831;
			
			// aapt resource value: 0x7f0e0380
			public const int bufferflush_rv = 2131624832;
			
			// aapt resource value: 0x7f0e0381
			public const int button = 2131624833;
			
			// aapt resource value: 0x7f0e0382
			public const int buttonAdd = 2131624834;
			
			// aapt resource value: 0x7f0e0383
			public const int buttonConfirm = 2131624835;
			
			// aapt resource value: 0x7f0e0384
			public const int buttonFunctionsList = 2131624836;
			
			// aapt resource value: 0x7f0e0385
			public const int cablingBtnText = 2131624837;
			
			// aapt resource value: 0x7f0e0386
			public const int cablingButton = 2131624838;
			
			// aapt resource value: 0x7f0e0387
			public const int cablingImage = 2131624839;
			
			// aapt resource value: 0x7f0e0388
			public const int cablingText = 2131624840;
			
			// aapt resource value: 0x7f0e0389
			public const int cancel = 2131624841;
			
			// aapt resource value: 0x7f0e038a
			public const int cancelButton = 2131624842;
			
			// aapt resource value: 0x7f0e038b
			public const int cancel_btn = 2131624843;
			
			// aapt resource value: 0x7f0e038c
			public const int cardImage = 2131624844;
			
			// aapt resource value: 0x7f0e038d
			public const int cardMain = 2131624845;
			
			// aapt resource value: 0x7f0e038e
			public const int cardZoneName = 2131624846;
			
			// aapt resource value: 0x7f0e038f
			public const int category = 2131624847;
			
			// aapt resource value: 0x7f0e0390
			public const int cbMonitorFiltering = 2131624848;
			
			// aapt resource value: 0x7f0e0391
			public const int cellularBackup = 2131624849;
			
			// aapt resource value: 0x7f0e0392
			public const int cellularPrimary = 2131624850;
			
			// aapt resource value: 0x7f0e0393
			public const int channels_rv = 2131624851;
			
			// aapt resource value: 0x7f0e0394
			public const int check_box = 2131624852;
			
			// aapt resource value: 0x7f0e0395
			public const int checkable_list_item_content = 2131624853;
			
			// aapt resource value: 0x7f0e0396
			public const int checkable_list_item_shadow = 2131624854;
			
			// aapt resource value: 0x7f0e0397
			public const int checkable_list_item_value = 2131624855;
			
			// aapt resource value: 0x7f0e0398
			public const int cl_transmitterSettings_AAA_header = 2131624856;
			
			// aapt resource value: 0x7f0e0399
			public const int cl_transmitterSettings_Locks_header = 2131624857;
			
			// aapt resource value: 0x7f0e039a
			public const int cl_transmitterSettings_communication_header = 2131624858;
			
			// aapt resource value: 0x7f0e039b
			public const int cl_transmittersSettings_MonitoringAndAdvanced_Events_header = 2131624859;
			
			// aapt resource value: 0x7f0e039c
			public const int clearButtonTextView = 2131624860;
			
			// aapt resource value: 0x7f0e039d
			public const int clearLogTextView = 2131624861;
			
			// aapt resource value: 0x7f0e039e
			public const int communicationStabilityGroup = 2131624862;
			
			// aapt resource value: 0x7f0e039f
			public const int configuration_file_date_text_view = 2131624863;
			
			// aapt resource value: 0x7f0e03a0
			public const int configuration_file_description_text_view = 2131624864;
			
			// aapt resource value: 0x7f0e03a1
			public const int configuration_file_image_view = 2131624865;
			
			// aapt resource value: 0x7f0e03a2
			public const int configuration_file_name_text_view = 2131624866;
			
			// aapt resource value: 0x7f0e03a3
			public const int configuration_files_recycler_view = 2131624867;
			
			// aapt resource value: 0x7f0e03a4
			public const int conn_info = 2131624868;
			
			// aapt resource value: 0x7f0e03a5
			public const int conn_name = 2131624869;
			
			// aapt resource value: 0x7f0e03a6
			public const int conn_port = 2131624870;
			
			// aapt resource value: 0x7f0e03a7
			public const int connect_button = 2131624871;
			
			// aapt resource value: 0x7f0e03a8
			public const int connectedDevices = 2131624872;
			
			// aapt resource value: 0x7f0e03a9
			public const int connectedDevicesTitleTextView = 2131624873;
			
			// aapt resource value: 0x7f0e03aa
			public const int connectedRecyclerView = 2131624874;
			
			// aapt resource value: 0x7f0e03ab
			public const int connectionChannelsHeaderExpanderText = 2131624875;
			
			// aapt resource value: 0x7f0e03ac
			public const int connectionGroup = 2131624876;
			
			// aapt resource value: 0x7f0e03ad
			public const int connectionTypes = 2131624877;
			
			// aapt resource value: 0x7f0e03ae
			public const int contactIdGroup = 2131624878;
			
			// aapt resource value: 0x7f0e03af
			public const int content_frame = 2131624879;
			
			// aapt resource value: 0x7f0e03b0
			public const int controlPanelDevicesContentFrame = 2131624880;
			
			// aapt resource value: 0x7f0e03b1
			public const int controlPanelDevicesWithZonesLabel = 2131624881;
			
			// aapt resource value: 0x7f0e03b2
			public const int controlPanelEventsContentFrame = 2131624882;
			
			// aapt resource value: 0x7f0e03b3
			public const int controlPanelEventsFiltersCloseButton = 2131624883;
			
			// aapt resource value: 0x7f0e03b4
			public const int controlPanelEventsFiltersDateEnd = 2131624884;
			
			// aapt resource value: 0x7f0e03b5
			public const int controlPanelEventsFiltersDateFilterLabel = 2131624885;
			
			// aapt resource value: 0x7f0e03b6
			public const int controlPanelEventsFiltersDateStart = 2131624886;
			
			// aapt resource value: 0x7f0e03b7
			public const int controlPanelEventsFiltersFilterByTypeOfEventLabel = 2131624887;
			
			// aapt resource value: 0x7f0e03b8
			public const int controlPanelEventsFiltersFilterLeft = 2131624888;
			
			// aapt resource value: 0x7f0e03b9
			public const int controlPanelEventsFiltersFromLabel = 2131624889;
			
			// aapt resource value: 0x7f0e03ba
			public const int controlPanelEventsFiltersOkButton = 2131624890;
			
			// aapt resource value: 0x7f0e03bb
			public const int controlPanelEventsFiltersRecyclerView = 2131624891;
			
			// aapt resource value: 0x7f0e03bc
			public const int controlPanelEventsFiltersTimeEnd = 2131624892;
			
			// aapt resource value: 0x7f0e03bd
			public const int controlPanelEventsFiltersTimeStart = 2131624893;
			
			// aapt resource value: 0x7f0e03be
			public const int controlPanelEventsFiltersToLabel = 2131624894;
			
			// aapt resource value: 0x7f0e03bf
			public const int controlPanelLogClearButtonLabel = 2131624895;
			
			// aapt resource value: 0x7f0e03c0
			public const int controlPanelLogSaveButtonLabel = 2131624896;
			
			// aapt resource value: 0x7f0e03c1
			public const int controlPanelLogSearchEditText = 2131624897;
			
			// aapt resource value: 0x7f0e03c2
			public const int controlPanelPartitionsLabel = 2131624898;
			
			// aapt resource value: 0x7f0e03c3
			public const int controlPanelStartMonitoringButton = 2131624899;
			
			// aapt resource value: 0x7f0e03c4
			public const int controlPanelStatusContentFrame = 2131624900;
			
			// aapt resource value: 0x7f0e03c5
			public const int controlPanelStopMonitoringButton = 2131624901;
			
			// aapt resource value: 0x7f0e03c6
			public const int controlPanelToolBar = 2131624902;
			
			// aapt resource value: 0x7f0e03c7
			public const int controlPanelWiredOutputsLabel = 2131624903;
			
			// aapt resource value: 0x7f0e03c8
			public const int control_panel_events_header_add = 2131624904;
			
			// aapt resource value: 0x7f0e03c9
			public const int control_panel_events_header_edit = 2131624905;
			
			// aapt resource value: 0x7f0e03ca
			public const int control_panel_events_header_edit_operations_name = 2131624906;
			
			// aapt resource value: 0x7f0e03cb
			public const int control_panel_events_header_operations_name = 2131624907;
			
			// aapt resource value: 0x7f0e03cc
			public const int csv_transmitterFirmwareText = 2131624908;
			
			// aapt resource value: 0x7f0e03cd
			public const int csv_transmitterHardwareText = 2131624909;
			
			// aapt resource value: 0x7f0e03ce
			public const int csv_transmitterLocksText = 2131624910;
			
			// aapt resource value: 0x7f0e03cf
			public const int csv_transmitterModelText = 2131624911;
			
			// aapt resource value: 0x7f0e03d0
			public const int csv_transmitterPartitionsText = 2131624912;
			
			// aapt resource value: 0x7f0e03d1
			public const int csv_transmitterSerialNumberText = 2131624913;
			
			// aapt resource value: 0x7f0e03d2
			public const int csv_transmitterWiredInputsText = 2131624914;
			
			// aapt resource value: 0x7f0e03d3
			public const int csv_transmitterWiredOutputsText = 2131624915;
			
			// aapt resource value: 0x7f0e03d4
			public const int dateFilteringTextView = 2131624916;
			
			// aapt resource value: 0x7f0e03d5
			public const int dateTextView = 2131624917;
			
			// aapt resource value: 0x7f0e03d6
			public const int days_of_week = 2131624918;
			
			// aapt resource value: 0x7f0e03d7
			public const int delete = 2131624919;
			
			// aapt resource value: 0x7f0e03d8
			public const int detectButton = 2131624920;
			
			// aapt resource value: 0x7f0e03d9
			public const int detectors = 2131624921;
			
			// aapt resource value: 0x7f0e03da
			public const int detectorsPircam = 2131624922;
			
			// aapt resource value: 0x7f0e03db
			public const int deviceClassTextView = 2131624923;
			
			// aapt resource value: 0x7f0e03dc
			public const int deviceLineGroup = 2131624924;
			
			// aapt resource value: 0x7f0e03dd
			public const int device_class = 2131624925;
			
			// aapt resource value: 0x7f0e03de
			public const int devicesAndZonesLayout = 2131624926;
			
			// aapt resource value: 0x7f0e03df
			public const int devicesAndZonesList = 2131624927;
			
			// aapt resource value: 0x7f0e03e0
			public const int devicesAndZonesListEmptyText = 2131624928;
			
			// aapt resource value: 0x7f0e03e1
			public const int devices_fragment_container = 2131624929;
			
			// aapt resource value: 0x7f0e03e2
			public const int devices_title = 2131624930;
			
			// aapt resource value: 0x7f0e03e3
			public const int displayName = 2131624931;
			
			// aapt resource value: 0x7f0e03e4
			public const int display_mode = 2131624932;
			
			// aapt resource value: 0x7f0e03e5
			public const int display_name = 2131624933;
			
			// aapt resource value: 0x7f0e03e6
			public const int displayedNumber = 2131624934;
			
			// aapt resource value: 0x7f0e03e7
			public const int drawer_title_one = 2131624935;
			
			// aapt resource value: 0x7f0e03e8
			public const int drawer_title_two = 2131624936;
			
			// aapt resource value: 0x7f0e03e9
			public const int dtmf_numbers_tv = 2131624937;
			
			// aapt resource value: 0x7f0e03ea
			public const int editGroup = 2131624938;
			
			// aapt resource value: 0x7f0e03eb
			public const int editLayout = 2131624939;
			
			// aapt resource value: 0x7f0e03ec
			public const int editText = 2131624940;
			
			// aapt resource value: 0x7f0e03ed
			public const int editTextView = 2131624941;
			
			// aapt resource value: 0x7f0e03ee
			public const int element = 2131624942;
			
			// aapt resource value: 0x7f0e03ef
			public const int elements = 2131624943;
			
			// aapt resource value: 0x7f0e03f0
			public const int emptyActionDevices = 2131624944;
			
			// aapt resource value: 0x7f0e03f1
			public const int emptyActionList = 2131624945;
			
			// aapt resource value: 0x7f0e03f2
			public const int emptyActions = 2131624946;
			
			// aapt resource value: 0x7f0e03f3
			public const int emptyConnectionsChannelsSubtitle = 2131624947;
			
			// aapt resource value: 0x7f0e03f4
			public const int emptyConnectionsChannelsTitle = 2131624948;
			
			// aapt resource value: 0x7f0e03f5
			public const int emptyList = 2131624949;
			
			// aapt resource value: 0x7f0e03f6
			public const int emptyListText = 2131624950;
			
			// aapt resource value: 0x7f0e03f7
			public const int emptyListTextView = 2131624951;
			
			// aapt resource value: 0x7f0e03f8
			public const int emptyTriggers = 2131624952;
			
			// aapt resource value: 0x7f0e03f9
			public const int empty_actions = 2131624953;
			
			// aapt resource value: 0x7f0e03fa
			public const int empty_list = 2131624954;
			
			// aapt resource value: 0x7f0e03fb
			public const int empty_list_label = 2131624955;
			
			// aapt resource value: 0x7f0e03fc
			public const int empty_list_text_view = 2131624956;
			
			// aapt resource value: 0x7f0e03fd
			public const int empty_smart_devices = 2131624957;
			
			// aapt resource value: 0x7f0e03fe
			public const int empty_timetables = 2131624958;
			
			// aapt resource value: 0x7f0e03ff
			public const int encryptionKeyEdit = 2131624959;
			
			// aapt resource value: 0x7f0e0400
			public const int endDateTextView = 2131624960;
			
			// aapt resource value: 0x7f0e0401
			public const int estateServiceLogEventsRecyclerView = 2131624961;
			
			// aapt resource value: 0x7f0e0402
			public const int ethernetBackup = 2131624962;
			
			// aapt resource value: 0x7f0e0403
			public const int ethernetPrimary = 2131624963;
			
			// aapt resource value: 0x7f0e0404
			public const int event_control_title = 2131624964;
			
			// aapt resource value: 0x7f0e0405
			public const int event_title_tv = 2131624965;
			
			// aapt resource value: 0x7f0e0406
			public const int eventsGroup = 2131624966;
			
			// aapt resource value: 0x7f0e0407
			public const int eventsHeader = 2131624967;
			
			// aapt resource value: 0x7f0e0408
			public const int events_history_list_title_text_view = 2131624968;
			
			// aapt resource value: 0x7f0e0409
			public const int events_rv = 2131624969;
			
			// aapt resource value: 0x7f0e040a
			public const int executering_actions = 2131624970;
			
			// aapt resource value: 0x7f0e040b
			public const int expandDown = 2131624971;
			
			// aapt resource value: 0x7f0e040c
			public const int expandUp = 2131624972;
			
			// aapt resource value: 0x7f0e040d
			public const int expanderIconLayout = 2131624973;
			
			// aapt resource value: 0x7f0e040e
			public const int expander_layout = 2131624974;
			
			// aapt resource value: 0x7f0e040f
			public const int fileList = 2131624975;
			
			// aapt resource value: 0x7f0e0410
			public const int filterDateEndTextView = 2131624976;
			
			// aapt resource value: 0x7f0e0411
			public const int filterDateLinearLayout = 2131624977;
			
			// aapt resource value: 0x7f0e0412
			public const int filterDateStartTextView = 2131624978;
			
			// aapt resource value: 0x7f0e0413
			public const int filterTimeEndTextView = 2131624979;
			
			// aapt resource value: 0x7f0e0414
			public const int filterTimeStartTextView = 2131624980;
			
			// aapt resource value: 0x7f0e0415
			public const int filterTypesLinearLayout = 2131624981;
			
			// aapt resource value: 0x7f0e0416
			public const int firmware = 2131624982;
			
			// aapt resource value: 0x7f0e0417
			public const int firmwareLabelTextView = 2131624983;
			
			// aapt resource value: 0x7f0e0418
			public const int firmwareTextView = 2131624984;
			
			// aapt resource value: 0x7f0e0419
			public const int firmware_update_list_title_text_view = 2131624985;
			
			// aapt resource value: 0x7f0e041a
			public const int fragment_navigation = 2131624986;
			
			// aapt resource value: 0x7f0e041b
			public const int fragment_new_configuration_control_panel_list = 2131624987;
			
			// aapt resource value: 0x7f0e041c
			public const int fragment_new_configuration_control_panel_title = 2131624988;
			
			// aapt resource value: 0x7f0e041d
			public const int fragment_new_configuration_transmitters_list = 2131624989;
			
			// aapt resource value: 0x7f0e041e
			public const int fragment_new_configuration_transmitters_title = 2131624990;
			
			// aapt resource value: 0x7f0e041f
			public const int fragment_partitions_list = 2131624991;
			
			// aapt resource value: 0x7f0e0420
			public const int fragment_partitions_none = 2131624992;
			
			// aapt resource value: 0x7f0e0421
			public const int generalOptionsGroup = 2131624993;
			
			// aapt resource value: 0x7f0e0422
			public const int generalOptionsList = 2131624994;
			
			// aapt resource value: 0x7f0e0423
			public const int general_options_group = 2131624995;
			
			// aapt resource value: 0x7f0e0424
			public const int groupSelectingButtonsLayout = 2131624996;
			
			// aapt resource value: 0x7f0e0425
			public const int groupTextView = 2131624997;
			
			// aapt resource value: 0x7f0e0426
			public const int group_items = 2131624998;
			
			// aapt resource value: 0x7f0e0427
			public const int group_state_of_smart_devices = 2131624999;
			
			// aapt resource value: 0x7f0e0428
			public const int group_timetables = 2131625000;
			
			// aapt resource value: 0x7f0e0429
			public const int hardware = 2131625001;
			
			// aapt resource value: 0x7f0e042a
			public const int hardwareLabelTextView = 2131625002;
			
			// aapt resource value: 0x7f0e042b
			public const int hardwareTextView = 2131625003;
			
			// aapt resource value: 0x7f0e042c
			public const int highlight_summary_progressBar = 2131625004;
			
			// aapt resource value: 0x7f0e042d
			public const int highlight_summary_text_tv_title = 2131625005;
			
			// aapt resource value: 0x7f0e042e
			public const int highlight_summary_text_tv_value = 2131625006;
			
			// aapt resource value: 0x7f0e042f
			public const int id_label = 2131625007;
			
			// aapt resource value: 0x7f0e0430
			public const int imageView_edit = 2131625008;
			
			// aapt resource value: 0x7f0e0431
			public const int image_arrow_collapsed = 2131625009;
			
			// aapt resource value: 0x7f0e0432
			public const int image_arrow_expanded = 2131625010;
			
			// aapt resource value: 0x7f0e0433
			public const int image_input = 2131625011;
			
			// aapt resource value: 0x7f0e0434
			public const int img = 2131625012;
			
			// aapt resource value: 0x7f0e0435
			public const int import = 2131625013;
			
			// aapt resource value: 0x7f0e0436
			public const int infoButton = 2131625014;
			
			// aapt resource value: 0x7f0e0437
			public const int infoTextView = 2131625015;
			
			// aapt resource value: 0x7f0e0438
			public const int infoViewImage = 2131625016;
			
			// aapt resource value: 0x7f0e0439
			public const int info_menu_item = 2131625017;
			
			// aapt resource value: 0x7f0e043a
			public const int inline_numeric_text_view = 2131625018;
			
			// aapt resource value: 0x7f0e043b
			public const int inline_numeric_value = 2131625019;
			
			// aapt resource value: 0x7f0e043c
			public const int inline_text_input_edit_text = 2131625020;
			
			// aapt resource value: 0x7f0e043d
			public const int input_add_smart_home_scene = 2131625021;
			
			// aapt resource value: 0x7f0e043e
			public const int input_indicator = 2131625022;
			
			// aapt resource value: 0x7f0e043f
			public const int inputs_outputs = 2131625023;
			
			// aapt resource value: 0x7f0e0440
			public const int interlockinList = 2131625024;
			
			// aapt resource value: 0x7f0e0441
			public const int invalidTextView = 2131625025;
			
			// aapt resource value: 0x7f0e0442
			public const int isDefault = 2131625026;
			
			// aapt resource value: 0x7f0e0443
			public const int itemImage = 2131625027;
			
			// aapt resource value: 0x7f0e0444
			public const int itemTriggers = 2131625028;
			
			// aapt resource value: 0x7f0e0445
			public const int item_check = 2131625029;
			
			// aapt resource value: 0x7f0e0446
			public const int item_info = 2131625030;
			
			// aapt resource value: 0x7f0e0447
			public const int item_migration = 2131625031;
			
			// aapt resource value: 0x7f0e0448
			public const int item_remove = 2131625032;
			
			// aapt resource value: 0x7f0e0449
			public const int item_save = 2131625033;
			
			// aapt resource value: 0x7f0e044a
			public const int item_share = 2131625034;
			
			// aapt resource value: 0x7f0e044b
			public const int item_text = 2131625035;
			
			// aapt resource value: 0x7f0e044c
			public const int item_text_invalid = 2131625036;
			
			// aapt resource value: 0x7f0e044d
			public const int iv_summaryLogo = 2131625037;
			
			// aapt resource value: 0x7f0e044e
			public const int keypads = 2131625038;
			
			// aapt resource value: 0x7f0e044f
			public const int label = 2131625039;
			
			// aapt resource value: 0x7f0e0450
			public const int label1 = 2131625040;
			
			// aapt resource value: 0x7f0e0451
			public const int lblDeviceSerialNumber = 2131625041;
			
			// aapt resource value: 0x7f0e0452
			public const int lblMonitorEventType = 2131625042;
			
			// aapt resource value: 0x7f0e0453
			public const int lblName = 2131625043;
			
			// aapt resource value: 0x7f0e0454
			public const int lblOutputZone = 2131625044;
			
			// aapt resource value: 0x7f0e0455
			public const int lblStatus = 2131625045;
			
			// aapt resource value: 0x7f0e0456
			public const int lblZoneInfo = 2131625046;
			
			// aapt resource value: 0x7f0e0457
			public const int limitsHeader = 2131625047;
			
			// aapt resource value: 0x7f0e0458
			public const int linkControlGroup = 2131625048;
			
			// aapt resource value: 0x7f0e0459
			public const int list = 2131625049;
			
			// aapt resource value: 0x7f0e045a
			public const int listItemLayout = 2131625050;
			
			// aapt resource value: 0x7f0e045b
			public const int list_item_layout = 2131625051;
			
			// aapt resource value: 0x7f0e045c
			public const int list_recycler_view = 2131625052;
			
			// aapt resource value: 0x7f0e045d
			public const int ll_transmitterBackupEthernet = 2131625053;
			
			// aapt resource value: 0x7f0e045e
			public const int llv_backupSmsMode = 2131625054;
			
			// aapt resource value: 0x7f0e045f
			public const int llv_primarySmsMode = 2131625055;
			
			// aapt resource value: 0x7f0e0460
			public const int llv_transmitterBackupCellular = 2131625056;
			
			// aapt resource value: 0x7f0e0461
			public const int llv_transmitterPrimaryCellular = 2131625057;
			
			// aapt resource value: 0x7f0e0462
			public const int llv_transmitterPrimaryEthernet = 2131625058;
			
			// aapt resource value: 0x7f0e0463
			public const int loadingFull = 2131625059;
			
			// aapt resource value: 0x7f0e0464
			public const int loadingLayout = 2131625060;
			
			// aapt resource value: 0x7f0e0465
			public const int loading_layout = 2131625061;
			
			// aapt resource value: 0x7f0e0466
			public const int locks = 2131625062;
			
			// aapt resource value: 0x7f0e0467
			public const int logEventsRecyclerView = 2131625063;
			
			// aapt resource value: 0x7f0e0468
			public const int log_fragment_container = 2131625064;
			
			// aapt resource value: 0x7f0e0469
			public const int logo = 2131625065;
			
			// aapt resource value: 0x7f0e046a
			public const int mainLayout = 2131625066;
			
			// aapt resource value: 0x7f0e046b
			public const int mainViewLayout = 2131625067;
			
			// aapt resource value: 0x7f0e046c
			public const int main_frame = 2131625068;
			
			// aapt resource value: 0x7f0e046d
			public const int main_frame_content = 2131625069;
			
			// aapt resource value: 0x7f0e046e
			public const int main_layout = 2131625070;
			
			// aapt resource value: 0x7f0e046f
			public const int manufacturer = 2131625071;
			
			// aapt resource value: 0x7f0e0470
			public const int manufacturerTextView = 2131625072;
			
			// aapt resource value: 0x7f0e0471
			public const int menuDainamicLayout = 2131625073;
			
			// aapt resource value: 0x7f0e0472
			public const int menu_add = 2131625074;
			
			// aapt resource value: 0x7f0e0473
			public const int menu_icon_back = 2131625075;
			
			// aapt resource value: 0x7f0e0474
			public const int menu_remove = 2131625076;
			
			// aapt resource value: 0x7f0e0475
			public const int migration_menu_item = 2131625077;
			
			// aapt resource value: 0x7f0e0476
			public const int model = 2131625078;
			
			// aapt resource value: 0x7f0e0477
			public const int model_list_parent = 2131625079;
			
			// aapt resource value: 0x7f0e0478
			public const int modules = 2131625080;
			
			// aapt resource value: 0x7f0e0479
			public const int monitorFilteringRecyclerView = 2131625081;
			
			// aapt resource value: 0x7f0e047a
			public const int monitorStart = 2131625082;
			
			// aapt resource value: 0x7f0e047b
			public const int monitoringEventsTextView = 2131625083;
			
			// aapt resource value: 0x7f0e047c
			public const int more = 2131625084;
			
			// aapt resource value: 0x7f0e047d
			public const int move = 2131625085;
			
			// aapt resource value: 0x7f0e047e
			public const int mytoolbar = 2131625086;
			
			// aapt resource value: 0x7f0e047f
			public const int name_edit_text = 2131625087;
			
			// aapt resource value: 0x7f0e0480
			public const int name_title_text_view = 2131625088;
			
			// aapt resource value: 0x7f0e0481
			public const int namesSecurityGroup = 2131625089;
			
			// aapt resource value: 0x7f0e0482
			public const int nav_header = 2131625090;
			
			// aapt resource value: 0x7f0e0483
			public const int nav_host_fragment = 2131625091;
			
			// aapt resource value: 0x7f0e0484
			public const int nav_recycler_view_configurations_menu = 2131625092;
			
			// aapt resource value: 0x7f0e0485
			public const int nav_recycler_view_menu = 2131625093;
			
			// aapt resource value: 0x7f0e0486
			public const int nav_right_recycler_view_menu = 2131625094;
			
			// aapt resource value: 0x7f0e0487
			public const int nav_view = 2131625095;
			
			// aapt resource value: 0x7f0e0488
			public const int networkParametersGroup = 2131625096;
			
			// aapt resource value: 0x7f0e0489
			public const int nextButton = 2131625097;
			
			// aapt resource value: 0x7f0e048a
			public const int noResults = 2131625098;
			
			// aapt resource value: 0x7f0e048b
			public const int nodeNumberTextView = 2131625099;
			
			// aapt resource value: 0x7f0e048c
			public const int node_number = 2131625100;
			
			// aapt resource value: 0x7f0e048d
			public const int okButton = 2131625101;
			
			// aapt resource value: 0x7f0e048e
			public const int onBoardStatementForwards = 2131625102;
			
			// aapt resource value: 0x7f0e048f
			public const int openTextView = 2131625103;
			
			// aapt resource value: 0x7f0e0490
			public const int optionsEmptyList = 2131625104;
			
			// aapt resource value: 0x7f0e0491
			public const int optionsHeader = 2131625105;
			
			// aapt resource value: 0x7f0e0492
			public const int outputBtnText = 2131625106;
			
			// aapt resource value: 0x7f0e0493
			public const int outputButton = 2131625107;
			
			// aapt resource value: 0x7f0e0494
			public const int outputImage = 2131625108;
			
			// aapt resource value: 0x7f0e0495
			public const int outputRecyclerView = 2131625109;
			
			// aapt resource value: 0x7f0e0496
			public const int outputText = 2131625110;
			
			// aapt resource value: 0x7f0e0497
			public const int pair_device = 2131625111;
			
			// aapt resource value: 0x7f0e0498
			public const int parametersHeaderTextView = 2131625112;
			
			// aapt resource value: 0x7f0e0499
			public const int parametersLinearLayout = 2131625113;
			
			// aapt resource value: 0x7f0e049a
			public const int parametersRecyclerView = 2131625114;
			
			// aapt resource value: 0x7f0e049b
			public const int parameters_group = 2131625115;
			
			// aapt resource value: 0x7f0e049c
			public const int partitionInfo = 2131625116;
			
			// aapt resource value: 0x7f0e049d
			public const int partition_container = 2131625117;
			
			// aapt resource value: 0x7f0e049e
			public const int partition_info = 2131625118;
			
			// aapt resource value: 0x7f0e049f
			public const int partitions = 2131625119;
			
			// aapt resource value: 0x7f0e04a0
			public const int partitionsList = 2131625120;
			
			// aapt resource value: 0x7f0e04a1
			public const int partitionsListEmptyText = 2131625121;
			
			// aapt resource value: 0x7f0e04a2
			public const int partitionsRecyclerView = 2131625122;
			
			// aapt resource value: 0x7f0e04a3
			public const int passwordInputTextView = 2131625123;
			
			// aapt resource value: 0x7f0e04a4
			public const int phoneNumberGroup = 2131625124;
			
			// aapt resource value: 0x7f0e04a5
			public const int phoneNumber_rv = 2131625125;
			
			// aapt resource value: 0x7f0e04a6
			public const int phone_line_tv = 2131625126;
			
			// aapt resource value: 0x7f0e04a7
			public const int playButtonTextView = 2131625127;
			
			// aapt resource value: 0x7f0e04a8
			public const int playTextView = 2131625128;
			
			// aapt resource value: 0x7f0e04a9
			public const int prefix_image = 2131625129;
			
			// aapt resource value: 0x7f0e04aa
			public const int productIDTextView = 2131625130;
			
			// aapt resource value: 0x7f0e04ab
			public const int productTypeIDTextView = 2131625131;
			
			// aapt resource value: 0x7f0e04ac
			public const int product_id = 2131625132;
			
			// aapt resource value: 0x7f0e04ad
			public const int product_type_id = 2131625133;
			
			// aapt resource value: 0x7f0e04ae
			public const int progress = 2131625134;
			
			// aapt resource value: 0x7f0e04af
			public const int progress1 = 2131625135;
			
			// aapt resource value: 0x7f0e04b0
			public const int progress2 = 2131625136;
			
			// aapt resource value: 0x7f0e04b1
			public const int progress3 = 2131625137;
			
			// aapt resource value: 0x7f0e04b2
			public const int progress4 = 2131625138;
			
			// aapt resource value: 0x7f0e04b3
			public const int progress5 = 2131625139;
			
			// aapt resource value: 0x7f0e04b4
			public const int progressBar = 2131625140;
			
			// aapt resource value: 0x7f0e04b5
			public const int pstnTextView = 2131625141;
			
			// aapt resource value: 0x7f0e04b6
			public const int radioButton = 2131625142;
			
			// aapt resource value: 0x7f0e04b7
			public const int radio_button = 2131625143;
			
			// aapt resource value: 0x7f0e04b8
			public const int readrx = 2131625144;
			
			// aapt resource value: 0x7f0e04b9
			public const int recycler2 = 2131625145;
			
			// aapt resource value: 0x7f0e04ba
			public const int recyclerView = 2131625146;
			
			// aapt resource value: 0x7f0e04bb
			public const int recycler_partitions = 2131625147;
			
			// aapt resource value: 0x7f0e04bc
			public const int refresh = 2131625148;
			
			// aapt resource value: 0x7f0e04bd
			public const int relativelayoutView = 2131625149;
			
			// aapt resource value: 0x7f0e04be
			public const int remoteControllers = 2131625150;
			
			// aapt resource value: 0x7f0e04bf
			public const int remove = 2131625151;
			
			// aapt resource value: 0x7f0e04c0
			public const int removeButton = 2131625152;
			
			// aapt resource value: 0x7f0e04c1
			public const int remove_partition_menu_item = 2131625153;
			
			// aapt resource value: 0x7f0e04c2
			public const int reportIssue = 2131625154;
			
			// aapt resource value: 0x7f0e04c3
			public const int reset_module = 2131625155;
			
			// aapt resource value: 0x7f0e04c4
			public const int responseTypeInfo = 2131625156;
			
			// aapt resource value: 0x7f0e04c5
			public const int response_type = 2131625157;
			
			// aapt resource value: 0x7f0e04c6
			public const int right_content = 2131625158;
			
			// aapt resource value: 0x7f0e04c7
			public const int root = 2131625159;
			
			// aapt resource value: 0x7f0e04c8
			public const int root_layout = 2131625160;
			
			// aapt resource value: 0x7f0e04c9
			public const int ruleList = 2131625161;
			
			// aapt resource value: 0x7f0e04ca
			public const int run = 2131625162;
			
			// aapt resource value: 0x7f0e04cb
			public const int save = 2131625163;
			
			// aapt resource value: 0x7f0e04cc
			public const int saveButtonTextView = 2131625164;
			
			// aapt resource value: 0x7f0e04cd
			public const int saveTextView = 2131625165;
			
			// aapt resource value: 0x7f0e04ce
			public const int save_item_menu_button = 2131625166;
			
			// aapt resource value: 0x7f0e04cf
			public const int saverx = 2131625167;
			
			// aapt resource value: 0x7f0e04d0
			public const int scanQrAddZoneOrDeviceDialogMenuItem = 2131625168;
			
			// aapt resource value: 0x7f0e04d1
			public const int scene_group = 2131625169;
			
			// aapt resource value: 0x7f0e04d2
			public const int searchEditText = 2131625170;
			
			// aapt resource value: 0x7f0e04d3
			public const int search_icon_back = 2131625171;
			
			// aapt resource value: 0x7f0e04d4
			public const int searchbar = 2131625172;
			
			// aapt resource value: 0x7f0e04d5
			public const int searchedElementList = 2131625173;
			
			// aapt resource value: 0x7f0e04d6
			public const int secondToolbarButtonLabel = 2131625174;
			
			// aapt resource value: 0x7f0e04d7
			public const int securityHeader = 2131625175;
			
			// aapt resource value: 0x7f0e04d8
			public const int select_all = 2131625176;
			
			// aapt resource value: 0x7f0e04d9
			public const int select_all_button = 2131625177;
			
			// aapt resource value: 0x7f0e04da
			public const int selectingButtons = 2131625178;
			
			// aapt resource value: 0x7f0e04db
			public const int selectingButtonsLayout = 2131625179;
			
			// aapt resource value: 0x7f0e04dc
			public const int selecting_buttons = 2131625180;
			
			// aapt resource value: 0x7f0e04dd
			public const int selecting_buttons_layout = 2131625181;
			
			// aapt resource value: 0x7f0e04de
			public const int send = 2131625182;
			
			// aapt resource value: 0x7f0e04df
			public const int sendWithAllTestsGroup = 2131625183;
			
			// aapt resource value: 0x7f0e04e0
			public const int sendWithEventsGroup = 2131625184;
			
			// aapt resource value: 0x7f0e04e1
			public const int serialNumber = 2131625185;
			
			// aapt resource value: 0x7f0e04e2
			public const int serialNumberInlineGroup = 2131625186;
			
			// aapt resource value: 0x7f0e04e3
			public const int serialNumberLabelTextView = 2131625187;
			
			// aapt resource value: 0x7f0e04e4
			public const int serialNumberTextView = 2131625188;
			
			// aapt resource value: 0x7f0e04e5
			public const int serial_port_rv = 2131625189;
			
			// aapt resource value: 0x7f0e04e6
			public const int serverGroup = 2131625190;
			
			// aapt resource value: 0x7f0e04e7
			public const int serverTextView = 2131625191;
			
			// aapt resource value: 0x7f0e04e8
			public const int server_title = 2131625192;
			
			// aapt resource value: 0x7f0e04e9
			public const int serversGroup = 2131625193;
			
			// aapt resource value: 0x7f0e04ea
			public const int shadow = 2131625194;
			
			// aapt resource value: 0x7f0e04eb
			public const int share = 2131625195;
			
			// aapt resource value: 0x7f0e04ec
			public const int shareButton = 2131625196;
			
			// aapt resource value: 0x7f0e04ed
			public const int share_item_menu_button = 2131625197;
			
			// aapt resource value: 0x7f0e04ee
			public const int share_item_menu_button_layout = 2131625198;
			
			// aapt resource value: 0x7f0e04ef
			public const int signalTextView = 2131625199;
			
			// aapt resource value: 0x7f0e04f0
			public const int sirens = 2131625200;
			
			// aapt resource value: 0x7f0e04f1
			public const int slider = 2131625201;
			
			// aapt resource value: 0x7f0e04f2
			public const int smallToolbarButtonsLayout = 2131625202;
			
			// aapt resource value: 0x7f0e04f3
			public const int smallToolbarLargeButtonLabel = 2131625203;
			
			// aapt resource value: 0x7f0e04f4
			public const int smartDevices = 2131625204;
			
			// aapt resource value: 0x7f0e04f5
			public const int smartTags = 2131625205;
			
			// aapt resource value: 0x7f0e04f6
			public const int smart_device_empty_list = 2131625206;
			
			// aapt resource value: 0x7f0e04f7
			public const int smart_devices_list = 2131625207;
			
			// aapt resource value: 0x7f0e04f8
			public const int smart_home_scene_view = 2131625208;
			
			// aapt resource value: 0x7f0e04f9
			public const int smart_home_tabs = 2131625209;
			
			// aapt resource value: 0x7f0e04fa
			public const int smsForwardsEmptyList = 2131625210;
			
			// aapt resource value: 0x7f0e04fb
			public const int smsForwardsHeader = 2131625211;
			
			// aapt resource value: 0x7f0e04fc
			public const int smsForwardsPlusContainer = 2131625212;
			
			// aapt resource value: 0x7f0e04fd
			public const int smsForwardsRecyclerView = 2131625213;
			
			// aapt resource value: 0x7f0e04fe
			public const int smsMessageGroup = 2131625214;
			
			// aapt resource value: 0x7f0e04ff
			public const int smsMessageRecyclerView = 2131625215;
			
			// aapt resource value: 0x7f0e0500
			public const int smsMessagesCustomEmptyList = 2131625216;
			
			// aapt resource value: 0x7f0e0501
			public const int smsMessagesCustomHeader = 2131625217;
			
			// aapt resource value: 0x7f0e0502
			public const int smsMessagesCustomPlusContainer = 2131625218;
			
			// aapt resource value: 0x7f0e0503
			public const int smsMessagesCustomRecyclerView = 2131625219;
			
			// aapt resource value: 0x7f0e0504
			public const int smsModeBackup = 2131625220;
			
			// aapt resource value: 0x7f0e0505
			public const int smsModePrimary = 2131625221;
			
			// aapt resource value: 0x7f0e0506
			public const int smsNotificationsEmptyList = 2131625222;
			
			// aapt resource value: 0x7f0e0507
			public const int smsNotificationsHeader = 2131625223;
			
			// aapt resource value: 0x7f0e0508
			public const int smsNotificationsRecyclerView = 2131625224;
			
			// aapt resource value: 0x7f0e0509
			public const int standardButtonLayout = 2131625225;
			
			// aapt resource value: 0x7f0e050a
			public const int standardButtons = 2131625226;
			
			// aapt resource value: 0x7f0e050b
			public const int standard_buttons = 2131625227;
			
			// aapt resource value: 0x7f0e050c
			public const int standard_buttons_layout = 2131625228;
			
			// aapt resource value: 0x7f0e050d
			public const int startDateTextView = 2131625229;
			
			// aapt resource value: 0x7f0e050e
			public const int startLabelTextView = 2131625230;
			
			// aapt resource value: 0x7f0e050f
			public const int start_monitor_button = 2131625231;
			
			// aapt resource value: 0x7f0e0510
			public const int state_of_smart_devices_header_add = 2131625232;
			
			// aapt resource value: 0x7f0e0511
			public const int state_of_smart_devices_header_edit = 2131625233;
			
			// aapt resource value: 0x7f0e0512
			public const int state_of_smart_devices_header_edit_operations_name = 2131625234;
			
			// aapt resource value: 0x7f0e0513
			public const int state_of_smart_devices_header_operations_name = 2131625235;
			
			// aapt resource value: 0x7f0e0514
			public const int statusMessagesHeader = 2131625236;
			
			// aapt resource value: 0x7f0e0515
			public const int statusOptionsRecyclerView = 2131625237;
			
			// aapt resource value: 0x7f0e0516
			public const int status_fragment_container = 2131625238;
			
			// aapt resource value: 0x7f0e0517
			public const int status_options_group = 2131625239;
			
			// aapt resource value: 0x7f0e0518
			public const int stopLabelTextView = 2131625240;
			
			// aapt resource value: 0x7f0e0519
			public const int stop_button = 2131625241;
			
			// aapt resource value: 0x7f0e051a
			public const int subRecycler = 2131625242;
			
			// aapt resource value: 0x7f0e051b
			public const int subRecyclerView = 2131625243;
			
			// aapt resource value: 0x7f0e051c
			public const int sub_items_recycler_view = 2131625244;
			
			// aapt resource value: 0x7f0e051d
			public const int supportPhoneLabel = 2131625245;
			
			// aapt resource value: 0x7f0e051e
			public const int supportPhoneNumber = 2131625246;
			
			// aapt resource value: 0x7f0e051f
			public const int switchCompat = 2131625247;
			
			// aapt resource value: 0x7f0e0520
			public const int switchLayout = 2131625248;
			
			// aapt resource value: 0x7f0e0521
			public const int tabLayout = 2131625249;
			
			// aapt resource value: 0x7f0e0522
			public const int tab_layout = 2131625250;
			
			// aapt resource value: 0x7f0e0523
			public const int tabs = 2131625251;
			
			// aapt resource value: 0x7f0e0524
			public const int technicalInformationTextView = 2131625252;
			
			// aapt resource value: 0x7f0e0525
			public const int technical_information = 2131625253;
			
			// aapt resource value: 0x7f0e0526
			public const int textEvents = 2131625254;
			
			// aapt resource value: 0x7f0e0527
			public const int textTextView = 2131625255;
			
			// aapt resource value: 0x7f0e0528
			public const int textTitle = 2131625256;
			
			// aapt resource value: 0x7f0e0529
			public const int textView1 = 2131625257;
			
			// aapt resource value: 0x7f0e052a
			public const int text_2 = 2131625258;
			
			// aapt resource value: 0x7f0e052b
			public const int text_arming_parition = 2131625259;
			
			// aapt resource value: 0x7f0e052c
			public const int text_input_name = 2131625260;
			
			// aapt resource value: 0x7f0e052d
			public const int text_mode = 2131625261;
			
			// aapt resource value: 0x7f0e052e
			public const int text_response_type = 2131625262;
			
			// aapt resource value: 0x7f0e052f
			public const int text_type = 2131625263;
			
			// aapt resource value: 0x7f0e0530
			public const int text_view = 2131625264;
			
			// aapt resource value: 0x7f0e0531
			public const int text_wireless_device_type = 2131625265;
			
			// aapt resource value: 0x7f0e0532
			public const int textfield_note = 2131625266;
			
			// aapt resource value: 0x7f0e0533
			public const int thermostat_status_options_group = 2131625267;
			
			// aapt resource value: 0x7f0e0534
			public const int timeTextView = 2131625268;
			
			// aapt resource value: 0x7f0e0535
			public const int timetables_header = 2131625269;
			
			// aapt resource value: 0x7f0e0536
			public const int timetables_header_add = 2131625270;
			
			// aapt resource value: 0x7f0e0537
			public const int timetables_header_edit = 2131625271;
			
			// aapt resource value: 0x7f0e0538
			public const int timetables_header_operations_name = 2131625272;
			
			// aapt resource value: 0x7f0e0539
			public const int titleCellularNetwork = 2131625273;
			
			// aapt resource value: 0x7f0e053a
			public const int titleControlPanel = 2131625274;
			
			// aapt resource value: 0x7f0e053b
			public const int titleEditText = 2131625275;
			
			// aapt resource value: 0x7f0e053c
			public const int titleEthernet = 2131625276;
			
			// aapt resource value: 0x7f0e053d
			public const int titleSmsMode = 2131625277;
			
			// aapt resource value: 0x7f0e053e
			public const int titleTextView = 2131625278;
			
			// aapt resource value: 0x7f0e053f
			public const int titleUsers = 2131625279;
			
			// aapt resource value: 0x7f0e0540
			public const int titleWifi = 2131625280;
			
			// aapt resource value: 0x7f0e0541
			public const int titleZones = 2131625281;
			
			// aapt resource value: 0x7f0e0542
			public const int toggleButtonText = 2131625282;
			
			// aapt resource value: 0x7f0e0543
			public const int toolbarTitle = 2131625283;
			
			// aapt resource value: 0x7f0e0544
			public const int tooltipAdd = 2131625284;
			
			// aapt resource value: 0x7f0e0545
			public const int total = 2131625285;
			
			// aapt resource value: 0x7f0e0546
			public const int triggerGroup = 2131625286;
			
			// aapt resource value: 0x7f0e0547
			public const int triggerListGroup = 2131625287;
			
			// aapt resource value: 0x7f0e0548
			public const int triggerText = 2131625288;
			
			// aapt resource value: 0x7f0e0549
			public const int triggers = 2131625289;
			
			// aapt resource value: 0x7f0e054a
			public const int tv_cellularNetworkTitle = 2131625290;
			
			// aapt resource value: 0x7f0e054b
			public const int tv_controlPanel = 2131625291;
			
			// aapt resource value: 0x7f0e054c
			public const int tv_ethernetTitle = 2131625292;
			
			// aapt resource value: 0x7f0e054d
			public const int tv_inputsOutputs = 2131625293;
			
			// aapt resource value: 0x7f0e054e
			public const int tv_smsModeTitle = 2131625294;
			
			// aapt resource value: 0x7f0e054f
			public const int tv_summaryTransmitter_NoConnectionChannel = 2131625295;
			
			// aapt resource value: 0x7f0e0550
			public const int tv_summaryTransmitter_addConnectionChannels = 2131625296;
			
			// aapt resource value: 0x7f0e0551
			public const int type = 2131625297;
			
			// aapt resource value: 0x7f0e0552
			public const int typeAndSerialNumber = 2131625298;
			
			// aapt resource value: 0x7f0e0553
			public const int typeLabelTextView = 2131625299;
			
			// aapt resource value: 0x7f0e0554
			public const int typeTextView = 2131625300;
			
			// aapt resource value: 0x7f0e0555
			public const int type_and_number = 2131625301;
			
			// aapt resource value: 0x7f0e0556
			public const int typesTextView = 2131625302;
			
			// aapt resource value: 0x7f0e0557
			public const int unpair_device = 2131625303;
			
			// aapt resource value: 0x7f0e0558
			public const int unselect_all = 2131625304;
			
			// aapt resource value: 0x7f0e0559
			public const int users = 2131625305;
			
			// aapt resource value: 0x7f0e055a
			public const int users_empty_list_txt = 2131625306;
			
			// aapt resource value: 0x7f0e055b
			public const int users_group = 2131625307;
			
			// aapt resource value: 0x7f0e055c
			public const int validityPeriodHeader = 2131625308;
			
			// aapt resource value: 0x7f0e055d
			public const int valnotecPage = 2131625309;
			
			// aapt resource value: 0x7f0e055e
			public const int value = 2131625310;
			
			// aapt resource value: 0x7f0e055f
			public const int valueTextView = 2131625311;
			
			// aapt resource value: 0x7f0e0560
			public const int value_label = 2131625312;
			
			// aapt resource value: 0x7f0e0561
			public const int value_text = 2131625313;
			
			// aapt resource value: 0x7f0e0562
			public const int variable_value = 2131625314;
			
			// aapt resource value: 0x7f0e0563
			public const int viewPager = 2131625315;
			
			// aapt resource value: 0x7f0e0564
			public const int viewpager = 2131625316;
			
			// aapt resource value: 0x7f0e0565
			public const int wiFiBackup = 2131625317;
			
			// aapt resource value: 0x7f0e0566
			public const int wiFiPrimary = 2131625318;
			
			// aapt resource value: 0x7f0e0567
			public const int wifiPrimaryServer = 2131625319;
			
			// aapt resource value: 0x7f0e0568
			public const int wifiPrimaryTitle = 2131625320;
			
			// aapt resource value: 0x7f0e0569
			public const int wiredInputs = 2131625321;
			
			// aapt resource value: 0x7f0e056a
			public const int wiredOutputs = 2131625322;
			
			// aapt resource value: 0x7f0e056b
			public const int wrongPasswordTextView = 2131625323;
			
			// aapt resource value: 0x7f0e056c
			public const int zonesAndDevicesRecyclerView = 2131625324;
			
			// aapt resource value: 0x7f0e056d
			public const int zonesAndDevicesTitle = 2131625325;
			
			// aapt resource value: 0x7f0e056e
			public const int zonesRecyclerView = 2131625326;
			
			// aapt resource value: 0x7f0e056f
			public const int zwave = 2131625327;
			
			// aapt resource value: 0x7f0e0570
			public const int zwaveBtnText = 2131625328;
			
			// aapt resource value: 0x7f0e0571
			public const int zwaveButton = 2131625329;
			
			// aapt resource value: 0x7f0e0572
			public const int zwaveImage = 2131625330;
			
			// aapt resource value: 0x7f0e0573
			public const int zwaveText = 2131625331;
			
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030131
			public const int AccessToModifyUsersDialog = 2130903345;
			
			// aapt resource value: 0x7f030132
			public const int AddAuthorizedNumberDialog = 2130903346;
			
			// aapt resource value: 0x7f030133
			public const int AddDeviceToPartitionDialog = 2130903347;
			
			// aapt resource value: 0x7f030134
			public const int AddDeviceToUserDialog = 2130903348;
			
			// aapt resource value: 0x7f030135
			public const int AddSmsMessageCustomDialog = 2130903349;
			
			// aapt resource value: 0x7f030136
			public const int AddSmsMessageCustomDialogTransmitterView = 2130903350;
			
			// aapt resource value: 0x7f030137
			public const int Admin = 2130903351;
			
			// aapt resource value: 0x7f030138
			public const int AdminPortView = 2130903352;
			
			// aapt resource value: 0x7f030139
			public const int ApplicationSettingsMobileView = 2130903353;
			
			// aapt resource value: 0x7f03013a
			public const int CSmsSettingsView = 2130903354;
			
			// aapt resource value: 0x7f03013b
			public const int CWifiView = 2130903355;
			
			// aapt resource value: 0x7f03013c
			public const int CommonAuthorizedPhoneNumber = 2130903356;
			
			// aapt resource value: 0x7f03013d
			public const int ControlPanelOutputDialogView = 2130903357;
			
			// aapt resource value: 0x7f03013e
			public const int ControlPanelPartitionDialogView = 2130903358;
			
			// aapt resource value: 0x7f03013f
			public const int ControlPanelZoneDialogView = 2130903359;
			
			// aapt resource value: 0x7f030140
			public const int ListItemAdmin = 2130903360;
			
			// aapt resource value: 0x7f030141
			public const int ListItemSearchedElement = 2130903361;
			
			// aapt resource value: 0x7f030142
			public const int ListItemSearchedElementGroup = 2130903362;
			
			// aapt resource value: 0x7f030143
			public const int ListItemSmsForward = 2130903363;
			
			// aapt resource value: 0x7f030144
			public const int ListItemSmsNotification = 2130903364;
			
			// aapt resource value: 0x7f030145
			public const int ListItemUserView = 2130903365;
			
			// aapt resource value: 0x7f030146
			public const int RemoteControllerLandPage = 2130903366;
			
			// aapt resource value: 0x7f030147
			public const int ReportIssueMobileView = 2130903367;
			
			// aapt resource value: 0x7f030148
			public const int SmartDevice = 2130903368;
			
			// aapt resource value: 0x7f030149
			public const int SmartDeviceWallplug = 2130903369;
			
			// aapt resource value: 0x7f03014a
			public const int SmartTagPastilleLandPage = 2130903370;
			
			// aapt resource value: 0x7f03014b
			public const int SmsSettingsTransmitterFragment = 2130903371;
			
			// aapt resource value: 0x7f03014c
			public const int TransmitterSmsMonitoringFragment = 2130903372;
			
			// aapt resource value: 0x7f03014d
			public const int TransmitterTcpIpMonitoringFragment = 2130903373;
			
			// aapt resource value: 0x7f03014e
			public const int UserLandPage = 2130903374;
			
			// aapt resource value: 0x7f03014f
			public const int WiredInputLandPage = 2130903375;
			
			// aapt resource value: 0x7f030150
			public const int WiredOutputLandPage = 2130903376;
			
			// aapt resource value: 0x7f030151
			public const int WiredPortView = 2130903377;
			
			// aapt resource value: 0x7f030152
			public const int WirelessInputLandPage = 2130903378;
			
			// aapt resource value: 0x7f030153
			public const int WirelessKeypadLandPage = 2130903379;
			
			// aapt resource value: 0x7f030154
			public const int activity_migration = 2130903380;
			
			// aapt resource value: 0x7f030155
			public const int activity_new_configuration = 2130903381;
			
			// aapt resource value: 0x7f030156
			public const int activity_open_configuration = 2130903382;
			
			// aapt resource value: 0x7f030157
			public const int activity_save_configuration = 2130903383;
			
			// aapt resource value: 0x7f030158
			public const int activity_smart_home_add_scene = 2130903384;
			
			// aapt resource value: 0x7f030159
			public const int activity_smart_home_edit_triggers = 2130903385;
			
			// aapt resource value: 0x7f03015a
			public const int activity_smart_home_scene = 2130903386;
			
			// aapt resource value: 0x7f03015b
			public const int activity_smart_tag_pastille = 2130903387;
			
			// aapt resource value: 0x7f03015c
			public const int activity_theme_editor = 2130903388;
			
			// aapt resource value: 0x7f03015d
			public const int activity_wired_output = 2130903389;
			
			// aapt resource value: 0x7f03015e
			public const int activity_wireless_input = 2130903390;
			
			// aapt resource value: 0x7f03015f
			public const int add_sms_notification_dialog_view = 2130903391;
			
			// aapt resource value: 0x7f030160
			public const int alert_dialog_edittext_view = 2130903392;
			
			// aapt resource value: 0x7f030161
			public const int alert_dialog_notes_textfield = 2130903393;
			
			// aapt resource value: 0x7f030162
			public const int alert_dialog_number_textfield = 2130903394;
			
			// aapt resource value: 0x7f030163
			public const int alert_dialog_serialnumber_textfield = 2130903395;
			
			// aapt resource value: 0x7f030164
			public const int alert_dialog_text_textfield = 2130903396;
			
			// aapt resource value: 0x7f030165
			public const int barcode_scanner_overlay = 2130903397;
			
			// aapt resource value: 0x7f030166
			public const int controlPanelLogView = 2130903398;
			
			// aapt resource value: 0x7f030167
			public const int controlPanelStatusView = 2130903399;
			
			// aapt resource value: 0x7f030168
			public const int control_panel_devices = 2130903400;
			
			// aapt resource value: 0x7f030169
			public const int control_panel_land = 2130903401;
			
			// aapt resource value: 0x7f03016a
			public const int control_panel_log = 2130903402;
			
			// aapt resource value: 0x7f03016b
			public const int control_panel_log_filter_dialog = 2130903403;
			
			// aapt resource value: 0x7f03016c
			public const int control_panel_view = 2130903404;
			
			// aapt resource value: 0x7f03016d
			public const int deviceInfoDialogView = 2130903405;
			
			// aapt resource value: 0x7f03016e
			public const int devices_info = 2130903406;
			
			// aapt resource value: 0x7f03016f
			public const int dialog_access_to_emi_file = 2130903407;
			
			// aapt resource value: 0x7f030170
			public const int dialog_add_encryption_key = 2130903408;
			
			// aapt resource value: 0x7f030171
			public const int dialog_add_sms_forward = 2130903409;
			
			// aapt resource value: 0x7f030172
			public const int dialog_confirmation = 2130903410;
			
			// aapt resource value: 0x7f030173
			public const int dialog_connection_channels_transmitter_view = 2130903411;
			
			// aapt resource value: 0x7f030174
			public const int dialog_custom_value = 2130903412;
			
			// aapt resource value: 0x7f030175
			public const int dialog_detect_wireless_device = 2130903413;
			
			// aapt resource value: 0x7f030176
			public const int dialog_info = 2130903414;
			
			// aapt resource value: 0x7f030177
			public const int dialog_numeric_input_layout = 2130903415;
			
			// aapt resource value: 0x7f030178
			public const int dialog_options = 2130903416;
			
			// aapt resource value: 0x7f030179
			public const int dialog_password = 2130903417;
			
			// aapt resource value: 0x7f03017a
			public const int dialog_password_input_layout = 2130903418;
			
			// aapt resource value: 0x7f03017b
			public const int dialog_progress = 2130903419;
			
			// aapt resource value: 0x7f03017c
			public const int dialog_remove_items = 2130903420;
			
			// aapt resource value: 0x7f03017d
			public const int dialog_restore_defaults = 2130903421;
			
			// aapt resource value: 0x7f03017e
			public const int dialog_smart_device_change = 2130903422;
			
			// aapt resource value: 0x7f03017f
			public const int dialog_text_input_layout = 2130903423;
			
			// aapt resource value: 0x7f030180
			public const int dialog_write_configuration = 2130903424;
			
			// aapt resource value: 0x7f030181
			public const int eventsHistoryFilterDialogView = 2130903425;
			
			// aapt resource value: 0x7f030182
			public const int eventsHistoryView = 2130903426;
			
			// aapt resource value: 0x7f030183
			public const int expandable_list_item_output_pastille = 2130903427;
			
			// aapt resource value: 0x7f030184
			public const int expandable_list_item_output_remote_controller = 2130903428;
			
			// aapt resource value: 0x7f030185
			public const int expandable_list_item_zone_output_wired = 2130903429;
			
			// aapt resource value: 0x7f030186
			public const int expandable_list_item_zone_output_wired_input = 2130903430;
			
			// aapt resource value: 0x7f030187
			public const int expandable_list_item_zone_output_wireless_input = 2130903431;
			
			// aapt resource value: 0x7f030188
			public const int expandable_list_item_zone_output_wireless_keypad = 2130903432;
			
			// aapt resource value: 0x7f030189
			public const int expandable_list_item_zone_output_wireless_output = 2130903433;
			
			// aapt resource value: 0x7f03018a
			public const int firmware_update_view = 2130903434;
			
			// aapt resource value: 0x7f03018b
			public const int fragment_cellular_transmitter = 2130903435;
			
			// aapt resource value: 0x7f03018c
			public const int fragment_control_panel_settings = 2130903436;
			
			// aapt resource value: 0x7f03018d
			public const int fragment_dimmer_configuration = 2130903437;
			
			// aapt resource value: 0x7f03018e
			public const int fragment_ethernet_transmitter = 2130903438;
			
			// aapt resource value: 0x7f03018f
			public const int fragment_inputs_outputs_transmitter = 2130903439;
			
			// aapt resource value: 0x7f030190
			public const int fragment_partition_configuration = 2130903440;
			
			// aapt resource value: 0x7f030191
			public const int fragment_partition_transmitter = 2130903441;
			
			// aapt resource value: 0x7f030192
			public const int fragment_partitions = 2130903442;
			
			// aapt resource value: 0x7f030193
			public const int fragment_partitions_transmitter = 2130903443;
			
			// aapt resource value: 0x7f030194
			public const int fragment_phone_line_view = 2130903444;
			
			// aapt resource value: 0x7f030195
			public const int fragment_serial_port_view = 2130903445;
			
			// aapt resource value: 0x7f030196
			public const int fragment_settings = 2130903446;
			
			// aapt resource value: 0x7f030197
			public const int fragment_smart_home = 2130903447;
			
			// aapt resource value: 0x7f030198
			public const int fragment_smart_home_scenes = 2130903448;
			
			// aapt resource value: 0x7f030199
			public const int fragment_sms_mode_transmitter = 2130903449;
			
			// aapt resource value: 0x7f03019a
			public const int fragment_test = 2130903450;
			
			// aapt resource value: 0x7f03019b
			public const int fragment_wired_input_transmitter = 2130903451;
			
			// aapt resource value: 0x7f03019c
			public const int fragment_wired_output_transmitter = 2130903452;
			
			// aapt resource value: 0x7f03019d
			public const int fragment_wireless_output_land = 2130903453;
			
			// aapt resource value: 0x7f03019e
			public const int header_zones_and_devices = 2130903454;
			
			// aapt resource value: 0x7f03019f
			public const int item_checkable_list_layout = 2130903455;
			
			// aapt resource value: 0x7f0301a0
			public const int item_combo_box_layout = 2130903456;
			
			// aapt resource value: 0x7f0301a1
			public const int item_combo_box_time_layout = 2130903457;
			
			// aapt resource value: 0x7f0301a2
			public const int item_combo_box_with_icon_layout = 2130903458;
			
			// aapt resource value: 0x7f0301a3
			public const int item_days_of_week_list_layout = 2130903459;
			
			// aapt resource value: 0x7f0301a4
			public const int item_group_list_layout = 2130903460;
			
			// aapt resource value: 0x7f0301a5
			public const int item_header_list_layout = 2130903461;
			
			// aapt resource value: 0x7f0301a6
			public const int item_hex_text_list_layout = 2130903462;
			
			// aapt resource value: 0x7f0301a7
			public const int item_label_list_layout = 2130903463;
			
			// aapt resource value: 0x7f0301a8
			public const int item_monitor_filtering_event = 2130903464;
			
			// aapt resource value: 0x7f0301a9
			public const int item_monitoring_group_layout = 2130903465;
			
			// aapt resource value: 0x7f0301aa
			public const int item_monitoring_sms_grouper_layout = 2130903466;
			
			// aapt resource value: 0x7f0301ab
			public const int item_numeric_list_inline_layout = 2130903467;
			
			// aapt resource value: 0x7f0301ac
			public const int item_numeric_list_layout = 2130903468;
			
			// aapt resource value: 0x7f0301ad
			public const int item_partition = 2130903469;
			
			// aapt resource value: 0x7f0301ae
			public const int item_partition_transmitter = 2130903470;
			
			// aapt resource value: 0x7f0301af
			public const int item_password_list_inline_layout = 2130903471;
			
			// aapt resource value: 0x7f0301b0
			public const int item_password_list_layout = 2130903472;
			
			// aapt resource value: 0x7f0301b1
			public const int item_phone_number_list_layout = 2130903473;
			
			// aapt resource value: 0x7f0301b2
			public const int item_radio_item_layout = 2130903474;
			
			// aapt resource value: 0x7f0301b3
			public const int item_range_slider_layout = 2130903475;
			
			// aapt resource value: 0x7f0301b4
			public const int item_serial_text_list_inline_layout = 2130903476;
			
			// aapt resource value: 0x7f0301b5
			public const int item_serial_text_list_layout = 2130903477;
			
			// aapt resource value: 0x7f0301b6
			public const int item_slider_list_layout = 2130903478;
			
			// aapt resource value: 0x7f0301b7
			public const int item_sms_custom_message = 2130903479;
			
			// aapt resource value: 0x7f0301b8
			public const int item_text_list_inline_layout = 2130903480;
			
			// aapt resource value: 0x7f0301b9
			public const int item_text_list_layout = 2130903481;
			
			// aapt resource value: 0x7f0301ba
			public const int item_text_numeric_list_inline_layout = 2130903482;
			
			// aapt resource value: 0x7f0301bb
			public const int item_text_numeric_list_layout = 2130903483;
			
			// aapt resource value: 0x7f0301bc
			public const int item_time_list_layout = 2130903484;
			
			// aapt resource value: 0x7f0301bd
			public const int item_touch_checkable_layout = 2130903485;
			
			// aapt resource value: 0x7f0301be
			public const int item_wired_input_transmitter = 2130903486;
			
			// aapt resource value: 0x7f0301bf
			public const int item_wired_output_transmitter = 2130903487;
			
			// aapt resource value: 0x7f0301c0
			public const int layout_group_header_item = 2130903488;
			
			// aapt resource value: 0x7f0301c1
			public const int layout_remote_controller_item = 2130903489;
			
			// aapt resource value: 0x7f0301c2
			public const int layout_smart_tag_pastille_item = 2130903490;
			
			// aapt resource value: 0x7f0301c3
			public const int layout_wired_input = 2130903491;
			
			// aapt resource value: 0x7f0301c4
			public const int layout_wired_output_item = 2130903492;
			
			// aapt resource value: 0x7f0301c5
			public const int layout_wireless_input = 2130903493;
			
			// aapt resource value: 0x7f0301c6
			public const int layout_wireless_input_item = 2130903494;
			
			// aapt resource value: 0x7f0301c7
			public const int layout_wireless_output_item = 2130903495;
			
			// aapt resource value: 0x7f0301c8
			public const int listCheckedPartitionInfo = 2130903496;
			
			// aapt resource value: 0x7f0301c9
			public const int listDevice = 2130903497;
			
			// aapt resource value: 0x7f0301ca
			public const int listMenuItem = 2130903498;
			
			// aapt resource value: 0x7f0301cb
			public const int listMenuNode = 2130903499;
			
			// aapt resource value: 0x7f0301cc
			public const int listMenuSeparator = 2130903500;
			
			// aapt resource value: 0x7f0301cd
			public const int listShortMenuItem = 2130903501;
			
			// aapt resource value: 0x7f0301ce
			public const int listShortMenuNode = 2130903502;
			
			// aapt resource value: 0x7f0301cf
			public const int listShortMenuSeparator = 2130903503;
			
			// aapt resource value: 0x7f0301d0
			public const int listUncheckedPartitionInfo = 2130903504;
			
			// aapt resource value: 0x7f0301d1
			public const int list_item_configuration_file = 2130903505;
			
			// aapt resource value: 0x7f0301d2
			public const int list_item_connection_mini_prog = 2130903506;
			
			// aapt resource value: 0x7f0301d3
			public const int list_item_connection_osm = 2130903507;
			
			// aapt resource value: 0x7f0301d4
			public const int list_item_device = 2130903508;
			
			// aapt resource value: 0x7f0301d5
			public const int list_item_device_dimmer = 2130903509;
			
			// aapt resource value: 0x7f0301d6
			public const int list_item_device_door_window = 2130903510;
			
			// aapt resource value: 0x7f0301d7
			public const int list_item_device_thermostat = 2130903511;
			
			// aapt resource value: 0x7f0301d8
			public const int list_item_device_wallplug = 2130903512;
			
			// aapt resource value: 0x7f0301d9
			public const int list_item_firmware_file = 2130903513;
			
			// aapt resource value: 0x7f0301da
			public const int list_item_group = 2130903514;
			
			// aapt resource value: 0x7f0301db
			public const int list_item_header = 2130903515;
			
			// aapt resource value: 0x7f0301dc
			public const int list_item_header_group = 2130903516;
			
			// aapt resource value: 0x7f0301dd
			public const int list_item_history_events_file = 2130903517;
			
			// aapt resource value: 0x7f0301de
			public const int list_item_output = 2130903518;
			
			// aapt resource value: 0x7f0301df
			public const int list_item_partition = 2130903519;
			
			// aapt resource value: 0x7f0301e0
			public const int list_item_timetable_group = 2130903520;
			
			// aapt resource value: 0x7f0301e1
			public const int list_item_trigger_event = 2130903521;
			
			// aapt resource value: 0x7f0301e2
			public const int list_item_trigger_smart_device_state = 2130903522;
			
			// aapt resource value: 0x7f0301e3
			public const int list_item_trigger_timetable = 2130903523;
			
			// aapt resource value: 0x7f0301e4
			public const int list_item_validation_log = 2130903524;
			
			// aapt resource value: 0x7f0301e5
			public const int list_item_validation_log_header = 2130903525;
			
			// aapt resource value: 0x7f0301e6
			public const int list_item_wrapper_checkable = 2130903526;
			
			// aapt resource value: 0x7f0301e7
			public const int listitem_dayOfWeek = 2130903527;
			
			// aapt resource value: 0x7f0301e8
			public const int main_view = 2130903528;
			
			// aapt resource value: 0x7f0301e9
			public const int monitor_device_list_colored_text_view_item = 2130903529;
			
			// aapt resource value: 0x7f0301ea
			public const int monitor_device_progress_steps_item = 2130903530;
			
			// aapt resource value: 0x7f0301eb
			public const int open_events_history_view = 2130903531;
			
			// aapt resource value: 0x7f0301ec
			public const int prompt = 2130903532;
			
			// aapt resource value: 0x7f0301ed
			public const int remote_controller_view = 2130903533;
			
			// aapt resource value: 0x7f0301ee
			public const int save_events_history_view = 2130903534;
			
			// aapt resource value: 0x7f0301ef
			public const int smart_device_dimmer_view = 2130903535;
			
			// aapt resource value: 0x7f0301f0
			public const int smart_device_door_window_view = 2130903536;
			
			// aapt resource value: 0x7f0301f1
			public const int smart_device_thermostat_view = 2130903537;
			
			// aapt resource value: 0x7f0301f2
			public const int smart_home_devices_view = 2130903538;
			
			// aapt resource value: 0x7f0301f3
			public const int smarthome_addaction_view = 2130903539;
			
			// aapt resource value: 0x7f0301f4
			public const int smarthome_rule_view = 2130903540;
			
			// aapt resource value: 0x7f0301f5
			public const int smarthome_rules_view = 2130903541;
			
			// aapt resource value: 0x7f0301f6
			public const int startEventsListeningView = 2130903542;
			
			// aapt resource value: 0x7f0301f7
			public const int user_view = 2130903543;
			
			// aapt resource value: 0x7f0301f8
			public const int users_view = 2130903544;
			
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0f000f
			public const int AddZoneOrDeviceDialogMenu = 2131689487;
			
			// aapt resource value: 0x7f0f0010
			public const int DetailsMenu = 2131689488;
			
			// aapt resource value: 0x7f0f0011
			public const int OneAddMenu = 2131689489;
			
			// aapt resource value: 0x7f0f0012
			public const int OnlySaveMenu = 2131689490;
			
			// aapt resource value: 0x7f0f0013
			public const int accept_menu = 2131689491;
			
			// aapt resource value: 0x7f0f0014
			public const int deviceActivityMenu = 2131689492;
			
			// aapt resource value: 0x7f0f0015
			public const int device_options = 2131689493;
			
			// aapt resource value: 0x7f0f0016
			public const int edit_triggers = 2131689494;
			
			// aapt resource value: 0x7f0f0017
			public const int firmware_update_menu_items = 2131689495;
			
			// aapt resource value: 0x7f0f0018
			public const int import_menu = 2131689496;
			
			// aapt resource value: 0x7f0f0019
			public const int menuBack = 2131689497;
			
			// aapt resource value: 0x7f0f001a
			public const int menuBackLandscape = 2131689498;
			
			// aapt resource value: 0x7f0f001b
			public const int menu_add = 2131689499;
			
			// aapt resource value: 0x7f0f001c
			public const int menu_add_cancel = 2131689500;
			
			// aapt resource value: 0x7f0f001d
			public const int menu_check = 2131689501;
			
			// aapt resource value: 0x7f0f001e
			public const int menu_common_fixed = 2131689502;
			
			// aapt resource value: 0x7f0f001f
			public const int menu_remove = 2131689503;
			
			// aapt resource value: 0x7f0f0020
			public const int new_configuration_options = 2131689504;
			
			// aapt resource value: 0x7f0f0021
			public const int open_events_history_menu_items = 2131689505;
			
			// aapt resource value: 0x7f0f0022
			public const int remove = 2131689506;
			
			// aapt resource value: 0x7f0f0023
			public const int save_configuration_options = 2131689507;
			
			// aapt resource value: 0x7f0f0024
			public const int save_events_history_menu_items = 2131689508;
			
			// aapt resource value: 0x7f0f0025
			public const int smart_device_menu = 2131689509;
			
			// aapt resource value: 0x7f0f0026
			public const int smart_home_scene = 2131689510;
			
			// aapt resource value: 0x7f0f0027
			public const int smarthomeaddaction_menu = 2131689511;
			
			// aapt resource value: 0x7f0f0028
			public const int smarthomerule_menu = 2131689512;
			
			// aapt resource value: 0x7f0f0029
			public const int toolbar_radio_group_menu = 2131689513;
			
			// aapt resource value: 0x7f0f002a
			public const int toolbox_menu = 2131689514;
			
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f120000
			public const int DatePickerStyle = 2131886080;
			
			// aapt resource value: 0x7f120001
			public const int SplashTheme = 2131886081;
			
			// aapt resource value: 0x7f120002
			public const int SplashThemeOrange = 2131886082;
			
		}
		
	}
}
#pragma warning restore 1591
