/*
 * Tests the platform's key-entry boxes and its rounded shaped form by calling their protected
 * members by name and reading back their state. Press feeds a key straight to OnKeyDown, so
 * nothing depends on keyboard focus. OnForm shows the control on its own form and pumps messages
 * before any key is pressed.
 */
using System;
using System.Windows.Forms;
using PopupControls;
using PopupPlatform;
using Xunit;

namespace BusinessGlossaryAnywhere.Tests
{
    public class ControlsTests : ProgramTest
    {
        private static void Press(Control box, Keys keyData)
        {
            // keyData combines a key code with modifier flags, e.g. Keys.K | Keys.Control for
            // Ctrl+K.
            Call(box, "OnKeyDown", new KeyEventArgs(keyData));
        }

        /// <summary>
        /// The box on a shown form, where its key hints can show.
        /// </summary>
        private static T OnForm<T>(T box) where T : Control
        {
            Form form = new Form();
            form.Controls.Add(box);
            form.Show();
            Pump();
            return box;
        }

        [Fact]
        public void HotkeyBoxKeyRules()
        {
            HotkeyTextBox box = OnForm(new HotkeyTextBox());
            Press(box, Keys.K);
            // A key pressed alone gets Ctrl as its modifier.
            Assert.Equal("Ctrl + K", box.Text);
            Assert.Equal(box.CtrlKeyMask, box.SelectedModifiers);

            Press(box, Keys.ShiftKey | Keys.Shift);
            // Pressing Shift alone replaces the modifier and keeps the key.
            Assert.Equal("Shift + K", box.Text);

            Press(box, Keys.Escape);
            KeyEventArgs invalid = null;
            box.OnInvalidKey = e => invalid = e;
            // After Escape, Delete is refused: the text is unchanged and OnInvalidKey receives the
            // rejected event.
            Press(box, Keys.Delete);
            Assert.Equal("Shift + K", box.Text);
            Assert.Equal(Keys.Delete, invalid.KeyCode);

            box.AllowOnlyOneModifier = true;
            Press(box, Keys.K | Keys.Control | Keys.Alt);
            // With one modifier allowed, Ctrl+Alt+K keeps Alt, while setting both masks in code
            // keeps Ctrl.
            Assert.Equal(box.AltKeyMask, box.SelectedModifiers);
            box.SelectedModifiers = box.CtrlKeyMask | box.AltKeyMask;
            Assert.Equal(box.CtrlKeyMask, box.SelectedModifiers);

            box.SelectedModifiers = 0;
            box.SelectedKey = 0;
            // Zero for both falls back to Ctrl and the default key, shown as "Ctrl + A".
            Assert.Equal(box.CtrlKeyMask, box.SelectedModifiers);
            Assert.Equal((int)HotkeyTextBox.DEFAULT_KEY, box.SelectedKey);
            Assert.Equal("Ctrl + A", box.Text);
        }

        [Fact]
        public void RoundRectFormBorderPositions()
        {
            RoundRectShapedForm form = new RoundRectShapedForm();
            form.Size = new System.Drawing.Size(300, 200);
            form.Show();
            Pump();
            Func<int, int, string> at = (x, y) => Call(form, "GetMouseBorderPos", x, y).ToString();
            // On a 300 by 200 form, points one or two pixels in from an edge fall in that edge's
            // resize zone.
            Assert.Equal("peResizeTop", at(150, 1));
            Assert.Equal("peResizeBottom", at(150, 198));
            Assert.Equal("peResizeLeft", at(1, 100));
            Assert.Equal("peResizeRight", at(298, 100));
            // The corners resize along their rounded edge.
            Assert.Equal("peResizeTopLeft", at(7, 7));
            Assert.Equal("peResizeTopRight", at(293, 7));
            Assert.Equal("peResizeBottomLeft", at(7, 193));
            Assert.Equal("peResizeBottomRight", at(293, 193));
            // The middle of the form moves the window.
            Assert.Equal("peWindowMove", at(150, 100));
            form.EnableResize = false;
            // With resizing off, even an edge point moves the window.
            Assert.Equal("peWindowMove", at(150, 1));
        }

        [Fact]
        public void KeyboardKeyBoxTakesLettersAndFunctionKeysOnly()
        {
            KeyboardKeyTextBox box = OnForm(new KeyboardKeyTextBox());
            Press(box, Keys.Q);
            Assert.Equal(Keys.Q, box.SelectedKeyCode);
            Press(box, Keys.F9);
            Assert.Equal("F9", box.Text);
            Press(box, Keys.D5);
            // A digit and Escape are ignored, so F9 stays both as the text and as the selected
            // key.
            Press(box, Keys.Escape);
            Assert.Equal("F9", box.Text);
            Assert.Equal(Keys.F9, box.SelectedKeyCode);
        }
    }
}
