using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace PopupPlatform
{
    public static class CommonUtils
    {
        private static readonly KeysConverter fKeysConverter = new KeysConverter();

        public static string KeyToText(Keys key)
        {
            return fKeysConverter.ConvertToString(key);
        }

        /// <summary>
        /// "Alt", "Ctrl" and "Shift" joined with "+", from the FSMODIFIERS bits (Alt 1, Ctrl 2,
        /// Shift 4); empty when none is set.
        /// </summary>
        public static string ModifierKeysToText(int modifiers)
        {
            List<string> names = new List<string>();
            if ((modifiers & (int)Settings.FSMODIFIERS.Alt) != 0)
                names.Add("Alt");
            if ((modifiers & (int)Settings.FSMODIFIERS.Control) != 0)
                names.Add("Ctrl");
            if ((modifiers & (int)Settings.FSMODIFIERS.Shift) != 0)
                names.Add("Shift");
            return String.Join("+", names.ToArray());
        }

        /// <summary>
        /// The button's name as the settings dialog lists it: 1 left, 2 right, 4 middle.
        /// </summary>
        public static string MouseButtonToText(int button)
        {
            return MouseButtonText(button, AppStrings.MouseButtonLeft, AppStrings.MouseButtonRight, AppStrings.MouseButtonMiddle);
        }

        /// <summary>
        /// The button's phrasing for a capture of one word ("click the left button").
        /// </summary>
        public static string MouseButtonToTextLower(int button)
        {
            return MouseButtonText(button, AppStrings.MouseButtonLeftClick, AppStrings.MouseButtonRightClick, AppStrings.MouseButtonMiddleClick);
        }

        /// <summary>
        /// The button's phrasing for a capture of several words ("drag with the left button").
        /// </summary>
        public static string MouseButtonToTextAlt(int button)
        {
            return MouseButtonText(button, AppStrings.MouseButtonLeftDrag, AppStrings.MouseButtonRightDrag, AppStrings.MouseButtonMiddleDrag);
        }

        private static string MouseButtonText(int button, string left, string right, string middle)
        {
            switch (button)
            {
                case 1: return left;
                case 2: return right;
                case 4: return middle;
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Only keys that cannot be typed, the function keys, may be a hotkey without a modifier.
        /// </summary>
        public static bool IsKeyValidWithNoModifiers(Keys key)
        {
            return key >= Keys.F1 && key <= Keys.F24;
        }

        /// <summary>
        /// The per-user folder of the program's settings; created if missing. The uninstaller
        /// deletes the same folder.
        /// </summary>
        public static string GetApplicationDataFolder()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IBM\\BusinessGlossaryAnywhere";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        /// <summary>
        /// Makes the chosen language the UI culture of the calling thread.
        /// </summary>
        public static void SetCurrentThreadUICulture()
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(BidiUtils.getLocale(Settings.Instance.UILanguageCode));
            }
            catch (ArgumentException ex)
            {
                DebugOut.WriteToLog(ex);
            }
        }
    }
}
