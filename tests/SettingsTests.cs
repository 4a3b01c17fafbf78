/*
 * Checks that the settings dialog saves its fields and that a fresh Reload reads them back, with
 * the user name and password kept out of user.config and the password not readable as text in
 * user.ext.config. It also checks that config.ini next to the program supplies the program-wide
 * values.
 */
using System.IO;
using System.Windows.Forms;
using PopupPlatform;
using Xunit;

namespace BusinessGlossaryAnywhere.Tests
{
    public class SettingsTests : ProgramTest
    {
        [Fact]
        public void SettingsDialogSavesAndANewLoadReadsThemBack()
        {
            SettingsDlg dialog = NewSettingsDialog();
            Get<TextBox>(dialog, "txtServerName").Text = "http://glossary.example";
            Get<TextBox>(dialog, "txtPort").Text = "8443";
            Get<TextBox>(dialog, "txtUserName").Text = "alice";
            Get<TextBox>(dialog, "txtPassword").Text = "s3cret-pw";
            Get<RadioButton>(dialog, "rbLarge").Checked = true;
            // rbLarge is stored as font size "l" and rbFifty as result count "50".
            Get<RadioButton>(dialog, "rbFifty").Checked = true;
            Get<CheckBox>(dialog, "chkUseMouseCapture").Checked = false;
            // ApplySettings writes to the data folder, as the file reads below show.
            dialog.ApplySettings();

            string folder = CommonUtils.GetApplicationDataFolder();
            string userConfig = File.ReadAllText(Path.Combine(folder, "user.config"));
            Assert.Contains("glossary.example", userConfig);
            Assert.DoesNotContain("alice", userConfig);
            Assert.DoesNotContain("s3cret-pw", userConfig);
            byte[] encrypted = File.ReadAllBytes(Path.Combine(folder, "user.ext.config"));
            Assert.DoesNotContain("s3cret-pw", System.Text.Encoding.UTF8.GetString(encrypted));

            Settings.Instance.Reload();
            Assert.Equal("alice", Settings.Instance.UserName);
            Assert.Equal("s3cret-pw", Settings.Instance.Password);
            Assert.Equal("l", Settings.Instance.FontSize);
            Assert.Equal("50", Settings.Instance.InitialResultCount);
            Assert.False(Settings.Instance.MouseCapture);
            // The search address joins the server name and port and ends with "/".
            Assert.Equal("http://glossary.example:8443/", Settings.Instance.SearchUrl);
        }

        [Fact]
        public void ConfigIniSuppliesTheApplicationWideValues()
        {
            // config.ini next to the program points at http://localhost:9080.
            Assert.Equal("Business Glossary Anywhere", AppSettings.Instance.ApplicationName);
            // These two switches come from config.ini, not from the user's settings.
            Assert.True(Settings.Instance.EnableHostConfiguration);
            Assert.False(Settings.Instance.EnableDesktopSSOConfiguration);
            Assert.Equal("http://localhost:9080/", Settings.Instance.SearchUrl);
        }
    }
}
