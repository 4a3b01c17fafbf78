using System;
using System.Windows.Forms;
using BGAutoComplete;
using PopupPlatform;

namespace BusinessGlossaryAnywhere
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CommonUtils.SetCurrentThreadUICulture();
            frmMain mainForm = CreateMainForm();
            // The welcome screen opens once the main window has gone to the tray.
            mainForm.Shown += delegate { ShowWelcomeScreen(); };
            Application.Run(mainForm);
        }

        /// <summary>
        /// Opens the welcome screen when the settings ask for it; returns it, or null.
        /// </summary>
        public static frmWelcome ShowWelcomeScreen()
        {
            if (!Settings.Instance.ShowWelcomeScreen)
                return null;
            frmWelcome welcome = new frmWelcome();
            welcome.Show();
            return welcome;
        }

        /// <summary>
        /// The main window, with the glossary's suggestion searches, its items loader and its
        /// addresses.
        /// </summary>
        public static frmMain CreateMainForm()
        {
            frmMain mainForm = new frmMain(BGAutoCompleteSearch.GetSearchInterfaces(), BGAutoCompleteItemsLoader.LoadSearchValues, new BGSearchCreator());
            // The window starts minimized in the tray. Setting that before it is first shown
            // keeps its Load (MinimizeToTray) from recreating the window while it is being mapped,
            // which Mono's X11 driver does not survive.
            mainForm.WindowState = FormWindowState.Minimized;
            mainForm.ShowInTaskbar = false;
            return mainForm;
        }
    }
}
