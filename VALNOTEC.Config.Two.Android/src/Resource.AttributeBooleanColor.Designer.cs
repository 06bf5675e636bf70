#pragma warning disable 1591

namespace VALNOTEC.Config.Two.Android {
	
	
	public partial class Resource {
		
		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean {
			
			public const int abc_action_bar_embed_tabs = 2131558401;
			
			public const int abc_allow_stacked_button_bar = 2131558402;
			
			public const int abc_config_actionMenuItemAllCaps = 2131558403;
			
			public const int mtrl_btn_textappearance_all_caps = 2131558400;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public partial class Color {
			
			public const int DarkAuthorizedPhoneNumberLabel = 2131296523;
			
			public const int DarkAvaKeyLabel = 2131296524;
			
			public const int DarkButtonFilterForeground = 2131296546;
			
			public const int DarkButtonFlatBackground = 2131296547;
			
			public const int DarkButtonFlatBorder = 2131296548;
			
			public const int DarkButtonFlatFocused = 2131296549;
			
			public const int DarkButtonFlatForeground = 2131296550;
			
			public const int DarkButtonFlatOver = 2131296551;
			
			public const int DarkButtonFlatOverBorder = 2131296552;
			
			public const int DarkButtonFlatRipple = 2131296553;
			
			public const int DarkButtonListHeaderBackground = 2131296554;
			
			public const int DarkButtonListHeaderForeground = 2131296555;
			
			public const int DarkButtonListHeaderOver = 2131296556;
			
			public const int DarkButtonRaisedBackground = 2131296557;
			
			public const int DarkButtonRaisedFocus = 2131296558;
			
			public const int DarkButtonRaisedForeground = 2131296559;
			
			public const int DarkCheckBoxFilterBorder = 2131296560;
			
			public const int DarkCheckBoxPasswordIcon = 2131296561;
			
			public const int DarkCheckBoxPasswordIconFocused = 2131296562;
			
			public const int DarkComboBoxItemActive = 2131296563;
			
			public const int DarkComboBoxItemBackground = 2131296564;
			
			public const int DarkComboBoxItemFocused = 2131296565;
			
			public const int DarkComboBoxItemInactive = 2131296566;
			
			public const int DarkComboBoxItemOver = 2131296567;
			
			public const int DarkDetectorLabel = 2131296568;
			
			public const int DarkDialogInfoAlert = 2131296569;
			
			public const int DarkDialogInfoError = 2131296570;
			
			public const int DarkDialogInfoOk = 2131296571;
			
			public const int DarkImagesBackground = 2131296572;
			
			public const int DarkKeypadLabel = 2131296573;
			
			public const int DarkLeftMenuBackground = 2131296574;
			
			public const int DarkLeftMenuHeaderButtonForeground = 2131296575;
			
			public const int DarkLeftMenuHeaderForeground = 2131296576;
			
			public const int DarkLeftMenuItemForeground = 2131296577;
			
			public const int DarkLeftMenuItemListActive = 2131296578;
			
			public const int DarkLeftMenuItemListFocused = 2131296579;
			
			public const int DarkLeftMenuItemListInactive = 2131296580;
			
			public const int DarkLeftMenuItemListOver = 2131296581;
			
			public const int DarkLeftMenuSeparator = 2131296582;
			
			public const int DarkListDevicesFilterDivider = 2131296583;
			
			public const int DarkListItemActiveField = 2131296584;
			
			public const int DarkListItemExpanderForeground = 2131296585;
			
			public const int DarkListItemFocusedField = 2131296586;
			
			public const int DarkListItemIconForeground = 2131296587;
			
			public const int DarkListItemInactiveField = 2131296588;
			
			public const int DarkListItemLineLowerForeground = 2131296589;
			
			public const int DarkListItemLineLowerPartitions = 2131296590;
			
			public const int DarkListItemLineUpperForeground = 2131296591;
			
			public const int DarkMaterialDesignBackground = 2131296525;
			
			public const int DarkMaterialDesignBody = 2131296526;
			
			public const int DarkMaterialDesignCardBackground = 2131296527;
			
			public const int DarkMaterialDesignCardForeground = 2131296528;
			
			public const int DarkMaterialDesignCheckBoxDisabled = 2131296529;
			
			public const int DarkMaterialDesignCheckBoxOff = 2131296530;
			
			public const int DarkMaterialDesignChipBackground = 2131296531;
			
			public const int DarkMaterialDesignColumnHeader = 2131296532;
			
			public const int DarkMaterialDesignDivider = 2131296533;
			
			public const int DarkMaterialDesignListHover = 2131296534;
			
			public const int DarkMaterialDesignListSelection = 2131296535;
			
			public const int DarkMaterialDesignListSelectionInactive = 2131296536;
			
			public const int DarkMaterialDesignPaper = 2131296537;
			
			public const int DarkMaterialDesignSelection = 2131296538;
			
			public const int DarkMaterialDesignSnackbarBackground = 2131296539;
			
			public const int DarkMaterialDesignSnackbarForeground = 2131296540;
			
			public const int DarkMaterialDesignSnackbarMouseOver = 2131296541;
			
			public const int DarkMaterialDesignSnackbarRipple = 2131296542;
			
			public const int DarkMaterialDesignStepperInactiveStep = 2131296543;
			
			public const int DarkMaterialDesignTextBoxBorder = 2131296544;
			
			public const int DarkMaterialDesignToolBarBackground = 2131296545;
			
			public const int DarkMonitorCellularNetwork = 2131296592;
			
			public const int DarkMonitorCommandArgs = 2131296593;
			
			public const int DarkMonitorCommunication = 2131296594;
			
			public const int DarkMonitorDeviceBackgroundLock = 2131296595;
			
			public const int DarkMonitorDeviceBackgroundNoInformation = 2131296596;
			
			public const int DarkMonitorDeviceBackgroundNoViolation = 2131296597;
			
			public const int DarkMonitorDeviceBackgroundOff = 2131296602;
			
			public const int DarkMonitorDeviceBackgroundOn = 2131296601;
			
			public const int DarkMonitorDeviceBackgroundTamper = 2131296598;
			
			public const int DarkMonitorDeviceBackgroundUnused = 2131296599;
			
			public const int DarkMonitorDeviceBackgroundViolation = 2131296600;
			
			public const int DarkMonitorDeviceStatusText = 2131296604;
			
			public const int DarkMonitorDeviceTooltipBackground = 2131296605;
			
			public const int DarkMonitorDeviceTooltipDataText = 2131296606;
			
			public const int DarkMonitorDeviceTooltipInfoText = 2131296607;
			
			public const int DarkMonitorDevicesHeaderText = 2131296603;
			
			public const int DarkMonitorEthernet = 2131296608;
			
			public const int DarkMonitorEvent = 2131296610;
			
			public const int DarkMonitorEventFromTheWirelessDevice = 2131296611;
			
			public const int DarkMonitorForegroundLock = 2131296612;
			
			public const int DarkMonitorForegroundNoInformation = 2131296613;
			
			public const int DarkMonitorForegroundNoViolation = 2131296614;
			
			public const int DarkMonitorForegroundOff = 2131296618;
			
			public const int DarkMonitorForegroundOn = 2131296619;
			
			public const int DarkMonitorForegroundTamper = 2131296615;
			
			public const int DarkMonitorForegroundUnused = 2131296616;
			
			public const int DarkMonitorForegroundViolation = 2131296617;
			
			public const int DarkMonitorLogBackground = 2131296620;
			
			public const int DarkMonitorLogHeader = 2131296621;
			
			public const int DarkMonitorLogText = 2131296622;
			
			public const int DarkMonitorLogTextDate = 2131296623;
			
			public const int DarkMonitorModemResponse = 2131296624;
			
			public const int DarkMonitorOutputNumber = 2131296625;
			
			public const int DarkMonitorOutputOff = 2131296626;
			
			public const int DarkMonitorOutputOn = 2131296627;
			
			public const int DarkMonitorPartitionArmAway = 2131296628;
			
			public const int DarkMonitorPartitionDisarmed = 2131296629;
			
			public const int DarkMonitorPartitionNumber = 2131296630;
			
			public const int DarkMonitorPartitionSleepNight = 2131296631;
			
			public const int DarkMonitorPartitionStayDay = 2131296632;
			
			public const int DarkMonitorReportCellularNetwork = 2131296633;
			
			public const int DarkMonitorReportEthernet = 2131296634;
			
			public const int DarkMonitorReportSms = 2131296635;
			
			public const int DarkMonitorReportWifi = 2131296636;
			
			public const int DarkMonitorSms = 2131296637;
			
			public const int DarkMonitorState = 2131296638;
			
			public const int DarkMonitorStatusDisabled = 2131296639;
			
			public const int DarkMonitorTextColorBlack = 2131296640;
			
			public const int DarkMonitorTextColorGreen = 2131296641;
			
			public const int DarkMonitorTextColorOrange = 2131296642;
			
			public const int DarkMonitorTextColorRed = 2131296643;
			
			public const int DarkMonitorWifi = 2131296609;
			
			public const int DarkPartitionLabel = 2131296644;
			
			public const int DarkPircamLabel = 2131296645;
			
			public const int DarkPrimaryHueLightBrush = 2131296646;
			
			public const int DarkPrimaryHueMidBrush = 2131296647;
			
			public const int DarkPrimaryHueMidForegroundBrush = 2131296648;
			
			public const int DarkProgressBarBackground = 2131296649;
			
			public const int DarkProgressBarForeground = 2131296650;
			
			public const int DarkProgressDialogStepDone = 2131296651;
			
			public const int DarkProgressDialogStepFail = 2131296652;
			
			public const int DarkRemoteLabel = 2131296653;
			
			public const int DarkRightMenuBackground = 2131296654;
			
			public const int DarkRightMenuHeaderForeground = 2131296655;
			
			public const int DarkRightMenuIconForeground = 2131296656;
			
			public const int DarkRightMenuItemForeground = 2131296657;
			
			public const int DarkRightMenuSeparator = 2131296658;
			
			public const int DarkRightMenuShortcutForeground = 2131296659;
			
			public const int DarkScrollBarActive = 2131296660;
			
			public const int DarkScrollBarBackground = 2131296661;
			
			public const int DarkScrollBarForeground = 2131296662;
			
			public const int DarkSirenLabel = 2131296663;
			
			public const int DarkSliderBackground = 2131296664;
			
			public const int DarkSliderBackgroundDisabled = 2131296665;
			
			public const int DarkSliderFocusedBorder = 2131296666;
			
			public const int DarkSliderFocusedForeground = 2131296667;
			
			public const int DarkSliderForeground = 2131296668;
			
			public const int DarkSliderForegroundDisabled = 2131296669;
			
			public const int DarkSmartDeviceLabel = 2131296670;
			
			public const int DarkSmsForwardLabel = 2131296671;
			
			public const int DarkSmsMessageCustomLabel = 2131296698;
			
			public const int DarkSmsNotificationLabel = 2131296672;
			
			public const int DarkSummaryBarBackground = 2131296673;
			
			public const int DarkTextBoxAreaBorder = 2131296674;
			
			public const int DarkTextBoxAreaInactiveBorder = 2131296675;
			
			public const int DarkTextBoxBaseBackground = 2131296676;
			
			public const int DarkTextBoxBaseBackgroundFocused = 2131296677;
			
			public const int DarkTextBoxBaseForeground = 2131296678;
			
			public const int DarkTextBoxBorder = 2131296679;
			
			public const int DarkTextBoxDisabledBackground = 2131296680;
			
			public const int DarkTextBoxHintForeground = 2131296681;
			
			public const int DarkTextBoxPasswordForeground = 2131296682;
			
			public const int DarkTextBoxSearchBackground = 2131296683;
			
			public const int DarkToggleButtonBackgroundChecked = 2131296684;
			
			public const int DarkToggleButtonBackgroundUnchecked = 2131296685;
			
			public const int DarkToggleButtonForegroundChecked = 2131296686;
			
			public const int DarkToggleButtonForegroundUnchecked = 2131296687;
			
			public const int DarkToggleButtonRipple = 2131296688;
			
			public const int DarkTooltipBackground = 2131296689;
			
			public const int DarkTooltipForeground = 2131296690;
			
			public const int DarkTreeListItemBackground = 2131296691;
			
			public const int DarkUserLabel = 2131296692;
			
			public const int DarkValidationErrorBrush = 2131296693;
			
			public const int DarkWindowTitlebarButtonForeground = 2131296694;
			
			public const int DarkWindowTitlebarForeground = 2131296695;
			
			public const int DarkWiredInputLabel = 2131296696;
			
			public const int DarkWiredOutputLabel = 2131296697;
			
			public const int LightAuthorizedPhoneNumberLabel = 2131296347;
			
			public const int LightAvaKeyLabel = 2131296348;
			
			public const int LightButtonFilterForeground = 2131296370;
			
			public const int LightButtonFlatBackground = 2131296371;
			
			public const int LightButtonFlatBorder = 2131296372;
			
			public const int LightButtonFlatFocused = 2131296373;
			
			public const int LightButtonFlatForeground = 2131296374;
			
			public const int LightButtonFlatOver = 2131296375;
			
			public const int LightButtonFlatOverBorder = 2131296376;
			
			public const int LightButtonFlatRipple = 2131296377;
			
			public const int LightButtonListHeaderBackground = 2131296378;
			
			public const int LightButtonListHeaderForeground = 2131296379;
			
			public const int LightButtonListHeaderOver = 2131296380;
			
			public const int LightButtonRaisedBackground = 2131296381;
			
			public const int LightButtonRaisedFocus = 2131296382;
			
			public const int LightButtonRaisedForeground = 2131296383;
			
			public const int LightCheckBoxFilterBorder = 2131296384;
			
			public const int LightCheckBoxPasswordIcon = 2131296385;
			
			public const int LightCheckBoxPasswordIconFocused = 2131296386;
			
			public const int LightComboBoxItemActive = 2131296387;
			
			public const int LightComboBoxItemBackground = 2131296388;
			
			public const int LightComboBoxItemFocused = 2131296389;
			
			public const int LightComboBoxItemInactive = 2131296390;
			
			public const int LightComboBoxItemOver = 2131296391;
			
			public const int LightDetectorLabel = 2131296392;
			
			public const int LightDialogInfoAlert = 2131296393;
			
			public const int LightDialogInfoError = 2131296394;
			
			public const int LightDialogInfoOk = 2131296395;
			
			public const int LightImagesBackground = 2131296396;
			
			public const int LightKeypadLabel = 2131296397;
			
			public const int LightLeftMenuBackground = 2131296398;
			
			public const int LightLeftMenuHeaderButtonForeground = 2131296399;
			
			public const int LightLeftMenuHeaderForeground = 2131296400;
			
			public const int LightLeftMenuItemForeground = 2131296401;
			
			public const int LightLeftMenuItemListActive = 2131296402;
			
			public const int LightLeftMenuItemListFocused = 2131296403;
			
			public const int LightLeftMenuItemListInactive = 2131296404;
			
			public const int LightLeftMenuItemListOver = 2131296405;
			
			public const int LightLeftMenuSeparator = 2131296406;
			
			public const int LightListDevicesFilterDivider = 2131296407;
			
			public const int LightListItemActiveField = 2131296408;
			
			public const int LightListItemExpanderForeground = 2131296409;
			
			public const int LightListItemFocusedField = 2131296410;
			
			public const int LightListItemIconForeground = 2131296411;
			
			public const int LightListItemInactiveField = 2131296412;
			
			public const int LightListItemLineLowerForeground = 2131296413;
			
			public const int LightListItemLineLowerPartitions = 2131296414;
			
			public const int LightListItemLineUpperForeground = 2131296415;
			
			public const int LightMaterialDesignBackground = 2131296349;
			
			public const int LightMaterialDesignBody = 2131296350;
			
			public const int LightMaterialDesignCardBackground = 2131296351;
			
			public const int LightMaterialDesignCardForeground = 2131296352;
			
			public const int LightMaterialDesignCheckBoxDisabled = 2131296353;
			
			public const int LightMaterialDesignCheckBoxOff = 2131296354;
			
			public const int LightMaterialDesignChipBackground = 2131296355;
			
			public const int LightMaterialDesignColumnHeader = 2131296356;
			
			public const int LightMaterialDesignDivider = 2131296357;
			
			public const int LightMaterialDesignListHover = 2131296358;
			
			public const int LightMaterialDesignListSelection = 2131296359;
			
			public const int LightMaterialDesignListSelectionInactive = 2131296360;
			
			public const int LightMaterialDesignPaper = 2131296361;
			
			public const int LightMaterialDesignSelection = 2131296362;
			
			public const int LightMaterialDesignSnackbarBackground = 2131296363;
			
			public const int LightMaterialDesignSnackbarForeground = 2131296364;
			
			public const int LightMaterialDesignSnackbarMouseOver = 2131296365;
			
			public const int LightMaterialDesignSnackbarRipple = 2131296366;
			
			public const int LightMaterialDesignStepperInactiveStep = 2131296367;
			
			public const int LightMaterialDesignTextBoxBorder = 2131296368;
			
			public const int LightMaterialDesignToolBarBackground = 2131296369;
			
			public const int LightMonitorCellularNetwork = 2131296416;
			
			public const int LightMonitorCommandArgs = 2131296417;
			
			public const int LightMonitorCommunication = 2131296418;
			
			public const int LightMonitorDeviceBackgroundLock = 2131296419;
			
			public const int LightMonitorDeviceBackgroundNoInformation = 2131296420;
			
			public const int LightMonitorDeviceBackgroundNoViolation = 2131296421;
			
			public const int LightMonitorDeviceBackgroundOff = 2131296426;
			
			public const int LightMonitorDeviceBackgroundOn = 2131296425;
			
			public const int LightMonitorDeviceBackgroundTamper = 2131296422;
			
			public const int LightMonitorDeviceBackgroundUnused = 2131296423;
			
			public const int LightMonitorDeviceBackgroundViolation = 2131296424;
			
			public const int LightMonitorDeviceStatusText = 2131296428;
			
			public const int LightMonitorDeviceTooltipBackground = 2131296429;
			
			public const int LightMonitorDeviceTooltipDataText = 2131296430;
			
			public const int LightMonitorDeviceTooltipInfoText = 2131296431;
			
			public const int LightMonitorDevicesHeaderText = 2131296427;
			
			public const int LightMonitorEthernet = 2131296432;
			
			public const int LightMonitorEvent = 2131296434;
			
			public const int LightMonitorEventFromTheWirelessDevice = 2131296435;
			
			public const int LightMonitorForegroundLock = 2131296436;
			
			public const int LightMonitorForegroundNoInformation = 2131296437;
			
			public const int LightMonitorForegroundNoViolation = 2131296438;
			
			public const int LightMonitorForegroundOff = 2131296442;
			
			public const int LightMonitorForegroundOn = 2131296443;
			
			public const int LightMonitorForegroundTamper = 2131296439;
			
			public const int LightMonitorForegroundUnused = 2131296440;
			
			public const int LightMonitorForegroundViolation = 2131296441;
			
			public const int LightMonitorLogBackground = 2131296444;
			
			public const int LightMonitorLogHeader = 2131296445;
			
			public const int LightMonitorLogText = 2131296446;
			
			public const int LightMonitorLogTextDate = 2131296447;
			
			public const int LightMonitorModemResponse = 2131296448;
			
			public const int LightMonitorOutputNumber = 2131296449;
			
			public const int LightMonitorOutputOff = 2131296450;
			
			public const int LightMonitorOutputOn = 2131296451;
			
			public const int LightMonitorPartitionArmAway = 2131296452;
			
			public const int LightMonitorPartitionDisarmed = 2131296453;
			
			public const int LightMonitorPartitionNumber = 2131296454;
			
			public const int LightMonitorPartitionSleepNight = 2131296455;
			
			public const int LightMonitorPartitionStayDay = 2131296456;
			
			public const int LightMonitorReportCellularNetwork = 2131296457;
			
			public const int LightMonitorReportEthernet = 2131296458;
			
			public const int LightMonitorReportSms = 2131296459;
			
			public const int LightMonitorReportWifi = 2131296460;
			
			public const int LightMonitorSms = 2131296461;
			
			public const int LightMonitorState = 2131296462;
			
			public const int LightMonitorStatusDisabled = 2131296463;
			
			public const int LightMonitorTextColorBlack = 2131296464;
			
			public const int LightMonitorTextColorGreen = 2131296465;
			
			public const int LightMonitorTextColorOrange = 2131296466;
			
			public const int LightMonitorTextColorRed = 2131296467;
			
			public const int LightMonitorWifi = 2131296433;
			
			public const int LightPartitionLabel = 2131296468;
			
			public const int LightPircamLabel = 2131296469;
			
			public const int LightPrimaryHueLightBrush = 2131296470;
			
			public const int LightPrimaryHueMidBrush = 2131296471;
			
			public const int LightPrimaryHueMidForegroundBrush = 2131296472;
			
			public const int LightProgressBarBackground = 2131296473;
			
			public const int LightProgressBarForeground = 2131296474;
			
			public const int LightProgressDialogStepDone = 2131296475;
			
			public const int LightProgressDialogStepFail = 2131296476;
			
			public const int LightRemoteLabel = 2131296477;
			
			public const int LightRightMenuBackground = 2131296478;
			
			public const int LightRightMenuHeaderForeground = 2131296479;
			
			public const int LightRightMenuIconForeground = 2131296480;
			
			public const int LightRightMenuItemForeground = 2131296481;
			
			public const int LightRightMenuSeparator = 2131296482;
			
			public const int LightRightMenuShortcutForeground = 2131296483;
			
			public const int LightScrollBarActive = 2131296484;
			
			public const int LightScrollBarBackground = 2131296485;
			
			public const int LightScrollBarForeground = 2131296486;
			
			public const int LightSirenLabel = 2131296487;
			
			public const int LightSliderBackground = 2131296488;
			
			public const int LightSliderBackgroundDisabled = 2131296489;
			
			public const int LightSliderFocusedBorder = 2131296490;
			
			public const int LightSliderFocusedForeground = 2131296491;
			
			public const int LightSliderForeground = 2131296492;
			
			public const int LightSliderForegroundDisabled = 2131296493;
			
			public const int LightSmartDeviceLabel = 2131296494;
			
			public const int LightSmsForwardLabel = 2131296495;
			
			public const int LightSmsMessageCustomLabel = 2131296522;
			
			public const int LightSmsNotificationLabel = 2131296496;
			
			public const int LightSummaryBarBackground = 2131296497;
			
			public const int LightTextBoxAreaBorder = 2131296498;
			
			public const int LightTextBoxAreaInactiveBorder = 2131296499;
			
			public const int LightTextBoxBaseBackground = 2131296500;
			
			public const int LightTextBoxBaseBackgroundFocused = 2131296501;
			
			public const int LightTextBoxBaseForeground = 2131296502;
			
			public const int LightTextBoxBorder = 2131296503;
			
			public const int LightTextBoxDisabledBackground = 2131296504;
			
			public const int LightTextBoxHintForeground = 2131296505;
			
			public const int LightTextBoxPasswordForeground = 2131296506;
			
			public const int LightTextBoxSearchBackground = 2131296507;
			
			public const int LightToggleButtonBackgroundChecked = 2131296508;
			
			public const int LightToggleButtonBackgroundUnchecked = 2131296509;
			
			public const int LightToggleButtonForegroundChecked = 2131296510;
			
			public const int LightToggleButtonForegroundUnchecked = 2131296511;
			
			public const int LightToggleButtonRipple = 2131296512;
			
			public const int LightTooltipBackground = 2131296513;
			
			public const int LightTooltipForeground = 2131296514;
			
			public const int LightTreeListItemBackground = 2131296515;
			
			public const int LightUserLabel = 2131296516;
			
			public const int LightValidationErrorBrush = 2131296517;
			
			public const int LightWindowTitlebarButtonForeground = 2131296518;
			
			public const int LightWindowTitlebarForeground = 2131296519;
			
			public const int LightWiredInputLabel = 2131296520;
			
			public const int LightWiredOutputLabel = 2131296521;
			
			public const int abc_background_cache_hint_selector_material_dark = 2131296699;
			
			public const int abc_background_cache_hint_selector_material_light = 2131296700;
			
			public const int abc_btn_colored_borderless_text_material = 2131296701;
			
			public const int abc_btn_colored_text_material = 2131296702;
			
			public const int abc_color_highlight_material = 2131296703;
			
			public const int abc_hint_foreground_material_dark = 2131296704;
			
			public const int abc_hint_foreground_material_light = 2131296705;
			
			public const int abc_input_method_navigation_guard = 2131296279;
			
			public const int abc_primary_text_disable_only_material_dark = 2131296706;
			
			public const int abc_primary_text_disable_only_material_light = 2131296707;
			
			public const int abc_primary_text_material_dark = 2131296708;
			
			public const int abc_primary_text_material_light = 2131296709;
			
			public const int abc_search_url_text = 2131296710;
			
			public const int abc_search_url_text_normal = 2131296280;
			
			public const int abc_search_url_text_pressed = 2131296281;
			
			public const int abc_search_url_text_selected = 2131296282;
			
			public const int abc_secondary_text_material_dark = 2131296711;
			
			public const int abc_secondary_text_material_light = 2131296712;
			
			public const int abc_tint_btn_checkable = 2131296713;
			
			public const int abc_tint_default = 2131296714;
			
			public const int abc_tint_edittext = 2131296715;
			
			public const int abc_tint_seek_thumb = 2131296716;
			
			public const int abc_tint_spinner = 2131296717;
			
			public const int abc_tint_switch_track = 2131296718;
			
			public const int accent_material_dark = 2131296283;
			
			public const int accent_material_light = 2131296284;
			
			public const int background_floating_material_dark = 2131296285;
			
			public const int background_floating_material_light = 2131296286;
			
			public const int background_material_dark = 2131296287;
			
			public const int background_material_light = 2131296288;
			
			public const int bright_foreground_disabled_material_dark = 2131296289;
			
			public const int bright_foreground_disabled_material_light = 2131296290;
			
			public const int bright_foreground_inverse_material_dark = 2131296291;
			
			public const int bright_foreground_inverse_material_light = 2131296292;
			
			public const int bright_foreground_material_dark = 2131296293;
			
			public const int bright_foreground_material_light = 2131296294;
			
			public const int browser_actions_bg_grey = 2131296256;
			
			public const int browser_actions_divider_color = 2131296257;
			
			public const int browser_actions_text_color = 2131296258;
			
			public const int browser_actions_title_color = 2131296259;
			
			public const int button_material_dark = 2131296295;
			
			public const int button_material_light = 2131296296;
			
			public const int cardview_dark_background = 2131296339;
			
			public const int cardview_light_background = 2131296340;
			
			public const int cardview_shadow_end_color = 2131296341;
			
			public const int cardview_shadow_start_color = 2131296342;
			
			public const int design_bottom_navigation_shadow_color = 2131296260;
			
			public const int design_default_color_primary = 2131296261;
			
			public const int design_default_color_primary_dark = 2131296262;
			
			public const int design_error = 2131296719;
			
			public const int design_fab_shadow_end_color = 2131296263;
			
			public const int design_fab_shadow_mid_color = 2131296264;
			
			public const int design_fab_shadow_start_color = 2131296265;
			
			public const int design_fab_stroke_end_inner_color = 2131296266;
			
			public const int design_fab_stroke_end_outer_color = 2131296267;
			
			public const int design_fab_stroke_top_inner_color = 2131296268;
			
			public const int design_fab_stroke_top_outer_color = 2131296269;
			
			public const int design_snackbar_background_color = 2131296270;
			
			public const int design_tint_password_toggle = 2131296720;
			
			public const int dim_foreground_disabled_material_dark = 2131296297;
			
			public const int dim_foreground_disabled_material_light = 2131296298;
			
			public const int dim_foreground_material_dark = 2131296299;
			
			public const int dim_foreground_material_light = 2131296300;
			
			public const int error_color_material_dark = 2131296301;
			
			public const int error_color_material_light = 2131296302;
			
			public const int fastscroll_thumb_active_color = 2131296345;
			
			public const int fastscroll_thumb_inactive_color = 2131296346;
			
			public const int foreground_material_dark = 2131296303;
			
			public const int foreground_material_light = 2131296304;
			
			public const int highlighted_text_material_dark = 2131296305;
			
			public const int highlighted_text_material_light = 2131296306;
			
			public const int material_blue_grey_800 = 2131296307;
			
			public const int material_blue_grey_900 = 2131296308;
			
			public const int material_blue_grey_950 = 2131296309;
			
			public const int material_deep_teal_200 = 2131296310;
			
			public const int material_deep_teal_500 = 2131296311;
			
			public const int material_grey_100 = 2131296312;
			
			public const int material_grey_300 = 2131296313;
			
			public const int material_grey_50 = 2131296314;
			
			public const int material_grey_600 = 2131296315;
			
			public const int material_grey_800 = 2131296316;
			
			public const int material_grey_850 = 2131296317;
			
			public const int material_grey_900 = 2131296318;
			
			public const int mtrl_bottom_nav_colored_item_tint = 2131296721;
			
			public const int mtrl_bottom_nav_item_tint = 2131296722;
			
			public const int mtrl_btn_bg_color_disabled = 2131296271;
			
			public const int mtrl_btn_bg_color_selector = 2131296723;
			
			public const int mtrl_btn_ripple_color = 2131296724;
			
			public const int mtrl_btn_stroke_color_selector = 2131296725;
			
			public const int mtrl_btn_text_btn_ripple_color = 2131296726;
			
			public const int mtrl_btn_text_color_disabled = 2131296272;
			
			public const int mtrl_btn_text_color_selector = 2131296727;
			
			public const int mtrl_btn_transparent_bg_color = 2131296273;
			
			public const int mtrl_chip_background_color = 2131296728;
			
			public const int mtrl_chip_close_icon_tint = 2131296729;
			
			public const int mtrl_chip_ripple_color = 2131296730;
			
			public const int mtrl_chip_text_color = 2131296731;
			
			public const int mtrl_fab_ripple_color = 2131296732;
			
			public const int mtrl_scrim_color = 2131296274;
			
			public const int mtrl_tabs_colored_ripple_color = 2131296733;
			
			public const int mtrl_tabs_icon_color_selector = 2131296734;
			
			public const int mtrl_tabs_icon_color_selector_colored = 2131296735;
			
			public const int mtrl_tabs_legacy_text_color_selector = 2131296736;
			
			public const int mtrl_tabs_ripple_color = 2131296737;
			
			public const int mtrl_text_btn_text_color_selector = 2131296738;
			
			public const int mtrl_textinput_default_box_stroke_color = 2131296275;
			
			public const int mtrl_textinput_disabled_color = 2131296276;
			
			public const int mtrl_textinput_filled_box_default_background_color = 2131296277;
			
			public const int mtrl_textinput_hovered_box_stroke_color = 2131296278;
			
			public const int notification_action_color_filter = 2131296343;
			
			public const int notification_icon_bg_color = 2131296344;
			
			public const int primary_dark_material_dark = 2131296319;
			
			public const int primary_dark_material_light = 2131296320;
			
			public const int primary_material_dark = 2131296321;
			
			public const int primary_material_light = 2131296322;
			
			public const int primary_text_default_material_dark = 2131296323;
			
			public const int primary_text_default_material_light = 2131296324;
			
			public const int primary_text_disabled_material_dark = 2131296325;
			
			public const int primary_text_disabled_material_light = 2131296326;
			
			public const int ripple_material_dark = 2131296327;
			
			public const int ripple_material_light = 2131296328;
			
			public const int secondary_text_default_material_dark = 2131296329;
			
			public const int secondary_text_default_material_light = 2131296330;
			
			public const int secondary_text_disabled_material_dark = 2131296331;
			
			public const int secondary_text_disabled_material_light = 2131296332;
			
			public const int switch_thumb_disabled_material_dark = 2131296333;
			
			public const int switch_thumb_disabled_material_light = 2131296334;
			
			public const int switch_thumb_material_dark = 2131296739;
			
			public const int switch_thumb_material_light = 2131296740;
			
			public const int switch_thumb_normal_material_dark = 2131296335;
			
			public const int switch_thumb_normal_material_light = 2131296336;
			
			public const int tooltip_background_dark = 2131296337;
			
			public const int tooltip_background_light = 2131296338;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
	}
}
#pragma warning restore 1591
