using System;
using System.IO;
using System.Reflection;

namespace PopupPlatform
{
    public static class Deployment
    {
        /// <summary>
        /// True the first time this version runs for the user. The last version seen is kept in
        /// the application data folder.
        /// </summary>
        public static bool IsFirstInstallOrUpdate()
        {
            string versionFile = Path.Combine(CommonUtils.GetApplicationDataFolder(), "version.txt");
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (File.Exists(versionFile) && File.ReadAllText(versionFile).Trim() == version)
            {
                return false;
            }
            File.WriteAllText(versionFile, version);
            return true;
        }
    }
}
