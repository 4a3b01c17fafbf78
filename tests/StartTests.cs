/*
 * Checks how the program starts and what its tray menu does. Each test builds the main window
 * through Program.CreateMainForm, shows it and pumps messages so its load work runs before
 * anything is asserted. Handlers for modal dialogs are registered before the click that opens
 * them, because the click does not return until the dialog closes. Settings start from the
 * defaults in every test.
 */
using System.Windows.Forms;
using PopupPlatform;
using Xunit;

namespace BusinessGlossaryAnywhere.Tests
{
    public class StartTests : ProgramTest
    {
        /// <summary>
        /// Pumping after Show lets the load handler and any posted messages run before callers read
        /// the window state.
        /// </summary>
        private frmMain StartMain()
        {
            frmMain main = Program.CreateMainForm();
            main.Show();
            Pump();
            return main;
        }

        [Fact]
        public void ProgramStartsMinimizedToTheTrayWithCaptureOn()
        {
            frmMain main = StartMain();
            Assert.Equal(FormWindowState.Minimized, main.WindowState);
            Assert.False(main.ShowInTaskbar);
            Assert.True(Get<NotifyIcon>(main, "notifyIconEnabled").Visible);
            Assert.True(InputCapture.Instance.Capturing);
        }

        [Fact]
        public void WelcomeScreenOpensOnlyWhenTheSettingSaysSo()
        {
            Settings.Instance.ShowWelcomeScreen = false;
            Assert.Null(Program.ShowWelcomeScreen());
            Settings.Instance.ShowWelcomeScreen = true;
            frmWelcome welcome = Program.ShowWelcomeScreen();
            Assert.NotNull(welcome);
            Assert.True(welcome.Visible);
        }

        [Fact]
        public void TrayMenuRestoresPinsShowsAboutAndSettings()
        {
            frmMain main = StartMain();
            Get<ToolStripMenuItem>(main, "restoreToolStripMenuItem").PerformClick();
            Pump();
            Assert.Equal(FormWindowState.Normal, main.WindowState);
            Assert.True(main.ShowInTaskbar);

            Button pin = Get<Button>(main, "btnPinning");
            bool topMost = main.TopMost;
            // The pin is toggled twice, first by a simulated mouse click and then by PerformClick,
            // so both paths must flip TopMost and the second restores the starting value.
            ClickWithTheMouse(pin);
            Assert.Equal(!topMost, main.TopMost);
            pin.PerformClick();
            Assert.Equal(topMost, main.TopMost);

            string aboutName = null;
            // The action reads the label and closes the dialog, which lets the blocked
            // PerformClick below return.
            WhenDialogOpens<DlgAbout>(about => { aboutName = about.Controls["lblName"].Text; about.Close(); });
            Get<ToolStripMenuItem>(main, "aboutToolStripMenuItem").PerformClick();
            Assert.Equal(AppSettings.Instance.ApplicationName, aboutName);

            int tabs = 0;
            WhenDialogOpens<SettingsDlg>(dialog =>
            {
                tabs = Get<TabControl>(dialog, "pgcSettings").TabCount;
                Get<CheckBox>(dialog, "chkShowWelcome").Checked = false;
                Get<Button>(dialog, "btnOk").PerformClick();
            });
            Get<ToolStripMenuItem>(main, "settingsToolStripMenuItem").PerformClick();
            Assert.Equal(4, tabs);
            // Reloading before the check means the asserted value is the one read back, not only
            // the one the dialog set in memory.
            Settings.Instance.Reload();
            Assert.False(Settings.Instance.ShowWelcomeScreen);
        }

        [Fact]
        public void ExitFromTheMenuEndsTheProgram()
        {
            frmMain main = StartMain();
            Settings.Instance.ShowWelcomeScreen = true;
            Program.ShowWelcomeScreen();
            Get<ToolStripMenuItem>(main, "exitToolStripMenuItem").PerformClick();
            // The welcome screen's fade-out does not hold the exit up.
            Assert.Empty(Application.OpenForms);
            // Pumping lets the exit's remaining messages run before capture is checked.
            Pump();
            Assert.False(InputCapture.Instance.Capturing);
        }
    }
}
