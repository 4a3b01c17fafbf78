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
            if (Settings.Instance.ShowWelcomeScreen)
            {
                new frmWelcome().Show();
            }
            Application.Run(mainForm);
        }

        /// <summary>
        /// The main window, with the glossary's suggestion searches, its items loader and its
        /// addresses.
        /// </summary>
        public static frmMain CreateMainForm()
        {
            return new frmMain(BGAutoCompleteSearch.GetSearchInterfaces(), BGAutoCompleteItemsLoader.LoadSearchValues, new BGSearchCreator());
        }
    }
}
