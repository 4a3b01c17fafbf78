/*
 * Drives the main form's search box with the glossary terms below. The constructor opens and
 * restores the form, then pumps messages until the box holds all seven terms and its popup is on.
 * Each test then sets the box's text, pumps, and reads the box's private fMatches list by name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PopupControls.AutoCompleteTextBox;
using PopupPlatform;
using Xunit;

namespace BusinessGlossaryAnywhere.Tests
{
    public class AutoCompleteTests : ServerTest
    {
        // The glossary's terms: name | abbreviation | alternate abbreviation | category | description.
        public const string TERMS =
            "Cabinet|||Assets|\n" +
            "Operating Net Income|ONI||Finance|\n" +
            "Total Equity|NETEQ||Finance|\n" +
            "Nominal Effective Tax|NET||Tax|\n" +
            "Net Income|NI||Finance|\n" +
            "Network|||IT|\n" +
            "Net|||Finance|\n";

        private frmMain fMain;
        private AutoCompleteTextBox fSearch;

        public AutoCompleteTests() : base(null, TERMS)
        {
            fMain = Program.CreateMainForm();
            fMain.Show();
            Pump();
            // Restoring loads the welcome page; its server check switches the suggestions on
            // and loads them from the server.
            Get<ToolStripMenuItem>(fMain, "restoreToolStripMenuItem").PerformClick();
            fSearch = Get<AutoCompleteTextBox>(fMain, "txtSearch");
            // Seven is the number of lines in TERMS, so this waits until every term has arrived
            // from the server.
            Assert.True(PumpUntil(() => fSearch.ItemsCache.Items.Count == 7 && !fSearch.DisablePopup));
            fSearch.Focus();
            Pump();
        }

        private List<AutoCompleteElement> Type(string text)
        {
            fSearch.Text = text;
            Pump();
            return Get<List<AutoCompleteElement>>(fSearch, "fMatches");
        }

        private static string Bold(AutoCompleteElement item)
        {
            // The bold part is the piece of the item that the typed text matched.
            return item.GetTextParts().Find(part => part.bold).text;
        }

        [Fact]
        public void TypingListsTheMatchingTermsInOrderAndSelectingOneSearchesIt()
        {
            List<AutoCompleteElement> matches = Type("net");
            Assert.True(fSearch.ListVisible);
            // The assertions fix this order. "Net" is an exact name. "Net Income" and "Network"
            // start with the text. Nominal Effective Tax and Total Equity match through their
            // abbreviations NET and NETEQ. Operating Net Income has it inside its name. Cabinet
            // holds "net" inside a word and is not listed.
            Assert.Equal(new[] { "Net", "Net Income", "Network", "Nominal Effective Tax", "Total Equity", "Operating Net Income" },
                matches.ConvertAll(item => item.GetSearchText()).ToArray());
            Assert.Equal(new[] { "Net", "Net", "Net", "  NET", "  NETEQ", "Net" }, matches.ConvertAll(Bold).ToArray());

            // Two presses of Down reach the second match, "Net Income", and Enter picks it.
            Call(fSearch, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Call(fSearch, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Call(fSearch, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.False(fSearch.ListVisible);
            Assert.Equal("Net Income", fSearch.Text);
            string searched = Get<string>(fMain, "fNavString");
            Assert.Contains("text=Net%20Income", searched);
            Assert.Contains("exact=true", searched);
        }

        [Fact]
        public void MatchesAreCutAtMaxSearchResultAndEscapeHides()
        {
            fSearch.MaxSearchResult = 2;
            // With a limit of 2, only the first two of that order remain.
            Assert.Equal(new[] { "Net", "Net Income" }, Type("net").ConvertAll(item => item.GetSearchText()).ToArray());
            // True means the Escape key was handled.
            Assert.True((bool)Call(fSearch, "ProcessCmdKey", new Message(), Keys.Escape) && !fSearch.ListVisible);
        }

        [Fact]
        public void OneLetterOrADisabledPopupShowsNothing()
        {
            // One letter is too few for the list to open.
            Type("n");
            Assert.False(fSearch.ListVisible);
            fSearch.DisablePopup = true;
            Type("net");
            Assert.False(fSearch.ListVisible);
        }
    }
}
