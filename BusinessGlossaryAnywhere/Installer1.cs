/*
 * Runs as a setup-engine installer class that starts the installed application after commit and
 * closes it before uninstall. After commit, if the RunAfterInstall parameter is "true" in any
 * letter case, it starts the executable in this assembly's folder and passes DefaultConfigSettings
 * on when that is given. Before and during uninstall it asks the application to exit through a
 * window message, kills it if it is still running, kills a second named process, then deletes a
 * per-user folder under roaming AppData. It also has private helpers that run regsvr32 silently to
 * register or unregister a COM DLL.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace BusinessGlossaryAnywhere
{
    /// <summary>
    /// RunInstaller(true) lets the install tooling find this class and run it.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Key looked up in Context.Parameters, which holds the arguments the setup passes to this
        /// installer.
        /// </summary>
        private const string RUN_AFTER_INSTALL_PARAM = "RunAfterInstall";
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public Installer1()
        {
            // Attached in the constructor so the handlers are in place before the engine raises
            // the commit events.
            Committed += new InstallEventHandler(MyInstaller_Committed);
            Committing += new InstallEventHandler(MyInstaller_Committing);
        }

        private void MyInstaller_Committed(object sender, InstallEventArgs e)
        {
            try
            {
                // A missing parameter gives null and nothing is launched; "true", "True" and
                // "TRUE" all launch because the value is compared after ToUpper.
                string runAfterInstallValue = Context.Parameters[RUN_AFTER_INSTALL_PARAM];
                if ((runAfterInstallValue != null) && runAfterInstallValue.ToUpper().Equals("TRUE"))
                {
                    string defaultConfigSettings = Context.Parameters["DefaultConfigSettings"];
                    // The executable is expected next to this assembly, and the current directory
                    // is set there so that relative paths in the launched process start from that
                    // folder.
                    string appLocation = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    Directory.SetCurrentDirectory(appLocation);
                    if (!string.IsNullOrEmpty(defaultConfigSettings))
                    {
                        // The value is wrapped in double quotes so that a value with spaces
                        // arrives as one argument, for example DefaultConfigSettings="C:\a
                        // b\c.xml".
                        Process.Start(Path.Combine(appLocation, "BusinessGlossaryAnywhere.exe"), "DefaultConfigSettings=\"" + defaultConfigSettings + "\"");
                    }
                    else
                    {
                        Process.Start(Path.Combine(appLocation, "BusinessGlossaryAnywhere.exe"));
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception from the launch is shown in a message box and does not leave this
                // handler.
                System.Windows.Forms.MessageBox.Show("error: " + exception.Message);
            }
        }

        private void MyInstaller_Committing(object sender, InstallEventArgs e)
        {
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        public override void Commit(System.Collections.IDictionary savedState)
        {            
            base.Commit(savedState);
        }

        public override void Rollback(System.Collections.IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        public override void Uninstall(System.Collections.IDictionary mySavedState)
        {
            // A null saved state ends the uninstall here, before base.Uninstall, the process
            // shutdown and the folder delete.
            if (mySavedState == null)
            {
                System.Console.WriteLine("Uninstallation Error !");
                return;
            }
            else
            {
                base.Uninstall(mySavedState);

            }

            // Processes are closed before the folder delete, because files still held open can
            // make Directory.Delete throw.
            exitProcess("BusinessGlossaryAnywhere", PopupPlatform.Win32.Messages.WM_EXITBGA);
            killProcess("FuncServer_WDC_x64");

            StringBuilder appFolder = new StringBuilder();
            appFolder.Append(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            appFolder.Append("\\IBM\\BusinessGlossaryAnywhere");
            string path = appFolder.ToString();
            if (Directory.Exists(path))
            {
                try
                {
                    // This is a recursive delete; only an IOException is caught and written to the
                    // console.
                    Directory.Delete(path, true);
                }
                catch (IOException ie)
                {
                    System.Console.WriteLine(ie.Message);
                }

            }

            System.Console.WriteLine("The Uninstall method of has been called");
        }

        /// <summary>
        /// This runs before Uninstall, which repeats the same shutdown; the second pass does
        /// nothing if no matching process is still running.
        /// </summary>
        protected override void OnBeforeUninstall(System.Collections.IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
            exitProcess("BusinessGlossaryAnywhere", PopupPlatform.Win32.Messages.WM_EXITBGA);
            killProcess("FuncServer_WDC_x64");
        }


        private void killProcess(string processName)
        {
            // An exit message of 0 takes the branch in exitProcess that kills the process
            // directly.
            exitProcess(processName, 0);
        }

        private void exitProcess(string processName, int exitMessage)
        {
            // The name is given without ".exe"; each running instance with that name is handled,
            // and an empty result skips the loop.
            Process[] processes = Process.GetProcessesByName(processName);
                       
            foreach (Process process in processes)
            {
                // A Win32Exception, such as access denied, or an InvalidOperationException, such
                // as a process that has already exited, is ignored so the remaining processes are
                // still handled.
                try
                {
                    if (exitMessage != 0)
                    {
                        // The message goes to handle 0xFFFF rather than to the process; the code
                        // then waits up to 5000 ms and kills the process only if it has not exited
                        // by then.
                        PopupPlatform.Win32.WindowsAPI.SendMessage(new IntPtr(0xFFFF), exitMessage, 0, 0);
                        process.WaitForExit(5000);

                        if (!process.HasExited)
                        {
                            process.Kill();
                        }
                    }

                    else
                    {
                        process.Kill();
                        process.WaitForExit(5000);
                    }

                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
                catch (InvalidOperationException)
                {

                }
                   
                
            }
        }



        private void unRegisterComDll(string filePath)
        {
            runRegSvrCommand(filePath, "/u");
        }
        private void registerComDll(string filePath)
        {
            runRegSvrCommand(filePath, "");
        }
        /// <summary>
        /// This builds "/s [/u] \"path\""; for example, unregistering C:\x.dll gives /s /u
        /// "C:\x.dll", and /s suppresses regsvr32's dialogs.
        /// </summary>
        private void runRegSvrCommand(string filePath, string additionalArgs)
        {
            try
            {
                string sArguments = "/s";
                //if /u is passed as an additonal argument then register is 
                //not used, instead unregister is
                if (additionalArgs != "")
                {
                    sArguments = sArguments + " " + additionalArgs;
                }
                sArguments = sArguments + " \"" + filePath + "\"";
                Process regsvr = new Process();
                regsvr.StartInfo.FileName = "regsvr32.exe";
                regsvr.StartInfo.Arguments = sArguments;
                regsvr.StartInfo.UseShellExecute = false;
                regsvr.StartInfo.CreateNoWindow = true;
                regsvr.StartInfo.RedirectStandardOutput = true;
                regsvr.Start();
                // This waits with no timeout, so a regsvr32 that never exits blocks the installer.
                regsvr.WaitForExit();
                regsvr.Close();
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message);
            }
        }
    }
}
