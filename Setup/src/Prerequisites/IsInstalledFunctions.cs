using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Setup.Prerequisites
{
    public static class IsInstalledFunctions
    {
        /// <summary>
        /// Used when nothing is recorded: a distributive beside the exe means Absent, none Nodistr.
        /// </summary>
        public static Constants.InstallStatus IsInstalledFunc(string distrPath)
        {
            return File.Exists(Path.Combine(Application.StartupPath, distrPath))
                ? Constants.InstallStatus.Absent
                : Constants.InstallStatus.Nodistr;
        }

        /// <summary>
        /// Compares DisplayVersion of the uninstall entry (32-bit view) with bundledVersion, or
        /// with the product version of the distributive when bundledVersion is null; without an
        /// entry or a version, falls back to IsInstalledFunc.
        /// </summary>
        public static Constants.InstallStatus IsInstalledByUninstallEntry(string uninstallRegKey, string distrPath, string bundledVersion)
        {
            try
            {
                using (var key = RegistryHelper.OpenSubKey(Registry.LocalMachine, uninstallRegKey, false, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                {
                    var installed = new Version(key.GetValue("DisplayVersion").ToString());
                    var bundled = new Version(bundledVersion ?? FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, distrPath)).ProductVersion);
                    if (bundled == installed)
                        return Constants.InstallStatus.Installed;
                    return bundled > installed ? Constants.InstallStatus.Oldversion : Constants.InstallStatus.Newerversion;
                }
            }
            catch
            {
                Program.Logger.Warn(string.Format("Can't read the version in registry key {0}.", uninstallRegKey));
            }
            return IsInstalledFunc(distrPath);
        }
    }
}
