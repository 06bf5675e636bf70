#pragma warning disable 1591

namespace VALNOTEC.Config.Two.Android
{
	/// <summary>
	///  Class containing all the different resources.
	///</summary>
	public partial class Resource
	{
		
		public partial class Id
		{
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			// aapt resource value: 0x7f0c000a
			public const int abc_config_activityDefaultDur = 2131492874;
			
			// aapt resource value: 0x7f0c000b
			public const int abc_config_activityShortDur = 2131492875;
			
			// aapt resource value: 0x7f0c0001
			public const int app_bar_elevation_anim_duration = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int bottom_sheet_slide_duration = 2131492866;
			
			// aapt resource value: 0x7f0c000c
			public const int cancel_button_image_alpha = 2131492876;
			
			// aapt resource value: 0x7f0c000d
			public const int config_tooltipAnimTime = 2131492877;
			
			// aapt resource value: 0x7f0c0000
			public const int design_snackbar_text_max_lines = 2131492864;
			
			// aapt resource value: 0x7f0c0003
			public const int design_tab_indicator_anim_duration_ms = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int hide_password_duration = 2131492868;
			
			// aapt resource value: 0x7f0c0005
			public const int mtrl_btn_anim_delay_ms = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int mtrl_btn_anim_duration_ms = 2131492870;
			
			// aapt resource value: 0x7f0c0007
			public const int mtrl_chip_anim_duration = 2131492871;
			
			// aapt resource value: 0x7f0c0008
			public const int mtrl_tab_indicator_anim_duration_ms = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int show_password_duration = 2131492873;
			
