/*
 * Starts the glossary server in-process with a data folder of its own and points the settings at
 * it, so tests can talk to it over loopback. ServerTest copies terms.txt and server.ini from the
 * program folder unless the test passes its own text, picks a free port, starts the server and
 * sets the server name, port and login. Dispose runs the base cleanup first and then stops the
 * server. ServerTests passes its own server.ini and checks the suggestion loader, the main form's
 * server check and the search address creator against it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using BGAutoComplete;
using PopupControls.AutoCompleteTextBox;
using PopupPlatform;
using Xunit;

namespace BusinessGlossaryAnywhere.Tests
{
    /// <summary>
    /// Runs the glossary server stand-in in-process, on a free port of this machine, and points
    /// the settings at it.
    /// </summary>
    public abstract class ServerTest : ProgramTest
    {
        protected GlossaryServer.GlossaryServer Server;
        /// <summary>
        /// A new folder for each test class instance, so instances do not share server data.
        /// </summary>
        protected string DataFolder = Path.Combine(DataHome, "server-" + Guid.NewGuid().ToString("N"));

        protected ServerTest(string serverSettings = null, string terms = null)
        {
            Directory.CreateDirectory(DataFolder);
            string shipped = AppDomain.CurrentDomain.BaseDirectory;
            File.WriteAllText(Path.Combine(DataFolder, "terms.txt"), terms ?? File.ReadAllText(Path.Combine(shipped, "terms.txt")));
            File.WriteAllText(Path.Combine(DataFolder, "server.ini"), serverSettings ?? File.ReadAllText(Path.Combine(shipped, "server.ini")));
            int port = FreePort();
            Server = new GlossaryServer.GlossaryServer(port, DataFolder);
            Server.Start();
            Settings.Instance.ServerName = "http://localhost";
            Settings.Instance.Port = port.ToString();
            Settings.Instance.UserName = "alice";
            Settings.Instance.Password = "wonderland";
        }

        protected static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port; the listener is stopped at once
            // so the server can bind the same port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        public override void Dispose()
        {
            base.Dispose();
            Server.Stop();
        }
    }

    public class ServerTests : ServerTest
    {
        /// <summary>
        /// Turns on right-to-left text, basic-user mode and suggestions, and lists a user whose
        /// password matches the one the base constructor sets.
        /// </summary>
        public ServerTests() : base("bidiTextDirection=rtl\nbasicUser=true\nautoSuggestEnabled=true\nuser.alice=wonderland\n")
        {
        }

        [Fact]
        public void SuggestionsLoadFromTheServerAndAreKeptWhileCurrent()
        {
            AutoCompleteCache cache = new AutoCompleteCache();
            string error;
            Assert.True(BGAutoCompleteItemsLoader.LoadSearchValues(cache, out error));
            Assert.Equal(12, cache.Items.Count);
            Assert.Equal("Net Income", cache.Items[0].GetSearchText());
            string timestamp = cache.CacheTimestamp;
            Assert.NotEmpty(timestamp);

            // A second load with the timestamp still current keeps both the items and the
            // timestamp.
            Assert.True(BGAutoCompleteItemsLoader.LoadSearchValues(cache, out error));
            Assert.Equal(12, cache.Items.Count);
            Assert.Equal(timestamp, cache.CacheTimestamp);

            Settings.Instance.Password = "wrong";
            // A wrong password makes the load fail, with a non-empty error text.
            Assert.False(BGAutoCompleteItemsLoader.LoadSearchValues(new AutoCompleteCache(), out error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void ServerCheckAppliesTheServerPropertiesOrMarksBadCredentials()
        {
            frmMain main = Program.CreateMainForm();
            main.Show();
            Pump();
            AutoCompleteTextBox search = Get<AutoCompleteTextBox>(main, "txtSearch");
            // The check applies the server's properties: right-to-left on the search box,
            // basic-user mode and suggestions turned on.
            Call(main, "CheckServerConnection");
            Assert.Equal(RightToLeft.Yes, search.RightToLeft);
            Assert.True(Settings.Instance.IsBasicUser);
            Assert.False(search.DisablePopup);
            // The suggestions arrive later, so the test pumps until all 12 are loaded.
            Assert.True(PumpUntil(() => search.ItemsCache.Items.Count == 12));

            // A secure connection that fails is the HTTPS message, not bad credentials.
            Settings.Instance.ServerName = "https://localhost";
            string title = null;
            WhenDialogOpens<Form>(box => { title = box.Text; box.Close(); }, "MessageBoxForm");
            Call(main, "CheckServerConnection");
            Assert.Equal(AppStrings.ErrorHttpsConfigurationTitle, title);
            // The HTTPS failure does not set the bad-credentials flag.
            Assert.False(Get<bool>(main, "fInvalidUserPassword"));

            Settings.Instance.ServerName = "http://localhost";
            Settings.Instance.Password = "wrong";
            Call(main, "CheckServerConnection");
            Assert.True(Get<bool>(main, "fInvalidUserPassword"));
            // A wrong password sets the flag and turns the suggestion popup off.
            Assert.True(search.DisablePopup);
        }

        [Fact]
        public void SearchAddressListsTheMatchesAndGivesTheTermBack()
        {
            BGSearchCreator creator = new BGSearchCreator();
            string url = creator.CreateSearchStr(new StringScrapeResult("net sales"), true, false);
            // The search address is fetched over plain HTTP; the page lists only the matching
            // term.
            string page = new WebClient().DownloadString(url);
            Assert.Contains("Net Sales", page);
            Assert.DoesNotContain("Net Income", page);
            Assert.Equal("net sales", creator.GetSearchStrFromUrl(url));
            // The no-capture address holds no term, so the term read back is empty.
            Assert.Equal(String.Empty, creator.GetSearchStrFromUrl(creator.CreateNoCaptureStr()));
        }
    }
}
