namespace Application.Core.Resources {
    /// <summary>
    ///   Klasa zasobu wyszukiwania o określonym typie itd.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą klasy StronglyTypedResourceBuilder,
    // narzędzie emitowania klas na podstawie pliku zasobu, działające dotąd, póki nie zostanie
    // dodane lub usunięte wystąpienie nazwy w pliku zasobu, a nie przy refaktoryzacji.
    // Aby dodać lub usunąć obiekt członkowski, należy zmodyfikować plik .ResX, a następnie ponownie uruchomić narzędzie
    // narzędzie generowania (zwykle za pomocą właściwości Custom Tool w programie Visual Studio).
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Assets {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Assets() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używanej przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Application.Core.Resources.Assets", typeof(Assets).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków używania zasobu wyszukiwania za pomocą określonego typu — wyszukiwanie tego typu.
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
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] Account {
            get {
                object obj = ResourceManager.GetObject("Account", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] blank_talrolor200nb {
            get {
                object obj = ResourceManager.GetObject("blank_talrolor200nb", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] blank_talrolor230nwb {
            get {
                object obj = ResourceManager.GetObject("blank_talrolor230nwb", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] blank_talrolor300w {
            get {
                object obj = ResourceManager.GetObject("blank_talrolor300w", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] blank_epx400 {
            get {
                object obj = ResourceManager.GetObject("blank_epx400", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] blank_epx400xc {
            get {
                object obj = ResourceManager.GetObject("blank_epx400xc", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] blank_lx20b {
            get {
                object obj = ResourceManager.GetObject("blank_lx20b", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] blank_lx2nb {
            get {
                object obj = ResourceManager.GetObject("blank_lx2nb", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] csv {
            get {
                object obj = ResourceManager.GetObject("csv", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Dark {
            get {
                return ResourceManager.GetString("Dark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Events_TALROLOR {
            get {
                return ResourceManager.GetString("Events_TALROLOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Events_LX {
            get {
                return ResourceManager.GetString("Events_LX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] Forum {
            get {
                object obj = ResourceManager.GetObject("Forum", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] icon_app {
            get {
                object obj = ResourceManager.GetObject("icon_app", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] icon_cmi {
            get {
                object obj = ResourceManager.GetObject("icon_cmi", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] icon_emi {
            get {
                object obj = ResourceManager.GetObject("icon_emi", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] icon_firmware {
            get {
                object obj = ResourceManager.GetObject("icon_firmware", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] icon_history {
            get {
                object obj = ResourceManager.GetObject("icon_history", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] icon_monitor {
            get {
                object obj = ResourceManager.GetObject("icon_monitor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] icon_settings {
            get {
                object obj = ResourceManager.GetObject("icon_settings", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] icons {
            get {
                object obj = ResourceManager.GetObject("icons", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] KP32FireButton {
            get {
                object obj = ResourceManager.GetObject("KP32FireButton", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] KP32HelpButton {
            get {
                object obj = ResourceManager.GetObject("KP32HelpButton", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] KP32PanicButton {
            get {
                object obj = ResourceManager.GetObject("KP32PanicButton", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] KPFireButton {
            get {
                object obj = ResourceManager.GetObject("KPFireButton", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] KPHelpButton {
            get {
                object obj = ResourceManager.GetObject("KPHelpButton", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] KPPanicButton {
            get {
                object obj = ResourceManager.GetObject("KPPanicButton", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Light {
            get {
                return ResourceManager.GetString("Light", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] log {
            get {
                object obj = ResourceManager.GetObject("log", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_app_16 {
            get {
                object obj = ResourceManager.GetObject("logo_app_16", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_app_256 {
            get {
                object obj = ResourceManager.GetObject("logo_app_256", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_app_32 {
            get {
                object obj = ResourceManager.GetObject("logo_app_32", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_app_48 {
            get {
                object obj = ResourceManager.GetObject("logo_app_48", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_app_64 {
            get {
                object obj = ResourceManager.GetObject("logo_app_64", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_cmi_16 {
            get {
                object obj = ResourceManager.GetObject("logo_cmi_16", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_cmi_256 {
            get {
                object obj = ResourceManager.GetObject("logo_cmi_256", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_cmi_32 {
            get {
                object obj = ResourceManager.GetObject("logo_cmi_32", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_cmi_48 {
            get {
                object obj = ResourceManager.GetObject("logo_cmi_48", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_cmi_64 {
            get {
                object obj = ResourceManager.GetObject("logo_cmi_64", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_VALNOTEC_czarne {
            get {
                object obj = ResourceManager.GetObject("logo_VALNOTEC_czarne", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_VALNOTEC_czarne_napis {
            get {
                object obj = ResourceManager.GetObject("logo_VALNOTEC_czarne_napis", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_VALNOTEC_RGB {
            get {
                object obj = ResourceManager.GetObject("logo_VALNOTEC_RGB", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_VALNOTEC_RGB_napis {
            get {
                object obj = ResourceManager.GetObject("logo_VALNOTEC_RGB_napis", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_emi_16 {
            get {
                object obj = ResourceManager.GetObject("logo_emi_16", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_emi_256 {
            get {
                object obj = ResourceManager.GetObject("logo_emi_256", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_emi_32 {
            get {
                object obj = ResourceManager.GetObject("logo_emi_32", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_emi_48 {
            get {
                object obj = ResourceManager.GetObject("logo_emi_48", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_emi_64 {
            get {
                object obj = ResourceManager.GetObject("logo_emi_64", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_firmware_16 {
            get {
                object obj = ResourceManager.GetObject("logo_firmware_16", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_firmware_256 {
            get {
                object obj = ResourceManager.GetObject("logo_firmware_256", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_firmware_32 {
            get {
                object obj = ResourceManager.GetObject("logo_firmware_32", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_firmware_48 {
            get {
                object obj = ResourceManager.GetObject("logo_firmware_48", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_firmware_64 {
            get {
                object obj = ResourceManager.GetObject("logo_firmware_64", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_history_16 {
            get {
                object obj = ResourceManager.GetObject("logo_history_16", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_history_256 {
            get {
                object obj = ResourceManager.GetObject("logo_history_256", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_history_32 {
            get {
                object obj = ResourceManager.GetObject("logo_history_32", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_history_48 {
            get {
                object obj = ResourceManager.GetObject("logo_history_48", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_history_64 {
            get {
                object obj = ResourceManager.GetObject("logo_history_64", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_monitor_16 {
            get {
                object obj = ResourceManager.GetObject("logo_monitor_16", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_monitor_256 {
            get {
                object obj = ResourceManager.GetObject("logo_monitor_256", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_monitor_32 {
            get {
                object obj = ResourceManager.GetObject("logo_monitor_32", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_monitor_48 {
            get {
                object obj = ResourceManager.GetObject("logo_monitor_48", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_monitor_64 {
            get {
                object obj = ResourceManager.GetObject("logo_monitor_64", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_settings_16 {
            get {
                object obj = ResourceManager.GetObject("logo_settings_16", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_settings_256 {
            get {
                object obj = ResourceManager.GetObject("logo_settings_256", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_settings_32 {
            get {
                object obj = ResourceManager.GetObject("logo_settings_32", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_settings_48 {
            get {
                object obj = ResourceManager.GetObject("logo_settings_48", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] logo_settings_64 {
            get {
                object obj = ResourceManager.GetObject("logo_settings_64", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] MessageTextOutline {
            get {
                object obj = ResourceManager.GetObject("MessageTextOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] NoneImage {
            get {
                object obj = ResourceManager.GetObject("NoneImage", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] Phone {
            get {
                object obj = ResourceManager.GetObject("Phone", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] PhoneForward {
            get {
                object obj = ResourceManager.GetObject("PhoneForward", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_AccessPoint {
            get {
                object obj = ResourceManager.GetObject("SVG_AccessPoint", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Account {
            get {
                object obj = ResourceManager.GetObject("SVG_Account", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_AccountAlertOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_AccountAlertOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_AccountMultiple {
            get {
                object obj = ResourceManager.GetObject("SVG_AccountMultiple", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_AccountTie {
            get {
                object obj = ResourceManager.GetObject("SVG_AccountTie", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_AlertCircle {
            get {
                object obj = ResourceManager.GetObject("SVG_AlertCircle", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_AlertOctagonOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_AlertOctagonOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ArrowCollapseDown {
            get {
                object obj = ResourceManager.GetObject("SVG_ArrowCollapseDown", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ArrowExpandDown {
            get {
                object obj = ResourceManager.GetObject("SVG_ArrowExpandDown", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ArrowExpandUp {
            get {
                object obj = ResourceManager.GetObject("SVG_ArrowExpandUp", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ArrowRight {
            get {
                object obj = ResourceManager.GetObject("SVG_ArrowRight", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_AvaPro {
            get {
                object obj = ResourceManager.GetObject("SVG_AvaPro", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_BM8000 {
            get {
                object obj = ResourceManager.GetObject("SVG_BM8000", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_CalendarText {
            get {
                object obj = ResourceManager.GetObject("SVG_CalendarText", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Callisto32 {
            get {
                object obj = ResourceManager.GetObject("SVG_Callisto32", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_CallistoW {
            get {
                object obj = ResourceManager.GetObject("SVG_CallistoW", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_CheckCircle {
            get {
                object obj = ResourceManager.GetObject("SVG_CheckCircle", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_CheckCircleOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_CheckCircleOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Chip {
            get {
                object obj = ResourceManager.GetObject("SVG_Chip", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ClassicT {
            get {
                object obj = ResourceManager.GetObject("SVG_ClassicT", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ClipboardListOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_ClipboardListOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ClipboardTextOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_ClipboardTextOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_DragVertical {
            get {
                object obj = ResourceManager.GetObject("SVG_DragVertical", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_DualPowerT {
            get {
                object obj = ResourceManager.GetObject("SVG_DualPowerT", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_VALNOTECConfig2_Horizontal {
            get {
                object obj = ResourceManager.GetObject("SVG_VALNOTECConfig2_Horizontal", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_VALNOTECConfig2_Horizontal_gray {
            get {
                object obj = ResourceManager.GetObject("SVG_VALNOTECConfig2_Horizontal_gray", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_EthernetCable {
            get {
                object obj = ResourceManager.GetObject("SVG_EthernetCable", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_FolderDownload {
            get {
                object obj = ResourceManager.GetObject("SVG_FolderDownload", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_FolderUpload {
            get {
                object obj = ResourceManager.GetObject("SVG_FolderUpload", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_FormatListBulleted {
            get {
                object obj = ResourceManager.GetObject("SVG_FormatListBulleted", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Gd {
            get {
                object obj = ResourceManager.GetObject("SVG_Gd", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_GS_21_22 {
            get {
                object obj = ResourceManager.GetObject("SVG_GS_21_22", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_HelpCircleOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_HelpCircleOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_History {
            get {
                object obj = ResourceManager.GetObject("SVG_History", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Home {
            get {
                object obj = ResourceManager.GetObject("SVG_Home", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_HomeAutomation {
            get {
                object obj = ResourceManager.GetObject("SVG_HomeAutomation", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_HomeGroup {
            get {
                object obj = ResourceManager.GetObject("SVG_HomeGroup", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_IconFirmware {
            get {
                object obj = ResourceManager.GetObject("SVG_IconFirmware", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_IconFirmwareWithoutShield {
            get {
                object obj = ResourceManager.GetObject("SVG_IconFirmwareWithoutShield", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_IconHistory {
            get {
                object obj = ResourceManager.GetObject("SVG_IconHistory", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_IconHistoryWithoutShield {
            get {
                object obj = ResourceManager.GetObject("SVG_IconHistoryWithoutShield", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_IconMonitor {
            get {
                object obj = ResourceManager.GetObject("SVG_IconMonitor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_In {
            get {
                object obj = ResourceManager.GetObject("SVG_In", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_InformationOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_InformationOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_KP16 {
            get {
                object obj = ResourceManager.GetObject("SVG_KP16", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_KP1W {
            get {
                object obj = ResourceManager.GetObject("SVG_KP1W", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_KP3W {
            get {
                object obj = ResourceManager.GetObject("SVG_KP3W", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_LeadPencil {
            get {
                object obj = ResourceManager.GetObject("SVG_LeadPencil", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_MC_10 {
            get {
                object obj = ResourceManager.GetObject("SVG_MC_10", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_MC_30 {
            get {
                object obj = ResourceManager.GetObject("SVG_MC_30", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_MessageAlertOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_MessageAlertOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_MessageSettingsVariant {
            get {
                object obj = ResourceManager.GetObject("SVG_MessageSettingsVariant", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_MessageTextOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_MessageTextOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Mini {
            get {
                object obj = ResourceManager.GetObject("SVG_Mini", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Monitor {
            get {
                object obj = ResourceManager.GetObject("SVG_Monitor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_MovieOpenOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_MovieOpenOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_NoneImage {
            get {
                object obj = ResourceManager.GetObject("SVG_NoneImage", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Osm {
            get {
                object obj = ResourceManager.GetObject("SVG_Osm", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Out {
            get {
                object obj = ResourceManager.GetObject("SVG_Out", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Pencil {
            get {
                object obj = ResourceManager.GetObject("SVG_Pencil", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PencilCircleOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_PencilCircleOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PhoneClassic {
            get {
                object obj = ResourceManager.GetObject("SVG_PhoneClassic", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PhoneForward {
            get {
                object obj = ResourceManager.GetObject("SVG_PhoneForward", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PhoneIncoming {
            get {
                object obj = ResourceManager.GetObject("SVG_PhoneIncoming", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PIR_10 {
            get {
                object obj = ResourceManager.GetObject("SVG_PIR_10", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PIR_30 {
            get {
                object obj = ResourceManager.GetObject("SVG_PIR_30", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PIR_CAM_30 {
            get {
                object obj = ResourceManager.GetObject("SVG_PIR_CAM_30", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Plus {
            get {
                object obj = ResourceManager.GetObject("SVG_Plus", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PowerPlug {
            get {
                object obj = ResourceManager.GetObject("SVG_PowerPlug", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_PowerSocket {
            get {
                object obj = ResourceManager.GetObject("SVG_PowerSocket", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RadioTower {
            get {
                object obj = ResourceManager.GetObject("SVG_RadioTower", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_10 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_10", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_10_Button1 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_10_Button1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_10_Button2 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_10_Button2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_10_Button3 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_10_Button3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_10_Button4 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_10_Button4", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_30 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_30", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_30_Button1 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_30_Button1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_30_Button2 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_30_Button2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_30_Button3 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_30_Button3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_30_Button4 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_30_Button4", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RC_30_Button5 {
            get {
                object obj = ResourceManager.GetObject("SVG_RC_30_Button5", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Reload {
            get {
                object obj = ResourceManager.GetObject("SVG_Reload", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_RouterWireless {
            get {
                object obj = ResourceManager.GetObject("SVG_RouterWireless", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Rs232 {
            get {
                object obj = ResourceManager.GetObject("SVG_Rs232", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_SD_20 {
            get {
                object obj = ResourceManager.GetObject("SVG_SD_20", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ServerNetwork {
            get {
                object obj = ResourceManager.GetObject("SVG_ServerNetwork", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Settings {
            get {
                object obj = ResourceManager.GetObject("SVG_Settings", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_SettingsOutline {
            get {
                object obj = ResourceManager.GetObject("SVG_SettingsOutline", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Sp {
            get {
                object obj = ResourceManager.GetObject("SVG_Sp", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_STAG_30 {
            get {
                object obj = ResourceManager.GetObject("SVG_STAG_30", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_SwapVertical {
            get {
                object obj = ResourceManager.GetObject("SVG_SwapVertical", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_ThermometerLines {
            get {
                object obj = ResourceManager.GetObject("SVG_ThermometerLines", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Thermostat {
            get {
                object obj = ResourceManager.GetObject("SVG_Thermostat", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_TimerSand {
            get {
                object obj = ResourceManager.GetObject("SVG_TimerSand", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_TimeTable {
            get {
                object obj = ResourceManager.GetObject("SVG_TimeTable", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_TooltipEdit {
            get {
                object obj = ResourceManager.GetObject("SVG_TooltipEdit", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Wifi {
            get {
                object obj = ResourceManager.GetObject("SVG_Wifi", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] SVG_Wrench {
            get {
                object obj = ResourceManager.GetObject("SVG_Wrench", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] WhiteValnotec {
            get {
                object obj = ResourceManager.GetObject("WhiteValnotec", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Byte[].
        /// </summary>
        public static byte[] WhiteValnotecLogo {
            get {
                object obj = ResourceManager.GetObject("WhiteValnotecLogo", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
