/*
 * Tests the rules the jobs rest on directly, mostly without the main form: the suggestion search
 * rules and the bold range each one marks, the text layout of suggestion elements, the text format
 * the loader reads, and smaller control, HTML and settings rules. Private members are reached by
 * reflection through Call and GetMethod, so behaviour that otherwise only shows on screen can be
 * compared as values. Bold and Parts turn an element into a string, so a match range can be
 * checked as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BGAutoComplete;
using PopupControls;
using PopupControls.AutoCompleteTextBox;
using PopupPlatform;
using Xunit;

namespace BusinessGlossaryAnywhere.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on, one group a part.
    /// </summary>
    public class RulesTests : ProgramTest
    {
        /// <summary>
        /// Bold picks a rule from this list by its index, so the order listed in the next comment
        /// matters.
        /// </summary>
        private static readonly List<AutoCompleteSearchInterface> Searches = BGAutoCompleteSearch.GetSearchInterfaces();

        // Searches: 0 exact name, 1 name prefix, 2 exact abbreviation, 3 abbreviation prefix, 4 word prefix.
        private static string Bold(int search, string record, string typed)
        {
            BGAutoCompleteElement item = new BGAutoCompleteElement(record);
            // The uppercased copy is passed alongside the typed text, as Matches takes both; null
            // means that rule does not match.
            if (!Searches[search].Matches(typed, typed.ToUpper(), item))
                return null;
            // Text of the first bold part, i.e. the range the matching rule marked.
            return item.GetTextParts().Find(part => part.bold).text;
        }

        private static string Parts(AutoCompleteElement item)
        {
            // Parts are joined with "|", and bold ones are prefixed with "*", e.g. "Net
            // |*Inc|ome".
            return String.Join("|", item.GetTextParts().ConvertAll(part => (part.bold ? "*" : "") + part.text).ToArray());
        }

        [Fact]
        public void BGSearchRulesAndTheirBoldRanges()
        {
            Assert.Equal("Net Income", Bold(0, "Net Income", "net income"));
            // The exact-name rule needs the whole name, so "net" alone fails it.
            Assert.Null(Bold(0, "Net Income", "net"));
            // The trailing U+202C character is ignored, so the prefix still matches.
            Assert.Equal("Net", Bold(1, "Net Income", "net\u202C"));
            // Abbreviations follow the name, the first after two spaces and later ones after ", ",
            // and the bold range takes in that separator.
            Assert.Equal("  NI", Bold(2, "Net Income!^NI!^NE", "ni"));
            Assert.Equal(", NE", Bold(2, "Net Income!^NI!^NE", "ne"));
            Assert.Equal(", NEX", Bold(3, "Net Income!^NI!^NEX", "ne"));
            // The word-prefix rule matches the start of a word after the first, here "Inc" in the
            // third word.
            Assert.Equal("Inc", Bold(4, "Operating Net Income", "inc"));
            BGAutoCompleteElement cabinet = new BGAutoCompleteElement("Cabinet Net");
            Assert.True(Searches[4].Matches("net", "NET", cabinet));
            // The match ends the text, so the last part is empty.
            Assert.Equal("Cabinet |*Net|", Parts(cabinet));
            // A match on the first word is left to the name-prefix rule, so the word-prefix rule
            // returns no match.
            Assert.Null(Bold(4, "Net Income", "net"));
        }

        [Fact]
        public void ASuggestionRowCountsTheSpaceThatEndsAPart()
        {
            // "Operating |*Net| Income": the bold match is drawn where the plain part, space included, ends.
            MethodInfo partWidth = typeof(AutoCompleteTextBox).GetNestedType("AutoCompletePopup", BindingFlags.NonPublic).GetMethod("PartWidth", BindingFlags.Static | BindingFlags.NonPublic);
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8.25f))
                Assert.True((int)partWidth.Invoke(null, new object[] { graphics, "Operating ", font }) > (int)partWidth.Invoke(null, new object[] { graphics, "Operating", font }));
        }

        [Fact]
        public void BGElementPartsAndText()
        {
            BGAutoCompleteElement item = new BGAutoCompleteElement("Net Income!^NI!^NE!^Finance");
            // Start 4 and length 3 in the term name bold "Inc"; the last field shows in
            // parentheses.
            item.SetMatch(BGAutoCompleteElement.MatchField.mfTermName, 4, 3);
            Assert.Equal("Net |*Inc|ome|  NI|, NE| (Finance)", Parts(item));
            Assert.Equal("Net Income  NI, NE (Finance)", item.ToString());
            // An empty abbreviation field is skipped, and the next one still gets the two-space
            // separator.
            Assert.Equal("Gross  GP", new BGAutoCompleteElement("Gross!^!^GP").ToString());
            // Spaces around the name are trimmed, and the empty fields are skipped so that only
            // the category follows.
            Assert.Equal("Gross (Sales)", new BGAutoCompleteElement(" Gross !^!^!^Sales").ToString());
        }

        [Fact]
        public void LoaderParsing()
        {
            AutoCompleteCache cache = new AutoCompleteCache();
            // The text is a timestamp, "*^*", then records each ended by "^<br>": here timestamp
            // "7" and two items.
            BGAutoCompleteItemsLoader.LoadFromString("7*^*A!^a^<br>B!^b^<br>", cache);
            Assert.Equal("7", cache.CacheTimestamp);
            Assert.Equal(2, cache.Items.Count);
            // Text without the separator changes nothing, so the two items stay.
            BGAutoCompleteItemsLoader.LoadFromString("7", cache);
            Assert.Equal(2, cache.Items.Count);
            BGAutoCompleteItemsLoader.LoadFromString("*^*C", cache);
            // Nothing before the separator gives an empty timestamp, and the items are replaced by
            // the single record "C".
            Assert.Equal("", cache.CacheTimestamp);
            Assert.Equal("C", cache.Items[0].ToString());
        }

        [Fact]
        public void TriggersAndComboItems()
        {
            TextLengthTrigger length = new TextLengthTrigger(2);
            Assert.Equal(TriggerState.Hide, length.OnTextChanged("a"));
            // With a minimum of 2, one character hides the list, two show it, and command keys
            // leave it unchanged.
            Assert.Equal(TriggerState.Show, length.OnTextChanged("ab"));
            Assert.Equal(TriggerState.None, length.OnCommandKey(Keys.Escape));
            ShortCutTrigger escape = new ShortCutTrigger(Keys.Escape, TriggerState.Hide);
            Assert.Equal(TriggerState.Hide, escape.OnCommandKey(Keys.Escape));
            // The shortcut must match exactly; Escape with Shift is not the Escape shortcut.
            Assert.Equal(TriggerState.None, escape.OnCommandKey(Keys.Escape | Keys.Shift));
            Assert.Equal("Alt", new ComboItem(1, "Alt").ToString());
            // A null text shows as empty.
            Assert.Equal("", new ComboItem(1, null).ToString());
        }

        [Fact]
        public void DisabledButtonWithoutItsImageGetsAGreyCopy()
        {
            MultistateIconButton button = new MultistateIconButton();
            Bitmap red = new Bitmap(4, 4);
            using (Graphics g = Graphics.FromImage(red))
                g.Clear(Color.Red);
            Bitmap blue = new Bitmap(4, 4);
            button.ButtonImage = red;
            button.ImagePressed = blue;
            Assert.Same(blue, Call(button, "GetCurrentImage", MultistateIconButton.BtnState.Pushed));
            // With no hover image, hover falls back to ButtonImage.
            Assert.Same(red, Call(button, "GetCurrentImage", MultistateIconButton.BtnState.MouseHover));
            // Asking for the disabled image when none is set builds a grey copy of ButtonImage and
            // stores it in ImageDisabled.
            Call(button, "GetCurrentImage", MultistateIconButton.BtnState.Disabled);
            Color grey = ((Bitmap)button.ImageDisabled).GetPixel(1, 1);
            Assert.True(grey.R == grey.G && grey.G == grey.B);
            // The stored copy is returned on later calls instead of a new one.
            Assert.Same(button.ImageDisabled, Call(button, "GetCurrentImage", MultistateIconButton.BtnState.Disabled));
        }

        [Fact]
        public void RightToLeftFixOrdersAMixedElement()
        {
            BGAutoCompleteElement item = new BGAutoCompleteElement("\u05E9\u05DC\u05D5\u05DD 100 \u05E2\u05D5\u05DC\u05DD!^ABC");
            // Start and length -1 bold the whole name, as the parts below show.
            item.SetMatch(BGAutoCompleteElement.MatchField.mfTermName, -1, -1);
            AutoComplemeteElementRightToLeftFix.FixVisualRightToLeft(item);
            // Read right to left, the three words of the name keep their order, a space apart; the
            // number stays whole.
            Assert.Equal("*\u05E2\u05D5\u05DC\u05DD|* |*100 |*\u05E9\u05DC\u05D5\u05DD|  ABC", Parts(item));

            // A Latin word after a right-to-left one stays after it.
            item = new BGAutoCompleteElement("\u05E9\u05DC\u05D5\u05DD abc.");
            item.SetMatch(BGAutoCompleteElement.MatchField.mfTermName, -1, -1);
            AutoComplemeteElementRightToLeftFix.FixVisualRightToLeft(item);
            Assert.Equal("* |*\u05E9\u05DC\u05D5\u05DD|*abc.", Parts(item));
        }

        [Fact]
        public void DynamicHtmlJsonAndResourceStrings()
        {
            Hashtable values = new Hashtable();
            values["on"] = true;
            // Booleans are written as JSON literals and strings are quoted; an empty table gives
            // "{}".
            Assert.Equal("{\"on\":true}", DynamicHtmlUtils.getHashAsJsonString(values));
            values.Clear();
            values["name"] = "x";
            Assert.Equal("{\"name\":\"x\"}", DynamicHtmlUtils.getHashAsJsonString(values));
            Assert.Equal("{}", DynamicHtmlUtils.getHashAsJsonString(new Hashtable()));

            Form form = new Form();
            WebBrowser browser = new WebBrowser();
            form.Controls.Add(browser);
            form.Show();
            // A resString element is replaced by its resource text formatted with the application
            // title; a replaceText with an unknown name and AddSpace yields one space before "!".
            browser.DocumentText = "<html><body><p id=\"p\"><resString name=\"WelcomeTitle\" appParams=\"applicationTitle\"></resString>" +
                "<replaceText name=\"nothing\" AddSpace=\"1\"></replaceText>!</p></body></html>";
            // Rendering waits until the document has been parsed and the element exists.
            Assert.True(PumpUntil(() => browser.Document != null && browser.Document.GetElementById("p") != null));
            DynamicHtmlUtils.RenderHtml(browser.Document, null);
            Assert.Equal(String.Format(AppStrings.WelcomeTitle, AppSettings.Instance.ApplicationName) + " !", browser.Document.GetElementById("p").InnerText);
        }

        [Fact]
        public void ADamagedUserConfigReadsAsDefaults()
        {
            Settings.Instance.FontSize = "l";
            Settings.Instance.SaveSettings();
            File.WriteAllText(Path.Combine(CommonUtils.GetApplicationDataFolder(), "user.config"), "<not xml");
            Settings.Instance.Reload();
            // A user.config that is not XML reads as the default "m" rather than the saved "l".
            Assert.Equal("m", Settings.Instance.FontSize);
        }

        [Fact]
        public void ShapedFormResizeStaysWithinItsLimits()
        {
            RoundRectShapedForm form = new RoundRectShapedForm();
            form.MinimumSize = new Size(200, 150);
            form.Size = new Size(300, 200);
            form.Show();
            Pump();
            // The enum is private and nested, so its value is parsed by name.
            Type border = typeof(ShapedForm).GetNestedType("MouseBorderPos", System.Reflection.BindingFlags.NonPublic);
            Call(form, "StartResize", Enum.Parse(border, "peResizeLeft"));
            Assert.True((bool)Call(form, "ResizeForm", 0, 50, false, true));
            // Resizing from the left edge grows the width from 300 to 350, and the call reports
            // true.
            Assert.Equal(350, form.Width);
            Assert.False((bool)Call(form, "ResizeForm", -100, -150, false, false));
            // The second call is refused: it returns false and the width stays 350.
            Assert.Equal(350, form.Width);
        }

        [Fact]
        public void FadeWindowClosesAfterItsFade()
        {
            FadeInOutWindow window = new FadeInOutWindow();
            window.Show();
            // Opacity rises to 1 after Show.
            Assert.True(PumpUntil(() => window.Opacity >= 1.0));
            window.Close();
            // Close starts the fade-out, so the window is still visible right after the call.
            Assert.True(window.Visible);
            Assert.True(PumpUntil(() => !window.Visible));

            // Fading switched on after the window opened without it.
            window = new FadeInOutWindow();
            window.UseFadeInOut = false;
            window.Show();
            window.UseFadeInOut = true;
            window.Close();
            Assert.True(window.Visible);
            // Close still fades before the window hides.
            Assert.True(PumpUntil(() => !window.Visible));
        }

        [Fact]
        public void SettingsDialogValidation()
        {
            SettingsDlg dialog = NewSettingsDialog();
            dialog.Show();
            Pump();
            TabControl tabs = Get<TabControl>(dialog, "pgcSettings");
            tabs.SelectedTab = Get<TabPage>(dialog, "tabSearchClasses");
            // With no search classes left, OK must be refused.
            Get<Button>(dialog, "btnRemoveAllClasses").PerformClick();
            tabs.SelectedIndex = 0;
            // Closes the message box that the refused OK shows.
            WhenDialogOpens<Form>(box => box.Close(), "MessageBoxForm");
            Get<Button>(dialog, "btnOk").PerformClick();
            Assert.Same(Get<TabPage>(dialog, "tabSearchClasses"), tabs.SelectedTab);
            // The dialog moves to the search classes tab and does not close with OK.
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

            ComboBox modifiers = Get<ComboBox>(dialog, "cmbClipboardCapture");
            KeyboardKeyTextBox key = Get<KeyboardKeyTextBox>(dialog, "txtClipboardKey");
            // A key is set so that the modifier choice is in effect.
            key.SelectedKeyCode = Keys.A;
            // "None" chosen with the keyboard, before any click, goes back to Alt.
            modifiers.SelectedIndex = 0;
            Assert.Equal((int)Settings.FSMODIFIERS.Alt, ((ComboItem)modifiers.SelectedItem).Data);
            modifiers.SelectedIndex = 2;
            Call(dialog, "comboBox_Click", modifiers, EventArgs.Empty);
            modifiers.SelectedIndex = 0;
            // After a click with the third entry chosen, "None" falls back to that entry, Control,
            // instead of Alt.
            Assert.Equal((int)Settings.FSMODIFIERS.Control, ((ComboItem)modifiers.SelectedItem).Data);

            // Filling the dialog is no change of the server; an edit is.
            Assert.False(dialog.ServerConfigWasChanged);
            Get<TextBox>(dialog, "txtPort").Text = "8443";
            Assert.True(dialog.ServerConfigWasChanged);
        }
    }
}
