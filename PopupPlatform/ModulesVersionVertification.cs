using System;
using System.Reflection;

namespace PopupPlatform
{
    /// <summary>
    /// Checks that the program's assemblies (this one and every loaded assembly built on it)
    /// share one version.
    /// </summary>
    public class ModulesVersionVertification
    {
        public bool VerifyModules(bool showMessage)
        {
            Assembly platform = typeof(ModulesVersionVertification).Assembly;
            AssemblyName platformName = platform.GetName();
            Version version = platformName.Version;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    // Only assemblies that reference this one are checked. With this assembly at
                    // 2.0, one that references 2.0 but is itself 2.1 fails, as does one that
                    // references 1.9.
                    if (reference.Name == platformName.Name &&
                        (reference.Version != version || assembly.GetName().Version != version))
                    {
                        DebugOut.WriteToLog(System.Diagnostics.TraceLevel.Error, "Module version mismatch: " + assembly.FullName);
                        if (showMessage)
                        {
                            new MessageBoxDialog(String.Format(AppStrings.ModulesVersionMismatch, assembly.GetName().Name),
                                AppSettings.Instance.ApplicationName).ShowDialog();
                        }
                        // The first mismatch ends the check, and assemblies not yet loaded are
                        // never looked at.
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
