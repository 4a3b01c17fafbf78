using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PopupPlatform;

namespace BusinessGlossaryAnywhere.Tests
{
    /// <summary>
    /// Runs every test with the application data folder in a temporary folder, and gives access
    /// to the forms' private parts.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "bga-tests-" + Guid.NewGuid().ToString("N"));

        static ProgramTest()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataHome);
        }

        protected ProgramTest()
        {
            // Every test starts from the defaults, with no user.config.
            foreach (string file in Directory.GetFiles(CommonUtils.GetApplicationDataFolder()))
                File.Delete(file);
            Settings.Instance.Reload();
            BidiTextDirection.BidiTextDir = BidiTextDirection.BIDI_DIR_LTR;
        }

        public virtual void Dispose()
        {
            foreach (System.Windows.Forms.Timer timer in fDialogTimers)
                timer.Dispose();
            fDialogTimers.Clear();
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                ((Form)form).Dispose();
            InputCapture.Instance.EndCapture();
            // Each test makes its own main window; the capture singleton forgets the last one.
            typeof(InputCapture).GetField("OnInputCapture", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(InputCapture.Instance, null);
        }

        /// <summary>
        /// The settings dialog filled as ExecuteDialog fills it, not yet shown.
        /// </summary>
        public static SettingsDlg NewSettingsDialog()
        {
            // frmMain_Load settles the language code before any dialog opens.
            Settings.Instance.UILanguageCode = BidiUtils.getLocale(Settings.Instance.UILanguageCode);
            SettingsDlg dialog = new SettingsDlg(delegate { }, delegate { });
            Call(dialog, "InitControlValues");
            Call(dialog, "ShowCurrentSettings");
            return dialog;
        }

        public static void Pump(int milliseconds = 100)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < until);
        }

        /// <summary>
        /// Pumps until the condition holds; false when it did not within the time.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                    return false;
                Pump(20);
            }
            return true;
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            while (type != null)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(target);
                type = type.BaseType;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            while (type != null)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (method != null)
                    return method.Invoke(target, args);
                type = type.BaseType;
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        /// <summary>
        /// A left click as the mouse delivers it: button down, then button up, through the
        /// control's own message handling.
        /// </summary>
        public static void ClickWithTheMouse(Control control)
        {
            const int WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, MK_LBUTTON = 1;
            IntPtr middle = new IntPtr((control.Height / 2 << 16) | control.Width / 2);
            foreach (int msg in new[] { WM_LBUTTONDOWN, WM_LBUTTONUP })
            {
                Message message = Message.Create(control.Handle, msg, new IntPtr(msg == WM_LBUTTONDOWN ? MK_LBUTTON : 0), middle);
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { message });
            }
        }

        private static readonly List<System.Windows.Forms.Timer> fDialogTimers = new List<System.Windows.Forms.Timer>();

        /// <summary>
        /// Runs action on the first open dialog of type T (and whose type is named name, when
        /// given) once it shows: a modal dialog blocks its caller, so the action runs from a timer
        /// inside the dialog's loop.
        /// </summary>
        public static void WhenDialogOpens<T>(Action<T> action, string name = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            fDialogTimers.Add(timer);
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    T dialog = form as T;
                    if (dialog != null && dialog.Visible && (name == null || form.GetType().Name == name))
                    {
                        timer.Dispose();
                        action(dialog);
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}
