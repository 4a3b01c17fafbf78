using System;
using System.Diagnostics;
using System.IO;
using PopupPlatform;
using Xunit;

namespace BusinessGlossaryAnywhere.Tests
{
    /// <summary>
    /// The installer's jobs, through Installer1 as the host example drives it.
    /// </summary>
    public class InstallerTests : ProgramTest
    {
        /// <summary>
        /// The program running from this folder with the given arguments, or null.
        /// </summary>
        private static Process FindProgram(string arguments)
        {
            foreach (string folder in Directory.GetDirectories("/proc"))
            {
                int id;
                if (!int.TryParse(Path.GetFileName(folder), out id))
                    continue;
                try
                {
                    if (File.ReadAllText(Path.Combine(folder, "cmdline")).EndsWith(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusinessGlossaryAnywhere.exe") + "\0" + arguments + "\0"))
                        return Process.GetProcessById(id);
                }
                catch (Exception)
                {
                    // The process ended while it was read.
                }
            }
            return null;
        }

        [Fact]
        public void InstallWithRunAfterInstallStartsTheProgramWithItsConfigFile()
        {
            string config = Path.Combine(DataHome, "installed config.ini");
            File.WriteAllText(config, "ApplicationName=Installed Glossary\n");
            Assert.Equal(0, InstallerHost.Program.Main(new[] { "/RunAfterInstall=true", "/DefaultConfigSettings=" + config }));
            Process started = null;
            Assert.True(PumpUntil(() => (started = FindProgram("DefaultConfigSettings=" + config)) != null));
            started.Kill();
        }

        [Fact]
        public void UninstallEndsTheProgramsProcessAndDeletesItsDataFolder()
        {
            string dataFolder = CommonUtils.GetApplicationDataFolder();
            // A program run by mono is named after the runtime, so a native process of the
            // program's name stands for it.
            string program = Path.Combine(DataHome, "BusinessGlossaryAnywhere");
            File.Copy("/bin/sleep", program, true);
            Process running = Process.Start(program, "60");
            Assert.Equal(0, InstallerHost.Program.Main(new[] { "/u" }));
            Assert.True(running.HasExited);
            Assert.False(Directory.Exists(dataFolder));
        }
    }
}
