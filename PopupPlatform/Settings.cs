/*
 * Keeps the user's choices as typed properties over ApplicationSettingsBase. These cover mouse and
 * hotkey capture, the glossary server, sign-in, the welcome screen, result count, font size,
 * language and the selected search classes. Each property is stored under its own name, with the
 * default its attribute gives. Callers change properties on the shared Instance and then call
 * SaveSettings, which reads every property before Save so that CustomizedSettingsProvider receives
 * all of them. ServerName and Port fall back to AppSettings when their stored text is empty, and
 * SearchUrl builds the base address from the two. CurrentUILanguage, IsBasicUser and the two
 * Enable...Configuration properties are not stored.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace PopupPlatform
{
    /// <summary>
    /// The user's settings, kept by CustomizedSettingsProvider in user.config (user name and
    /// password in the encrypted user.ext.config). The application-wide values come from config.ini
    /// through AppSettings.
    /// </summary>
    [SettingsProvider(typeof(CustomizedSettingsProvider))]
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// The RegisterHotKey modifier set; the numbers are the ones SettingsDlg puts in its combos.
        /// </summary>
        [Flags]
        public enum FSMODIFIERS
        {
            /// <summary>
            /// The values match Win32's MOD_ALT, MOD_CONTROL and MOD_SHIFT, so a combined value
            /// goes to RegisterHotKey unchanged; Control with Shift is 2 | 4 = 6.
            /// </summary>
            None = 0,
            Alt = 1,
            Control = 2,
            Shift = 4
        }

        /// <summary>
        /// Built the first time the class is used and passed through SettingsBase.Synchronized, so
        /// the base class locks around its value reads and writes when several threads use this
        /// instance.
        /// </summary>
        private static Settings fInstance = (Settings)Synchronized(new Settings());

        public static Settings Instance
        {
            get { return fInstance; }
        }

        public void SaveSettings()
        {
            // The provider writes the whole user.config from the values it is given, and Mono
            // hands it only the values read so far: every value is read first.
            foreach (SettingsProperty property in Properties)
            {
                // The value is thrown away; the read itself is what makes the base class load the
                // property.
                object value = this[property.Name];
            }
            Save();
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool MouseCapture
        {
            get { return (bool)this["MouseCapture"]; }
            set { this["MouseCapture"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public int MouseCaptureButton
        {
            get { return (int)this["MouseCaptureButton"]; }
            set { this["MouseCaptureButton"] = value; }
        }

        /// <summary>
        /// Kept as a plain int, unlike the FSMODIFIERS properties below, so the getter's cast needs
        /// the stored value to come back as an int.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public int MouseCaptureModifiers
        {
            get { return (int)this["MouseCaptureModifiers"]; }
            set { this["MouseCaptureModifiers"] = value; }
        }

        /// <summary>
        /// The default text goes through Color's type converter, so the known color name Red
        /// becomes Color.Red.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Red")]
        public Color MouseDraggingLineColor
        {
            get { return (Color)this["MouseDraggingLineColor"]; }
            set { this["MouseDraggingLineColor"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CaptureAtCaret
        {
            get { return (bool)this["CaptureAtCaret"]; }
            set { this["CaptureAtCaret"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("F9")]
        public Keys CaptureAtCaretKeyCode
        {
            get { return (Keys)this["CaptureAtCaretKeyCode"]; }
            set { this["CaptureAtCaretKeyCode"] = value; }
        }

        /// <summary>
        /// Nothing in this class derives this text from CaptureAtCaretKeyCode, so a caller that
        /// changes the key sets both to keep them matching; the same holds for the clipboard pair
        /// below.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("F9")]
        public string CaptureAtCaretKeyDesc
        {
            get { return (string)this["CaptureAtCaretKeyDesc"]; }
            set { this["CaptureAtCaretKeyDesc"] = value; }
        }

        /// <summary>
        /// The default text is read by the enum's type converter, giving FSMODIFIERS.Control, which
        /// is 2; a combination is written as comma-separated names, for example "Control, Shift".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Control")]
        public FSMODIFIERS CaptureAtCaretModifiers
        {
            get { return (FSMODIFIERS)this["CaptureAtCaretModifiers"]; }
            set { this["CaptureAtCaretModifiers"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CaptureFromClipboard
        {
            get { return (bool)this["CaptureFromClipboard"]; }
            set { this["CaptureFromClipboard"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("F8")]
        public Keys CaptureFromClipboardKeyCode
        {
            get { return (Keys)this["CaptureFromClipboardKeyCode"]; }
            set { this["CaptureFromClipboardKeyCode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("F8")]
        public string CaptureFromClipboardKeyDesc
        {
            get { return (string)this["CaptureFromClipboardKeyDesc"]; }
            set { this["CaptureFromClipboardKeyDesc"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Control")]
        public FSMODIFIERS CaptureFromClipboardModifiers
        {
            get { return (FSMODIFIERS)this["CaptureFromClipboardModifiers"]; }
            set { this["CaptureFromClipboardModifiers"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ServerName
        {
            get
            {
                // A null or empty stored name falls back to AppSettings, so storing "" brings back
                // the application-wide server rather than leaving it blank; the stored text is
                // returned only when it is not empty.
                string name = (string)this["ServerName"];
                return String.IsNullOrEmpty(name) ? AppSettings.Instance.ServerName : name;
            }
            set { this["ServerName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Port
        {
            get
            {
                // Same fallback as ServerName: with "" stored and AppSettings.Instance.Port giving
                // "9443", this returns "9443".
                string port = (string)this["Port"];
                return String.IsNullOrEmpty(port) ? AppSettings.Instance.Port : port;
            }
            set { this["Port"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string UserName
        {
            get { return (string)this["UserName"]; }
            set { this["UserName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Password
        {
            get { return (string)this["Password"]; }
            set { this["Password"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EnableDesktopSSO
        {
            get { return (bool)this["EnableDesktopSSO"]; }
            set { this["EnableDesktopSSO"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowWelcomeScreen
        {
            get { return (bool)this["ShowWelcomeScreen"]; }
            set { this["ShowWelcomeScreen"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("20")]
        public string InitialResultCount
        {
            // Kept as text, so the getter returns whatever was stored without checking that it is
            // a number.
            get { return (string)this["InitialResultCount"]; }
            set { this["InitialResultCount"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("m")]
        public string FontSize
        {
            get { return (string)this["FontSize"]; }
            set { this["FontSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string UILanguageCode
        {
            get { return (string)this["UILanguageCode"]; }
            set { this["UILanguageCode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string CustomizedText
        {
            get { return (string)this["CustomizedText"]; }
            set { this["CustomizedText"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("60")]
        public int UpdateAutoSuggestInterval
        {
            get { return (int)this["UpdateAutoSuggestInterval"]; }
            set { this["UpdateAutoSuggestInterval"] = value; }
        }

        /// <summary>
        /// With no DefaultSettingValue, nothing stored leaves the value null, which is what starts
        /// the fill below.
        /// </summary>
        [UserScopedSetting]
        public List<string> SelectedSearchClasses
        {
            get
            {
                // A list is stored as XML; with none stored, every searchable class is selected.
                List<string> classes = (List<string>)this["SelectedSearchClasses"];
                if (classes == null)
                {
                    classes = new List<string>();
                    foreach (KeyValuePair<string, string> pair in BGConsts.GetSearchableClasses())
                    {
                        // Classes whose value is the empty string are left out; with pairs A to
                        // "Term" and B to "" the list is just A.
                        if (pair.Value != String.Empty)
                            classes.Add(pair.Key);
                    }
                    // Storing the built list means later reads return it without rebuilding, and
                    // it is among the values SaveSettings passes on.
                    this["SelectedSearchClasses"] = classes;
                }
                return classes;
            }
            set { this["SelectedSearchClasses"] = value; }
        }

        /// <summary>
        /// The language of the running user interface; not stored.
        /// </summary>
        public string CurrentUILanguage { get; set; }

        /// <summary>
        /// Whether the server reported a basic user; not stored.
        /// </summary>
        public bool IsBasicUser { get; set; }

        /// <summary>
        /// Read straight from AppSettings on each get; there is no setter, and nothing is stored
        /// for this or for EnableDesktopSSOConfiguration.
        /// </summary>
        public bool EnableHostConfiguration
        {
            get { return AppSettings.Instance.EnableHostConfiguration; }
        }

        public bool EnableDesktopSSOConfiguration
        {
            get { return AppSettings.Instance.EnableDesktopSSOConfiguration; }
        }

        /// <summary>
        /// The glossary's base address, ending with '/'. A server name that holds its scheme keeps
        /// it; otherwise https is used.
        /// </summary>
        public string SearchUrl
        {
            get
            {
                // Surrounding spaces and every trailing '/' are removed, so exactly one '/' ends
                // the result; "srv//" becomes "srv".
                string server = ServerName.Trim().TrimEnd('/');
                if (!server.StartsWith("http://", StringComparison.OrdinalIgnoreCase) &&
                    !server.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    server = "https://" + server;
                }
                string port = Port.Trim();
                return port == String.Empty ? server + "/" : server + ":" + port + "/";
            }
        }
    }
}
