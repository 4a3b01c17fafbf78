/*
 * Builds a RoundRectShapedForm holding a HotkeyTextBox, a Close button and an EmbeddedWebBrowser
 * at fixed positions, and runs it as the application's main window. Each change to the hotkey
 * box's text replaces the browser's page with one showing that text, and on Load the box is given
 * F8 as its key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PopupControls;
using PopupPlatform;

namespace ControlsExample
{
    /// <summary>
    /// A round-cornered borderless window that moves and resizes from its border, holding a
    /// hotkey box and an embedded browser that shows the hotkey typed.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread in a single-threaded apartment, for the clipboard and
        /// COM-based controls among others.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            RoundRectShapedForm window = new RoundRectShapedForm();
            window.ClientSize = new Size(360, 240);
            window.StartPosition = FormStartPosition.CenterScreen;
            window.BackColor = Color.SteelBlue;
            window.Text = "Controls example";

            HotkeyTextBox hotkey = new HotkeyTextBox();
            hotkey.Bounds = new Rectangle(20, 20, 200, 22);
            hotkey.AllowOnlyOneModifier = true;
            window.Controls.Add(hotkey);

            Button close = new Button();
            close.Text = "Close";
            close.Bounds = new Rectangle(260, 18, 80, 26);
            close.Click += delegate { window.Close(); };
            window.Controls.Add(close);

            EmbeddedWebBrowser browser = new EmbeddedWebBrowser();
            browser.Test();
            browser.Bounds = new Rectangle(20, 56, 320, 164);
            window.Controls.Add(browser);
            // The handler is attached before Application.Run, so a text change caused by setting
            // F8 in Load already reaches the browser.
            hotkey.TextChanged += delegate
            {
                browser.DocumentText = "<html><body><p>Hotkey: <b id=\"hotkey\">" + hotkey.Text + "</b></p></body></html>";
            };
            window.Load += delegate { hotkey.SelectedKey = (int)Keys.F8; };

            Application.Run(window);
        }
    }
}