			// aapt resource value: 0x7f0c000e
			public const int status_bar_notification_info_maxnum = 2131492878;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Interpolator
		{
			
			// aapt resource value: 0x7f060000
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int fast_out_slow_in = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int mtrl_fast_out_linear_in = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int mtrl_fast_out_slow_in = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int mtrl_linear = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int mtrl_linear_out_slow_in = 2131099658;
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_menu_item_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_mode_bar = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_close_item_material = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_activity_chooser_view = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_title_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_cascading_menu_item_layout = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_dialog_title_material = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_expanded_menu_layout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_checkbox = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_icon = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_layout = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_list_menu_item_radio = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_popup_menu_header_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_popup_menu_item_layout = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_content_include = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_simple = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_screen_simple_overlay_action_mode = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_screen_toolbar = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_search_dropdown_item_icons_2line = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int abc_search_view = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int abc_select_dialog_material = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int abc_tooltip = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int AccessToEmiFileDialogView = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int AccessToModifyUsersDialogView = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int AddAuthorizedNumberDialogView = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int AddConnectionMobileView = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int AddDeviceToPartitionView = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int AddDeviceToUserView = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int AddEncryptionKeyDialogView = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int AddSmsForwardDialogView = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int AddSmsMessageCustomDialogView = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int AddSmsNotificationDialogView = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int AddTransmitterSmsNotificationDialogView = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int AddZoneOrDeviceDialogAndroidView = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int AdminBaseView = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int AdminView = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int ApplicationSettingsView = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int browser_actions_context_menu_page = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int browser_actions_context_menu_row = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int CellularNetworkTransmitterView = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int CellularNetworkView = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int ConfirmationDialogView = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int ConnectionChannelsTransmitterView = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int ConnectionChannelsView = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int ConnectionSettingsMobileView = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int ControlPanelDevicesView = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int ControlPanelLogView = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int ControlPanelSettingsView = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int ControlPanelStatusView = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int ControlPanelView = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int custom_dialog = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int CustomValueDialogView = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int design_bottom_navigation_item = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int design_bottom_sheet_dialog = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int design_layout_snackbar = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int design_layout_snackbar_include = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int design_layout_tab_icon = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int design_layout_tab_text = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int design_menu_item_action_area = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int design_navigation_item = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int design_navigation_item_header = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int design_navigation_item_separator = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int design_navigation_item_subheader = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int design_navigation_menu = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int design_navigation_menu_item = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int design_text_input_password_icon = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int DetectWirelessDeviceDialogView = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int EthernetTransmitterView = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int EthernetView = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int EventsHistoryView = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int EventsModifiersView = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int InfoDialogView = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int InfoView = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int InputsOutputsTransmitterBaseView = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int InputsOutputsTransmitterView = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int LogFilterDialogView = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int MainView = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int MigrationAndroidView = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int MobileFirmwareUpdateView = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int MonitoringAdvancedView = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int mtrl_layout_snackbar = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int mtrl_layout_snackbar_include = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int NewConfigurationView = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int notification_action = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int notification_action_tombstone = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int notification_template_custom_big = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int notification_template_icon_group = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int notification_template_part_chronometer = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int notification_template_part_time = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int OpenConfigurationView = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int OpenEventsHistoryView = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int PartitionsBaseView = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int PartitionsTransmitterBaseView = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int PartitionsTransmitterView = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int PartitionsView = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int PartitionTransmitterBaseView = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int PartitionTransmitterView = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int PartitionView = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int PartitionViewBase = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int PasswordDialogView = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int PhoneLineView = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int ProgressDialogView = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int RemoteControllerBaseView = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int RemoteControllerView = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int RemoveItemsDialogView = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int ReportIssueView = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int RestoreDefaultsDialogView = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int RestoreDefaultsView = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int Rs232View = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int SaveConfigurationView = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int SaveEventsHistoryView = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int SearchView = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int select_dialog_item_material = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int select_dialog_multichoice_material = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int select_dialog_singlechoice_material = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int SmartDeviceBaseView = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int SmartDeviceChangeDialogView = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int SmartDeviceDimmerView = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int SmartDeviceDoorWindowBaseView = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int SmartDeviceDoorWindowView = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int SmartDevicesBaseView = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int SmartDeviceThermostatBaseView = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int SmartDeviceThermostatView = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int SmartDeviceView = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int SmartDeviceWallplugView = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int SmartHomeAddActionSelectPropertiesView = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int SmartHomeAddActionView = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int SmartHomeAddSceneView = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int SmartHomeDevicesView = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int SmartHomeEditTriggersView = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int SmartHomeRuleBaseView = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int SmartHomeRulesBaseView = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int SmartHomeRulesView = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int SmartHomeRuleView = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int SmartHomeSceneBaseView = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int SmartHomeScenesBaseView = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int SmartHomeScenesView = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int SmartHomeSceneView = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int SmartHomeView = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int SmartTagPastilleBaseView = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int SmartTagPastilleView = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int SmsModeTransmitterView = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int SmsModeView = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int SmsMonitoringView = 2130903189;
			
			// aapt resource value: 0x7f030096
			public const int SmsNotificationView = 2130903190;
			
			// aapt resource value: 0x7f030097
			public const int SmsSettingsTransmitterView = 2130903191;
			
			// aapt resource value: 0x7f030098
			public const int SmsSettingsView = 2130903192;
			
			// aapt resource value: 0x7f030099
			public const int StartEventsListeningAndroidView = 2130903193;
			
			// aapt resource value: 0x7f03009a
			public const int SummaryTransmitterView = 2130903194;
			
			// aapt resource value: 0x7f03009b
			public const int SummaryView = 2130903195;
			
			// aapt resource value: 0x7f03009c
			public const int support_simple_spinner_dropdown_item = 2130903196;
			
			// aapt resource value: 0x7f03009d
			public const int TcpIpMonitoringView = 2130903197;
			
			// aapt resource value: 0x7f03009e
			public const int TestView = 2130903198;
			
			// aapt resource value: 0x7f03009f
			public const int ThemeEditorView = 2130903199;
			
			// aapt resource value: 0x7f0300a0
			public const int TransmitterSettingsView = 2130903200;
			
			// aapt resource value: 0x7f0300a1
			public const int TransmitterSmsMonitoringView = 2130903201;
			
			// aapt resource value: 0x7f0300a2
			public const int TransmitterTcpIpMonitoringView = 2130903202;
			
			// aapt resource value: 0x7f0300a3
			public const int UserBaseView = 2130903203;
			
			// aapt resource value: 0x7f0300a4
			public const int UsersBaseView = 2130903204;
			
			// aapt resource value: 0x7f0300a5
			public const int UsersView = 2130903205;
			
			// aapt resource value: 0x7f0300a6
			public const int UserView = 2130903206;
			
			// aapt resource value: 0x7f0300a7
			public const int WifiView = 2130903207;
			
			// aapt resource value: 0x7f0300a8
			public const int WiredInputBaseView = 2130903208;
			
			// aapt resource value: 0x7f0300a9
			public const int WiredInputTransmitterBaseView = 2130903209;
			
			// aapt resource value: 0x7f0300aa
			public const int WiredInputTransmitterView = 2130903210;
			
			// aapt resource value: 0x7f0300ab
			public const int WiredInputView = 2130903211;
			
			// aapt resource value: 0x7f0300ac
			public const int WiredOutputBaseView = 2130903212;
			
			// aapt resource value: 0x7f0300ad
			public const int WiredOutputTransmitterBaseView = 2130903213;
			
			// aapt resource value: 0x7f0300ae
			public const int WiredOutputTransmitterView = 2130903214;
			
			// aapt resource value: 0x7f0300af
			public const int WiredOutputView = 2130903215;
			
			// aapt resource value: 0x7f0300b0
			public const int WirelessInputBaseView = 2130903216;
			
			// aapt resource value: 0x7f0300b1
			public const int WirelessInputView = 2130903217;
			
			// aapt resource value: 0x7f0300b2
			public const int WirelessKeypadBaseView = 2130903218;
			
			// aapt resource value: 0x7f0300b3
			public const int WirelessKeypadView = 2130903219;
			
			// aapt resource value: 0x7f0300b4
			public const int WirelessOutputBaseView = 2130903220;
			
			// aapt resource value: 0x7f0300b5
			public const int WirelessOutputView = 2130903221;
			
			// aapt resource value: 0x7f0300b6
			public const int WriteConfigurationDialogView = 2130903222;
			
			// aapt resource value: 0x7f0300b7
			public const int x_admin = 2130903223;
			
			// aapt resource value: 0x7f0300b8
			public const int x_advanced_layout = 2130903224;
			
			// aapt resource value: 0x7f0300b9
			public const int x_app_bar_layout = 2130903225;
			
			// aapt resource value: 0x7f0300ba
			public const int x_authorized_number = 2130903226;
			
			// aapt resource value: 0x7f0300bb
			public const int x_basic_device_info_dialog = 2130903227;
			
			// aapt resource value: 0x7f0300bc
			public const int x_bluetooth_device = 2130903228;
			
			// aapt resource value: 0x7f0300bd
			public const int x_checkable_list_item_wrapper = 2130903229;
			
			// aapt resource value: 0x7f0300be
			public const int x_configuration_file = 2130903230;
			
			// aapt resource value: 0x7f0300bf
			public const int x_control_panel_device_dialog = 2130903231;
			
			// aapt resource value: 0x7f0300c0
			public const int x_control_panel_output_dialog = 2130903232;
			
			// aapt resource value: 0x7f0300c1
			public const int x_control_panel_partition_dialog = 2130903233;
			
			// aapt resource value: 0x7f0300c2
			public const int x_day_of_week_model = 2130903234;
			
			// aapt resource value: 0x7f0300c3
			public const int x_device = 2130903235;
			
			// aapt resource value: 0x7f0300c4
			public const int x_firmware_file = 2130903236;
			
			// aapt resource value: 0x7f0300c5
			public const int x_group_header = 2130903237;
			
			// aapt resource value: 0x7f0300c6
			public const int x_history_events_file = 2130903238;
			
			// aapt resource value: 0x7f0300c7
			public const int x_item_radio = 2130903239;
			
			// aapt resource value: 0x7f0300c8
			public const int x_list_item_checkable = 2130903240;
			
			// aapt resource value: 0x7f0300c9
			public const int x_list_item_days_of_week = 2130903241;
			
			// aapt resource value: 0x7f0300ca
			public const int x_list_item_group = 2130903242;
			
			// aapt resource value: 0x7f0300cb
			public const int x_list_item_header = 2130903243;
			
			// aapt resource value: 0x7f0300cc
			public const int x_list_item_label = 2130903244;
			
			// aapt resource value: 0x7f0300cd
			public const int x_list_item_monitoring_group = 2130903245;
			
			// aapt resource value: 0x7f0300ce
			public const int x_list_item_numeric = 2130903246;
			
			// aapt resource value: 0x7f0300cf
			public const int x_list_item_numeric_dialog = 2130903247;
			
			// aapt resource value: 0x7f0300d0
			public const int x_list_item_numeric_inline = 2130903248;
			
			// aapt resource value: 0x7f0300d1
			public const int x_list_item_password = 2130903249;
			
			// aapt resource value: 0x7f0300d2
			public const int x_list_item_password_dialog = 2130903250;
			
			// aapt resource value: 0x7f0300d3
			public const int x_list_item_password_inline = 2130903251;
			
			// aapt resource value: 0x7f0300d4
			public const int x_list_item_radio_button = 2130903252;
			
			// aapt resource value: 0x7f0300d5
			public const int x_list_item_range_slider = 2130903253;
			
			// aapt resource value: 0x7f0300d6
			public const int x_list_item_selectable = 2130903254;
			
			// aapt resource value: 0x7f0300d7
			public const int x_list_item_selectable_time = 2130903255;
			
			// aapt resource value: 0x7f0300d8
			public const int x_list_item_selectable_with_icon = 2130903256;
			
			// aapt resource value: 0x7f0300d9
			public const int x_list_item_slider = 2130903257;
			
			// aapt resource value: 0x7f0300da
			public const int x_list_item_text = 2130903258;
			
			// aapt resource value: 0x7f0300db
			public const int x_list_item_text_dialog = 2130903259;
			
			// aapt resource value: 0x7f0300dc
			public const int x_list_item_text_hex = 2130903260;
			
			// aapt resource value: 0x7f0300dd
			public const int x_list_item_text_hex_dialog = 2130903261;
			
			// aapt resource value: 0x7f0300de
			public const int x_list_item_text_inline = 2130903262;
			
			// aapt resource value: 0x7f0300df
			public const int x_list_item_text_numeric = 2130903263;
			
			// aapt resource value: 0x7f0300e0
			public const int x_list_item_text_numeric_dialog = 2130903264;
			
			// aapt resource value: 0x7f0300e1
			public const int x_list_item_text_numeric_inline = 2130903265;
			
			// aapt resource value: 0x7f0300e2
			public const int x_list_item_text_phone = 2130903266;
			
			// aapt resource value: 0x7f0300e3
			public const int x_list_item_text_phone_dialog = 2130903267;
			
			// aapt resource value: 0x7f0300e4
			public const int x_list_item_text_serial = 2130903268;
			
			// aapt resource value: 0x7f0300e5
			public const int x_list_item_text_serial_dialog = 2130903269;
			
			// aapt resource value: 0x7f0300e6
			public const int x_list_item_text_serial_inline = 2130903270;
			
			// aapt resource value: 0x7f0300e7
			public const int x_list_item_time = 2130903271;
			
			// aapt resource value: 0x7f0300e8
			public const int x_list_item_touch_checkable = 2130903272;
			
			// aapt resource value: 0x7f0300e9
			public const int x_loading_layout = 2130903273;
			
			// aapt resource value: 0x7f0300ea
			public const int x_loading_view = 2130903274;
			
			// aapt resource value: 0x7f0300eb
			public const int x_log_event = 2130903275;
			
			// aapt resource value: 0x7f0300ec
			public const int x_log_filtering = 2130903276;
			
			// aapt resource value: 0x7f0300ed
			public const int x_log_header = 2130903277;
			
			// aapt resource value: 0x7f0300ee
			public const int x_menu_item = 2130903278;
			
			// aapt resource value: 0x7f0300ef
			public const int x_menu_item_short = 2130903279;
			
			// aapt resource value: 0x7f0300f0
			public const int x_menu_node = 2130903280;
			
			// aapt resource value: 0x7f0300f1
			public const int x_menu_node_short = 2130903281;
			
			// aapt resource value: 0x7f0300f2
			public const int x_menu_separator = 2130903282;
			
			// aapt resource value: 0x7f0300f3
			public const int x_menu_separator_short = 2130903283;
			
			// aapt resource value: 0x7f0300f4
			public const int x_migration_info = 2130903284;
			
			// aapt resource value: 0x7f0300f5
			public const int x_mini_prog_connection = 2130903285;
			
			// aapt resource value: 0x7f0300f6
			public const int x_monitor_colored_text = 2130903286;
			
			// aapt resource value: 0x7f0300f7
			public const int x_monitor_device = 2130903287;
			
			// aapt resource value: 0x7f0300f8
			public const int x_monitor_filtering_event_type = 2130903288;
			
			// aapt resource value: 0x7f0300f9
			public const int x_monitor_output = 2130903289;
			
			// aapt resource value: 0x7f0300fa
			public const int x_monitor_partition = 2130903290;
			
			// aapt resource value: 0x7f0300fb
			public const int x_monitoring_sms_grouper = 2130903291;
			
			// aapt resource value: 0x7f0300fc
			public const int x_navigation_header = 2130903292;
			
			// aapt resource value: 0x7f0300fd
			public const int x_osm_connection = 2130903293;
			
			// aapt resource value: 0x7f0300fe
			public const int x_partition = 2130903294;
			
			// aapt resource value: 0x7f0300ff
			public const int x_partition_checked = 2130903295;
			
			// aapt resource value: 0x7f030100
			public const int x_partition_transmitter = 2130903296;
			
			// aapt resource value: 0x7f030101
			public const int x_partition_unchecked = 2130903297;
			
			// aapt resource value: 0x7f030102
			public const int x_progress_step = 2130903298;
			
			// aapt resource value: 0x7f030103
			public const int x_remote_controller = 2130903299;
			
			// aapt resource value: 0x7f030104
			public const int x_scanner_custom_overlay = 2130903300;
			
			// aapt resource value: 0x7f030105
			public const int x_searched_element = 2130903301;
			
			// aapt resource value: 0x7f030106
			public const int x_searched_elements_group = 2130903302;
			
			// aapt resource value: 0x7f030107
			public const int x_selectable_list_item = 2130903303;
			
			// aapt resource value: 0x7f030108
			public const int x_selecting_item_wrapper = 2130903304;
			
			// aapt resource value: 0x7f030109
			public const int x_separator_horizontal = 2130903305;
			
			// aapt resource value: 0x7f03010a
			public const int x_separator_vertical = 2130903306;
			
			// aapt resource value: 0x7f03010b
			public const int x_smart_device = 2130903307;
			
			// aapt resource value: 0x7f03010c
			public const int x_smart_device_advance_params = 2130903308;
			
			// aapt resource value: 0x7f03010d
			public const int x_smart_device_buttons = 2130903309;
			
			// aapt resource value: 0x7f03010e
			public const int x_smart_device_dimmer = 2130903310;
			
			// aapt resource value: 0x7f03010f
			public const int x_smart_device_door_window = 2130903311;
			
			// aapt resource value: 0x7f030110
			public const int x_smart_device_info = 2130903312;
			
			// aapt resource value: 0x7f030111
			public const int x_smart_device_thermostat = 2130903313;
			
			// aapt resource value: 0x7f030112
			public const int x_smart_device_wallplug = 2130903314;
			
			// aapt resource value: 0x7f030113
			public const int x_smart_home_action = 2130903315;
			
			// aapt resource value: 0x7f030114
			public const int x_smart_home_rule = 2130903316;
			
			// aapt resource value: 0x7f030115
			public const int x_smart_home_scene = 2130903317;
			
			// aapt resource value: 0x7f030116
			public const int x_smarttag_pastille = 2130903318;
			
			// aapt resource value: 0x7f030117
			public const int x_sms_custom_message = 2130903319;
			
			// aapt resource value: 0x7f030118
			public const int x_sms_forward = 2130903320;
			
			// aapt resource value: 0x7f030119
			public const int x_sms_notification = 2130903321;
			
			// aapt resource value: 0x7f03011a
			public const int x_spinner_item = 2130903322;
			
			// aapt resource value: 0x7f03011b
			public const int x_sub_list_view = 2130903323;
			
			// aapt resource value: 0x7f03011c
			public const int x_summary_bold_text_item = 2130903324;
			
			// aapt resource value: 0x7f03011d
			public const int x_summary_multicolor_progress_item = 2130903325;
			
			// aapt resource value: 0x7f03011e
			public const int x_summary_progress_item = 2130903326;
			
			// aapt resource value: 0x7f03011f
			public const int x_summary_text_item = 2130903327;
			
			// aapt resource value: 0x7f030120
			public const int x_timetable_trigger = 2130903328;
			
			// aapt resource value: 0x7f030121
			public const int x_toolbar = 2130903329;
			
			// aapt resource value: 0x7f030122
			public const int x_trigger_event = 2130903330;
			
			// aapt resource value: 0x7f030123
			public const int x_trigger_smart_device_state = 2130903331;
			
			// aapt resource value: 0x7f030124
			public const int x_trigger_timetable = 2130903332;
			
			// aapt resource value: 0x7f030125
			public const int x_user = 2130903333;
			
			// aapt resource value: 0x7f030126
			public const int x_wired_input = 2130903334;
			
			// aapt resource value: 0x7f030127
			public const int x_wired_input_transmitter = 2130903335;
			
			// aapt resource value: 0x7f030128
			public const int x_wired_output = 2130903336;
			
			// aapt resource value: 0x7f030129
			public const int x_wired_output_transmitter = 2130903337;
			
			// aapt resource value: 0x7f03012a
			public const int x_wireless_input = 2130903338;
			
			// aapt resource value: 0x7f03012b
			public const int x_wireless_keypad = 2130903339;
			
			// aapt resource value: 0x7f03012c
			public const int x_wireless_output = 2130903340;
			
			// aapt resource value: 0x7f03012d
			public const int ZonesAndDevicesBaseView = 2130903341;
			
			// aapt resource value: 0x7f03012e
			public const int ZonesAndDevicesView = 2130903342;
			
			// aapt resource value: 0x7f03012f
			public const int zxingscanneractivitylayout = 2130903343;
			
			// aapt resource value: 0x7f030130
			public const int zxingscannerfragmentlayout = 2130903344;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f0f0000
			public const int add_connection_menu = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int add_menu = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int add_qr_menu = 2131689474;
			
			// aapt resource value: 0x7f0f0003
			public const int control_panel_menu = 2131689475;
			
			// aapt resource value: 0x7f0f0004
			public const int left_menu = 2131689476;
			
			// aapt resource value: 0x7f0f0005
			public const int migrate_menu = 2131689477;
			
			// aapt resource value: 0x7f0f0006
			public const int new_configuration_menu = 2131689478;
			
			// aapt resource value: 0x7f0f0007
			public const int open_configuration_menu = 2131689479;
			
			// aapt resource value: 0x7f0f0008
			public const int remove_item_menu = 2131689480;
			
			// aapt resource value: 0x7f0f0009
			public const int right_menu = 2131689481;
			
			// aapt resource value: 0x7f0f000a
			public const int right_menu_land = 2131689482;
			
			// aapt resource value: 0x7f0f000b
			public const int save_configuration_menu = 2131689483;
			
			// aapt resource value: 0x7f0f000c
			public const int send_menu = 2131689484;
			
			// aapt resource value: 0x7f0f000d
			public const int start_listening_menu = 2131689485;
			
			// aapt resource value: 0x7f0f000e
			public const int update_firmware_menu = 2131689486;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f080011
			public const int abc_action_bar_home_description = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int abc_action_bar_up_description = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int abc_action_menu_overflow_description = 2131230739;
			
			// aapt resource value: 0x7f080014
			public const int abc_action_mode_done = 2131230740;
			
			// aapt resource value: 0x7f080015
			public const int abc_activity_chooser_view_see_all = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int abc_activitychooserview_choose_application = 2131230742;
			
			// aapt resource value: 0x7f080017
			public const int abc_capital_off = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int abc_capital_on = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int abc_menu_alt_shortcut_label = 2131230745;
			
			// aapt resource value: 0x7f08001a
			public const int abc_menu_ctrl_shortcut_label = 2131230746;
			
			// aapt resource value: 0x7f08001b
			public const int abc_menu_delete_shortcut_label = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int abc_menu_enter_shortcut_label = 2131230748;
			
			// aapt resource value: 0x7f08001d
			public const int abc_menu_function_shortcut_label = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public const int abc_menu_meta_shortcut_label = 2131230750;
			
			// aapt resource value: 0x7f08001f
			public const int abc_menu_shift_shortcut_label = 2131230751;
			
			// aapt resource value: 0x7f080020
			public const int abc_menu_space_shortcut_label = 2131230752;
			
			// aapt resource value: 0x7f080021
			public const int abc_menu_sym_shortcut_label = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int abc_prepend_shortcut_label = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int abc_search_hint = 2131230755;
			
			// aapt resource value: 0x7f080024
			public const int abc_searchview_description_clear = 2131230756;
			
			// aapt resource value: 0x7f080025
			public const int abc_searchview_description_query = 2131230757;
			
			// aapt resource value: 0x7f080026
			public const int abc_searchview_description_search = 2131230758;
			
			// aapt resource value: 0x7f080027
			public const int abc_searchview_description_submit = 2131230759;
			
			// aapt resource value: 0x7f080028
			public const int abc_searchview_description_voice = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int abc_shareactionprovider_share_with = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public const int abc_shareactionprovider_share_with_application = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public const int abc_toolbar_collapse_description = 2131230763;
			
			// aapt resource value: 0x7f08002e
			public const int app_name = 2131230766;
			
			// aapt resource value: 0x7f080004
			public const int appbar_scrolling_view_behavior = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int bottom_sheet_behavior = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int character_counter_content_description = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int character_counter_pattern = 2131230727;
			
			// aapt resource value: 0x7f080000
			public const int copy_toast_msg = 2131230720;
			
			// aapt resource value: 0x7f080030
			public const int demo_max_label = 2131230768;
			
			// aapt resource value: 0x7f08002f
			public const int demo_min_label = 2131230767;
			
			// aapt resource value: 0x7f080031
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131230769;
			
			// aapt resource value: 0x7f080008
			public const int fab_transformation_scrim_behavior = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int fab_transformation_sheet_behavior = 2131230729;
			
			// aapt resource value: 0x7f080001
			public const int fallback_menu_item_copy_link = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int fallback_menu_item_open_in_browser = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int fallback_menu_item_share_link = 2131230723;
			
			// aapt resource value: 0x7f08000a
			public const int hide_bottom_view_on_scroll_behavior = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int mtrl_chip_close_icon_content_description = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int password_toggle_content_description = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int path_password_eye = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int path_password_eye_mask_strike_through = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int path_password_eye_mask_visible = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int path_password_strike_through = 2131230736;
			
			// aapt resource value: 0x7f08002c
			public const int search_menu_title = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int status_bar_notification_info_overflow = 2131230765;
			
			// aapt resource value: 0x7f080032
			public const int view_scroll_translation_autohide_behavior = 2131230770;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
