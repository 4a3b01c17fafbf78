namespace PopupPlatform {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AppStrings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PopupPlatform.AppStrings", typeof(AppStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ApplicationCaptureTooltip {
            get {
                return ResourceManager.GetString("ApplicationCaptureTooltip", resourceCulture);
            }
        }

        internal static string ApplicationDefaultToolTip {
            get {
                return ResourceManager.GetString("ApplicationDefaultToolTip", resourceCulture);
            }
        }

        internal static string ApplicationKeyboardTooltip {
            get {
                return ResourceManager.GetString("ApplicationKeyboardTooltip", resourceCulture);
            }
        }

        internal static string ApplicationMouseToolTip {
            get {
                return ResourceManager.GetString("ApplicationMouseToolTip", resourceCulture);
            }
        }

        internal static string OrString {
            get {
                return ResourceManager.GetString("OrString", resourceCulture);
            }
        }

        internal static string CaptureDisabledWarning {
            get {
                return ResourceManager.GetString("CaptureDisabledWarning", resourceCulture);
            }
        }

        internal static string CaptureDisabledWarningTitle {
            get {
                return ResourceManager.GetString("CaptureDisabledWarningTitle", resourceCulture);
            }
        }

        internal static string ErrorHttpsConfigruationMessage {
            get {
                return ResourceManager.GetString("ErrorHttpsConfigruationMessage", resourceCulture);
            }
        }

        internal static string ErrorHttpsConfigurationTitle {
            get {
                return ResourceManager.GetString("ErrorHttpsConfigurationTitle", resourceCulture);
            }
        }

        internal static string InvalidSelection {
            get {
                return ResourceManager.GetString("InvalidSelection", resourceCulture);
            }
        }

        internal static string NoModifiersWarning {
            get {
                return ResourceManager.GetString("NoModifiersWarning", resourceCulture);
            }
        }

        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }

        internal static string SelectOneSearchClass {
            get {
                return ResourceManager.GetString("SelectOneSearchClass", resourceCulture);
            }
        }

        internal static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }

        internal static string WarningTitle {
            get {
                return ResourceManager.GetString("WarningTitle", resourceCulture);
            }
        }

        internal static string ToolTipBack {
            get {
                return ResourceManager.GetString("ToolTipBack", resourceCulture);
            }
        }

        internal static string ToolTipForward {
            get {
                return ResourceManager.GetString("ToolTipForward", resourceCulture);
            }
        }

        internal static string ToolTipClose {
            get {
                return ResourceManager.GetString("ToolTipClose", resourceCulture);
            }
        }

        internal static string ToolTipError {
            get {
                return ResourceManager.GetString("ToolTipError", resourceCulture);
            }
        }

        internal static string ToolTipMenu {
            get {
                return ResourceManager.GetString("ToolTipMenu", resourceCulture);
            }
        }

        internal static string ToolTipMinimize {
            get {
                return ResourceManager.GetString("ToolTipMinimize", resourceCulture);
            }
        }

        internal static string ToolTipPin {
            get {
                return ResourceManager.GetString("ToolTipPin", resourceCulture);
            }
        }

        internal static string ToolTipUnpin {
            get {
                return ResourceManager.GetString("ToolTipUnpin", resourceCulture);
            }
        }

        internal static string ToolTipProcessing {
            get {
                return ResourceManager.GetString("ToolTipProcessing", resourceCulture);
            }
        }

        internal static string ToolTipReady {
            get {
                return ResourceManager.GetString("ToolTipReady", resourceCulture);
            }
        }

        internal static string ToolTipSearch {
            get {
                return ResourceManager.GetString("ToolTipSearch", resourceCulture);
            }
        }

        internal static string EnglishLanguage {
            get {
                return ResourceManager.GetString("EnglishLanguage", resourceCulture);
            }
        }

        internal static string ArabicLanguage {
            get {
                return ResourceManager.GetString("ArabicLanguage", resourceCulture);
            }
        }

        internal static string HebrewLanguage {
            get {
                return ResourceManager.GetString("HebrewLanguage", resourceCulture);
            }
        }

        internal static string FrenchLanguage {
            get {
                return ResourceManager.GetString("FrenchLanguage", resourceCulture);
            }
        }

        internal static string GermanLanguage {
            get {
                return ResourceManager.GetString("GermanLanguage", resourceCulture);
            }
        }

        internal static string SpanishLanguage {
            get {
                return ResourceManager.GetString("SpanishLanguage", resourceCulture);
            }
        }

        internal static string ItalianLanguage {
            get {
                return ResourceManager.GetString("ItalianLanguage", resourceCulture);
            }
        }

        internal static string BrazilianPortugueseLanguage {
            get {
                return ResourceManager.GetString("BrazilianPortugueseLanguage", resourceCulture);
            }
        }

        internal static string JapaneseLanguage {
            get {
                return ResourceManager.GetString("JapaneseLanguage", resourceCulture);
            }
        }

        internal static string KoreanLanguage {
            get {
                return ResourceManager.GetString("KoreanLanguage", resourceCulture);
            }
        }

        internal static string ChineseSimpleLanguage {
            get {
                return ResourceManager.GetString("ChineseSimpleLanguage", resourceCulture);
            }
        }

        internal static string ChineseTraditionalLanguage {
            get {
                return ResourceManager.GetString("ChineseTraditionalLanguage", resourceCulture);
            }
        }

        internal static string RussianLanguage {
            get {
                return ResourceManager.GetString("RussianLanguage", resourceCulture);
            }
        }

        internal static string MouseButtonLeft {
            get {
                return ResourceManager.GetString("MouseButtonLeft", resourceCulture);
            }
        }

        internal static string MouseButtonRight {
            get {
                return ResourceManager.GetString("MouseButtonRight", resourceCulture);
            }
        }

        internal static string MouseButtonMiddle {
            get {
                return ResourceManager.GetString("MouseButtonMiddle", resourceCulture);
            }
        }

        internal static string MouseButtonLeftClick {
            get {
                return ResourceManager.GetString("MouseButtonLeftClick", resourceCulture);
            }
        }

        internal static string MouseButtonRightClick {
            get {
                return ResourceManager.GetString("MouseButtonRightClick", resourceCulture);
            }
        }

        internal static string MouseButtonMiddleClick {
            get {
                return ResourceManager.GetString("MouseButtonMiddleClick", resourceCulture);
            }
        }

        internal static string MouseButtonLeftDrag {
            get {
                return ResourceManager.GetString("MouseButtonLeftDrag", resourceCulture);
            }
        }

        internal static string MouseButtonRightDrag {
            get {
                return ResourceManager.GetString("MouseButtonRightDrag", resourceCulture);
            }
        }

        internal static string MouseButtonMiddleDrag {
            get {
                return ResourceManager.GetString("MouseButtonMiddleDrag", resourceCulture);
            }
        }

        internal static string ModulesVersionMismatch {
            get {
                return ResourceManager.GetString("ModulesVersionMismatch", resourceCulture);
            }
        }

        internal static string AboutTitle {
            get {
                return ResourceManager.GetString("AboutTitle", resourceCulture);
            }
        }

        internal static string AboutVersion {
            get {
                return ResourceManager.GetString("AboutVersion", resourceCulture);
            }
        }

        internal static string WelcomeTitle {
            get {
                return ResourceManager.GetString("WelcomeTitle", resourceCulture);
            }
        }

        internal static string WelcomeMouseCapture {
            get {
                return ResourceManager.GetString("WelcomeMouseCapture", resourceCulture);
            }
        }

        internal static string WelcomeClipboardCapture {
            get {
                return ResourceManager.GetString("WelcomeClipboardCapture", resourceCulture);
            }
        }

        internal static string WelcomeFirstInstall {
            get {
                return ResourceManager.GetString("WelcomeFirstInstall", resourceCulture);
            }
        }

        internal static string WelcomeShowAgain {
            get {
                return ResourceManager.GetString("WelcomeShowAgain", resourceCulture);
            }
        }

        internal static string ErrorPageTitle {
            get {
                return ResourceManager.GetString("ErrorPageTitle", resourceCulture);
            }
        }

        internal static string ErrorPageText {
            get {
                return ResourceManager.GetString("ErrorPageText", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap popIke_always_on_top {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("popIke_always_on_top", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap popIke_not_always_on_top {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("popIke_not_always_on_top", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap ready {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ready", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap processing {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("processing", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap error {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("error", resourceCulture)));
            }
        }
    }
}
