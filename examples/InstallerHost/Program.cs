using System;
using System.Collections;
using System.Configuration.Install;
using System.Reflection;
using BusinessGlossaryAnywhere;

namespace InstallerHost
{
    /// <summary>
    /// Does a Windows installer host's part for the program's installer class, where Mono's
    /// installutil cannot: it hands the /Name=value options to the installer's Context and runs
    /// the uninstall. Run next to the built program: InstallerHost.exe [/u] /Name=value ...
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool uninstall = false;
            InstallContext context = new InstallContext();
            foreach (string arg in args)
            {
                int equals = arg.IndexOf('=');
                if (arg == "/u")
                    uninstall = true;
                else if (arg.StartsWith("/") && equals > 1)
                    context.Parameters[arg.Substring(1, equals - 1)] = arg.Substring(equals + 1);
                else
                {
                    Console.Error.WriteLine("Usage: InstallerHost.exe [/u] /Name=value ...");
                    return 1;
                }
            }
            Installer installer = new Installer1();
            installer.Context = context;
            Run(installer, uninstall);
            return 0;
        }

        /// <summary>
        /// The installer's steps in a host's order, with one saved state.
        /// </summary>
        public static void Run(Installer installer, bool uninstall)
        {
            IDictionary state = new Hashtable();
            if (uninstall)
            {
                Raise(installer, "OnBeforeUninstall", state);
                installer.Uninstall(state);
                Raise(installer, "OnAfterUninstall", state);
                return;
            }
            Raise(installer, "OnBeforeInstall", state);
            installer.Install(state);
            Raise(installer, "OnAfterInstall", state);
            Raise(installer, "OnCommitting", state);
            installer.Commit(state);
            Raise(installer, "OnCommitted", state);
        }

        /// <summary>
        /// Mono's Installer methods raise no events of their own, so the host calls the protected
        /// On... methods that raise them.
        /// </summary>
        private static void Raise(Installer installer, string method, IDictionary state)
        {
            typeof(Installer).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { state });
        }
    }
}
