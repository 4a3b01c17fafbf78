/*
 * Drives the main window through its own event handlers, menu items and window messages, and
 * checks the pages its browser control loads from the glossary server that ServerTest starts
 * in-process. The constructor builds and shows the form and pumps messages so it finishes loading.
 * It then takes the browser and the search box out of the form by field name and records every
 * address the browser navigates to. Most tests open the start page with Restore first, then search
 * through Search, which fires the Enter key handler. Loaded pumps messages until the page has
 * finished loading and holds the expected text, and every check on page content comes after it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using PopupControls.AutoCompleteTextBox;
using PopupPlatform;
using PopupPlatform.Win32;
using Xunit;

namespace BusinessGlossaryAnywhere.Tests
{
    /// <summary>
    /// The jobs that show pages, through frmMain as the program wires it, with the browser engine
    /// and glossary server stand-ins.
    /// </summary>
    public class BrowserTests : ServerTest
    {
        private frmMain fMain;
        private WebBrowser fBrowser;
        private AutoCompleteTextBox fSearch;
        /// <summary>
        /// Absolute address of each navigation, in order, so a test can check both a page visited
        /// on the way, such as a logout, and the last page loaded.
        /// </summary>
        private List<string> fNavigated = new List<string>();

        public BrowserTests()
        {
            fMain = Program.CreateMainForm();
            fMain.Show();
            // Pumping lets the form run its load handlers before its controls are read.
            Pump();
            fBrowser = Get<WebBrowser>(fMain, "webBrowser1");
            fSearch = Get<AutoCompleteTextBox>(fMain, "txtSearch");
            // Added after the form has loaded, so it records only navigations started by the
            // tests.
            fBrowser.Navigated += (sender, e) => fNavigated.Add(e.Url.AbsoluteUri);
        }

        private string Page
        {
            // Raw HTML of the current document, read again on each access.
            get { return fBrowser.DocumentText; }
        }

        private bool Loaded(string text)
        {
            // Both conditions are needed: the previous page also reports Complete but lacks the
            // new text, and a page still loading may not yet be Complete.
            return PumpUntil(() => fBrowser.ReadyState == WebBrowserReadyState.Complete && Page.Contains(text));
        }

        private void Restore()
        {
            // Opens the start page as the Restore menu item does, and asserts that its "Getting
            // started" text is showing before the test goes on.
            Get<ToolStripMenuItem>(fMain, "restoreToolStripMenuItem").PerformClick();
            Assert.True(Loaded("Getting started"));
        }

        private void Search(string text)
        {
            fSearch.Text = text;
            // The handler is private, so it is invoked by name with an Enter key event, which
            // starts the search; the result page for "Net Sales" then reads "Results for Net
            // Sales".
            Call(fMain, "txtSearch_KeyDown", fSearch, new KeyEventArgs(Keys.Enter));
            Assert.True(Loaded("Results for " + text));
        }

        private void SendMessage(int msg, int wParam)
        {
            Message message = Message.Create(fMain.Handle, msg, new IntPtr(wParam), IntPtr.Zero);
            // WndProc is protected, so it is called by reflection; the message is handled at once
            // on this thread rather than queued.
            typeof(frmMain).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fMain, new object[] { message });
        }

        [Fact]
        public void SearchShowsTheResultPageAndTheFirstPageSwitchesSuggestionsOn()
        {
            Restore();
            // Suggestions switch on only once a page has loaded, and 12 is the number of terms the
            // server returns (ServerTests checks the same count).
            Assert.True(PumpUntil(() => !fSearch.DisablePopup && fSearch.ItemsCache.Items.Count == 12));
            Search("Net Sales");
            Assert.Contains("/bg/term?id=1", Page);
            // After a successful search, the status icon's tooltip shows the ready text.
            Assert.Equal(AppStrings.ToolTipReady, Get<ToolTip>(fMain, "ToolTipDefault").GetToolTip(Get<PictureBox>(fMain, "pbStatus")));

            Get<Button>(fMain, "btnSearch").PerformClick();
            Assert.True(Loaded("Net Sales"));
        }

        [Fact]
        public void OnlyAGlossaryLinkOpensInTheExternalBrowserAtItsFullAddress()
        {
            Restore();
            Search("Net Sales");
            // The creator is held in a private field of the form, so its link rules are checked
            // against a real link on the result page.
            ISearchCreator creator = Get<ISearchCreator>(fMain, "fPopupSearchCreator");
            HtmlElement link = fBrowser.Document.GetElementsByTagName("A")[0];
            Assert.True(creator.AllowLinkInExternalBrowser(link));
            // The page's href is relative; it is completed with the server name and port from the
            // settings.
            Assert.Equal("http://localhost:" + Settings.Instance.Port + "/bg/term?id=1", creator.GetFullContextUrl(link.GetAttribute("href")));
            // Same path on another host is refused, so the decision rests on the host and port,
            // not on the path.
            link.SetAttribute("href", "http://elsewhere.example/bg/term?id=1");
            Assert.False(creator.AllowLinkInExternalBrowser(link));
        }

        [Fact]
        public void BackAndForwardTakeTheTermFromThePageAddress()
        {
            Restore();
            Search("Customer");
            Search("Fiscal Year");
            Button back = Get<Button>(fMain, "btnPrevious");
            // Back is enabled only once the browser has history, so the test waits for it instead
            // of clicking at once.
            Assert.True(PumpUntil(() => back.Enabled));
            back.PerformClick();
            Assert.True(Loaded("Results for Customer"));
            // The search box text comes from the term in the page's address, so it follows the
            // history.
            Assert.Equal("Customer", fSearch.Text);
            Button next = Get<Button>(fMain, "btnNext");
            Assert.True(PumpUntil(() => next.Enabled));
            next.PerformClick();
            Assert.True(Loaded("Results for Fiscal Year"));
            Assert.Equal("Fiscal Year", fSearch.Text);
        }

        [Fact]
        public void DroppedTextAndTheClipboardHotkeySearch()
        {
            DataObject data = new DataObject(DataFormats.Text, "Data Steward");
            // Text dropped on the form with a Link effect is searched like typed text.
            Call(fMain, "frmMain_DragDrop", fMain, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
            Assert.True(Loaded("Results for Data Steward"));

            Clipboard.SetText("Return on Equity");
            // For WM_HOTKEY, wParam carries the hotkey id; with id 1 the form searches the
            // clipboard text and copies it into the search box.
            SendMessage(WindowsAPI.WM_HOTKEY, 1);
            Assert.True(Loaded("Results for Return on Equity"));
            Assert.Equal("Return on Equity", fSearch.Text);
        }

        [Fact]
        public void BadAddressOrCredentialsShowTheErrorPage()
        {
            // A wrong password makes the start page show the internal error page, which is
            // recognised by its BGAInternalErrorPage marker.
            Settings.Instance.Password = "wrong";
            Get<ToolStripMenuItem>(fMain, "restoreToolStripMenuItem").PerformClick();
            Assert.True(Loaded("BGAInternalErrorPage"));
            Assert.Contains(AppStrings.ErrorPageTitle, Page);

            Settings.Instance.Password = "wonderland";
            Settings.Instance.ServerName = "not a server";
            // A server name that is not an address gives the same error page once the settings are
            // applied again.
            Call(fMain, "ReInitializeSettings", "http://localhost/");
            Assert.True(Loaded("BGAInternalErrorPage"));
        }

        [Fact]
        public void GettingStartedAndAServerChangeLoadTheNewServersPages()
        {
            Get<ToolStripMenuItem>(fMain, "gettingStartedToolStripMenuItem").PerformClick();
            Assert.True(PumpUntil(() => fBrowser.DocumentText.Contains("id=\"settings\"")));
            // The getting-started page carries the settings as JSON inside the element with id
            // settings.
            Assert.Contains("\"mouseCapture\":true", fBrowser.Document.GetElementById("settings").InnerText);
            Search("Customer");

            // The old search address, kept so the test can check that the old server is logged out
            // of.
            string oldServer = Settings.Instance.SearchUrl;
            int port = FreePort();
            GlossaryServer.GlossaryServer other = new GlossaryServer.GlossaryServer(port, DataFolder);
            other.Start();
            try
            {
                // Registered before the click that opens the dialog, so the handler can fill in
                // the new port and press OK.
                WhenDialogOpens<SettingsDlg>(dialog =>
                {
                    Get<TextBox>(dialog, "txtPort").Text = port.ToString();
                    Get<Button>(dialog, "btnOk").PerformClick();
                });
                Get<ToolStripMenuItem>(fMain, "settingsToolStripMenuItem").PerformClick();
                // A port change first navigates to the old address plus "logout", then repeats the
                // last search on the new server.
                Assert.True(PumpUntil(() => fNavigated.Contains(oldServer + "logout")));
                Assert.True(Loaded("Results for Customer"));
                Assert.StartsWith("http://localhost:" + port + "/bg/search", fNavigated[fNavigated.Count - 1]);
            }
            finally
            {
                // Stopped in finally, so the second server's port is released even when an
                // assertion fails.
                other.Stop();
            }
        }

        [Fact]
        public void WelcomeScreenFillsItsTextsAndSavesTheShowSetting()
        {
            Settings.Instance.ShowWelcomeScreen = true;
            // Started from another folder, as from a shortcut, the program still finds its page.
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = System.IO.Path.GetTempPath();
            frmWelcome welcome;
            try
            {
                welcome = Program.ShowWelcomeScreen();
            }
            finally
            {
                // Restored in finally, so the later tests run in the original folder.
                Environment.CurrentDirectory = folder;
            }
            WebBrowser browser = Get<WebBrowser>(welcome, "webBrowser1");
            string title = String.Format(AppStrings.WelcomeTitle, AppSettings.Instance.ApplicationName);
            Assert.True(PumpUntil(() => browser.DocumentText.Contains(title)));
            Assert.Contains("Ctrl+F8", browser.DocumentText);
            Assert.Contains("hold Ctrl and click the left mouse button on it; for several words, drag with the left mouse button over them.", browser.DocumentText);
            // RaiseEvent runs the page's own onclick handlers: the first clears the show-welcome
            // box, the second closes the window.
            browser.Document.GetElementById("chkShowWelcome").RaiseEvent("onclick");
            browser.Document.GetElementById("btnOk").RaiseEvent("onclick");
            Assert.True(PumpUntil(() => !welcome.Visible));
            // Reload reads the saved file again, so the assert proves the setting was written, not
            // only changed in memory.
            Settings.Instance.Reload();
            Assert.False(Settings.Instance.ShowWelcomeScreen);
        }

        [Fact]
        public void TheExitMessageEndsTheProgram()
        {
            // After the exit message and one pump, input capture has stopped and the form is no
            // longer among the open forms.
            SendMessage(Messages.WM_EXITBGA, 0);
            Pump();
            Assert.False(InputCapture.Instance.Capturing);
            // OpenForms is a non-generic collection, hence the cast to Form.
            Assert.DoesNotContain(fMain, System.Linq.Enumerable.Cast<Form>(Application.OpenForms));
        }
    }
}
