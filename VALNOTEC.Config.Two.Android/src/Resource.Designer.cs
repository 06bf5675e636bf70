#pragma warning disable 1591

namespace VALNOTEC.Config.Two.Android {
	
	
	/// <summary>
	///  Auto-generated class.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public Resource() {
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f010000
			public const int abc_fade_in = 2130968576;
			
			// aapt resource value: 0x7f010001
			public const int abc_fade_out = 2130968577;
			
			// aapt resource value: 0x7f010002
			public const int abc_grow_fade_in_from_bottom = 2130968578;
			
			// aapt resource value: 0x7f010003
			public const int abc_popup_enter = 2130968579;
			
			// aapt resource value: 0x7f010004
			public const int abc_popup_exit = 2130968580;
			
			// aapt resource value: 0x7f010005
			public const int abc_shrink_fade_out_from_bottom = 2130968581;
			
			// aapt resource value: 0x7f010006
			public const int abc_slide_in_bottom = 2130968582;
			
			// aapt resource value: 0x7f010007
			public const int abc_slide_in_top = 2130968583;
			
			// aapt resource value: 0x7f010008
			public const int abc_slide_out_bottom = 2130968584;
			
			// aapt resource value: 0x7f010009
			public const int abc_slide_out_top = 2130968585;
			
			// aapt resource value: 0x7f01000a
			public const int abc_tooltip_enter = 2130968586;
			
			// aapt resource value: 0x7f01000b
			public const int abc_tooltip_exit = 2130968587;
			
			// aapt resource value: 0x7f01000c
			public const int btn_checkbox_to_checked_box_inner_merged_animation = 2130968588;
			
			// aapt resource value: 0x7f01000d
			public const int btn_checkbox_to_checked_box_outer_merged_animation = 2130968589;
			
			// aapt resource value: 0x7f01000e
			public const int btn_checkbox_to_checked_icon_null_animation = 2130968590;
			
			// aapt resource value: 0x7f01000f
			public const int btn_checkbox_to_unchecked_box_inner_merged_animation = 2130968591;
			
			// aapt resource value: 0x7f010010
			public const int btn_checkbox_to_unchecked_check_path_merged_animation = 2130968592;
			
			// aapt resource value: 0x7f010011
			public const int btn_checkbox_to_unchecked_icon_null_animation = 2130968593;
			
			// aapt resource value: 0x7f010012
			public const int btn_radio_to_off_mtrl_dot_group_animation = 2130968594;
			
			// aapt resource value: 0x7f010013
			public const int btn_radio_to_off_mtrl_ring_outer_animation = 2130968595;
			
			// aapt resource value: 0x7f010014
			public const int btn_radio_to_off_mtrl_ring_outer_path_animation = 2130968596;
			
			// aapt resource value: 0x7f010015
			public const int btn_radio_to_on_mtrl_dot_group_animation = 2130968597;
			
			// aapt resource value: 0x7f010016
			public const int btn_radio_to_on_mtrl_ring_outer_animation = 2130968598;
			
			// aapt resource value: 0x7f010017
			public const int btn_radio_to_on_mtrl_ring_outer_path_animation = 2130968599;
			
			// aapt resource value: 0x7f010018
			public const int design_bottom_sheet_slide_in = 2130968600;
			
			// aapt resource value: 0x7f010019
			public const int design_bottom_sheet_slide_out = 2130968601;
			
			// aapt resource value: 0x7f01001a
			public const int design_snackbar_in = 2130968602;
			
			// aapt resource value: 0x7f01001b
			public const int design_snackbar_out = 2130968603;
			
			// aapt resource value: 0x7f01001c
			public const int slide_down = 2130968604;
			
			// aapt resource value: 0x7f01001d
			public const int slide_up = 2130968605;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Animator {
			
			// aapt resource value: 0x7f020000
			public const int design_appbar_state_list_animator = 2131034112;
			
			// aapt resource value: 0x7f020001
			public const int design_fab_hide_motion_spec = 2131034113;
			
			// aapt resource value: 0x7f020002
			public const int design_fab_show_motion_spec = 2131034114;
			
			// aapt resource value: 0x7f020003
			public const int mtrl_btn_state_list_anim = 2131034115;
			
			// aapt resource value: 0x7f020004
			public const int mtrl_btn_unelevated_state_list_anim = 2131034116;
			
			// aapt resource value: 0x7f020005
			public const int mtrl_chip_state_list_anim = 2131034117;
			
			// aapt resource value: 0x7f020006
			public const int mtrl_fab_hide_motion_spec = 2131034118;
			
			// aapt resource value: 0x7f020007
			public const int mtrl_fab_show_motion_spec = 2131034119;
			
			// aapt resource value: 0x7f020008
			public const int mtrl_fab_transformation_sheet_collapse_spec = 2131034120;
			
			// aapt resource value: 0x7f020009
			public const int mtrl_fab_transformation_sheet_expand_spec = 2131034121;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
		}
	}
}
#pragma warning restore 1591
