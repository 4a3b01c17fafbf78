using System;
using System.Globalization;

namespace PopupPlatform
{
    public static class BidiUtils
    {
        private static readonly string[] fLanguageCodes = { "en-US", "ar", "he-IL", "fr-FR", "de-DE", "es-ES", "it-IT", "pt-BR", "ja-JP", "ko-KR", "zh-CN", "zh-TW", "ru-RU" };

        /// <summary>
        /// True when the first strongly directional character is right-to-left.
        /// </summary>
        public static bool isFirstStrongRTLChar(string str)
        {
            return analyzeBidiTextDirection(str) == BidiTextDirection.BIDI_DIR_RTL;
        }

        /// <summary>
        /// The direction of the first strong character: a Hebrew or Arabic letter is RTL, any other
        /// letter LTR; text without letters is LTR.
        /// </summary>
        public static int analyzeBidiTextDirection(string str)
        {
            foreach (char ch in str ?? String.Empty)
            {
                if ((ch >= '\u0590' && ch <= '\u08FF') || (ch >= '\uFB1D' && ch <= '\uFDFF') || (ch >= '\uFE70' && ch <= '\uFEFF'))
                    return BidiTextDirection.BIDI_DIR_RTL;
                if (Char.IsLetter(ch))
                    return BidiTextDirection.BIDI_DIR_LTR;
            }
            return BidiTextDirection.BIDI_DIR_LTR;
        }

        /// <summary>
        /// A language code the settings dialog offers. An empty or unknown code becomes the system
        /// culture's when that is offered, else en-US.
        /// </summary>
        public static string getLocale(string languageCode)
        {
            foreach (string code in fLanguageCodes)
            {
                if (code == languageCode)
                    return code;
            }
            string system = CultureInfo.InstalledUICulture.Name;
            foreach (string code in fLanguageCodes)
            {
                if (code == system || code == CultureInfo.InstalledUICulture.TwoLetterISOLanguageName)
                    return code;
            }
            return "en-US";
        }
    }
}
