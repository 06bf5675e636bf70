#pragma warning disable 1591

namespace VALNOTEC.Config.Two.Android {
	
	
	public partial class Resource {
		
		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f070000
			public const int Empty = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int file_paths = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int image_share_filepaths = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int xamarin_essentials_fileprovider_file_paths = 2131165187;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
