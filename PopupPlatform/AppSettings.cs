/*
 * Read-only application settings held in one shared, synchronized instance. Each property reads
 * its value through the customized settings provider and declares a DefaultSettingValue. Each
 * property has only a getter, so nothing here changes the values.
 */
using System.Configuration;

namespace PopupPlatform
{
    /// <summary>
    /// The application-wide values, read from config.ini (next to the program, or the file named
    /// by DefaultConfigSettings= on the command line). They are never saved.
    /// </summary>
    public sealed class AppSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized; the
        /// instance is created when the class is first used.
        /// </summary>
        private static AppSettings fInstance = (AppSettings)Synchronized(new AppSettings());

        public static AppSettings Instance
        {
            get { return fInstance; }
        }

        /// <summary>
        /// Application scope makes the value the same for every user.
        /// </summary>
        [ApplicationScopedSetting, SettingsProvider(typeof(CustomizedApplicationSettingsProvider))]
        [DefaultSettingValue("Business Glossary Anywhere")]
        public string ApplicationName
        {
            get { return (string)this["ApplicationName"]; }
        }

        [ApplicationScopedSetting, SettingsProvider(typeof(CustomizedApplicationSettingsProvider))]
        [DefaultSettingValue("True")]
        public bool EnableHostConfiguration
        {
            get { return (bool)this["EnableHostConfiguration"]; }
        }

        [ApplicationScopedSetting, SettingsProvider(typeof(CustomizedApplicationSettingsProvider))]
        [DefaultSettingValue("False")]
        public bool EnableDesktopSSOConfiguration
        {
            get { return (bool)this["EnableDesktopSSOConfiguration"]; }
        }

        [ApplicationScopedSetting, SettingsProvider(typeof(CustomizedApplicationSettingsProvider))]
        [DefaultSettingValue("http://localhost")]
        public string ServerName
        {
            get { return (string)this["ServerName"]; }
        }

        [ApplicationScopedSetting, SettingsProvider(typeof(CustomizedApplicationSettingsProvider))]
        [DefaultSettingValue("")]
        public string Port
        {
            get { return (string)this["Port"]; }
        }
    }
}
