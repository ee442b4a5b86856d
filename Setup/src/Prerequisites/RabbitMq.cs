/*
 * Describes the bundled RabbitMQ server installer as a setup prerequisite for all platforms.
 * IsInstalled compares the version in the 32-bit uninstall registry entry with the product version
 * of the bundled executable. When that comparison can't be made, it falls back to the shared
 * file-based check. Install points RABBITMQ_BASE at a folder under the common program files
 * directory and then runs the installer through the shared process launcher.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Setup.Prerequisites
{
    public class RabbitMq : IPrerequisite
    {
        public string Id
        {
            get { return "RabbitMQ"; }
        }

        public string StartExecutablePath
        {
            // StartExecutablePath and DistrPath are the same relative path. IsInstalled resolves
            // it against Application.StartupPath.
            get { return DistrPath; }
        }
        
        public string InstallCommandLine
        {
            get { return "/S"; }
        }

        public string DistrPath
        {
            get { return @"Redist\RabbitMQ\rabbitmq-server.exe"; }
        }

        /// <summary>
        /// Repair and uninstall reuse the install switch, so all three actions run the executable
        /// with the same argument.
        /// </summary>
        public string RepairCommandLine
        {
            get { return InstallCommandLine; }
        }

        public string UninstallCommandLine
        {
            get { return InstallCommandLine; }
        }

        private const string INSTALL_REGKEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\RabbitMQ";

        public SetupOSInfo.Platform Platform
        {
            get { return SetupOSInfo.Platform.all; }
        }

        public Constants.InstallStatus IsInstalled(string pathToExe)
        {
            try
            {
                // The key is opened in the 32-bit registry view. A missing key, a missing
                // DisplayVersion value, a missing bundled executable or an unparsable version
                // throws here or below and ends in the catch, which logs and falls through to the
                // file-based check.
                using (RegistryKey uninstallKey = RegistryHelper.OpenSubKey(Registry.LocalMachine, INSTALL_REGKEY, false, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                {
                    var rabbitMqVersion = uninstallKey.GetValue("DisplayVersion").ToString();
                    if (!string.IsNullOrEmpty(rabbitMqVersion))
                    {
                        string mainExePath = Path.Combine(Application.StartupPath, DistrPath);

                        var info = FileVersionInfo.GetVersionInfo(mainExePath);

                        // Version used for the bundled executable when GetVersionInfo returns
                        // null.
                        System.Version ver = new Version("3.3.4");
                        if (info != null)
                        {
                            ver = new Version(info.ProductVersion);
                        }

                        System.Version registryVer = new Version(rabbitMqVersion);

                        // ver is the bundled version and registryVer the installed one. Example:
                        // bundled 3.3.4 and registry 3.2.0 gives ver > registryVer, so the result
                        // is Oldversion; registry 3.4.0 gives Newerversion.
                        if (ver == registryVer)
                            return Constants.InstallStatus.Installed;
                        else
                            if (ver > registryVer)
                                return Constants.InstallStatus.Oldversion;
                            else
                                if (ver < registryVer)
                                    return Constants.InstallStatus.Newerversion;
                    }
                }
            }
            catch
            {
                Program.Logger.Warn(string.Format("Can't open registry key {0}.", INSTALL_REGKEY));
            }

            // Reached after an empty DisplayVersion or any exception above.
            return IsInstalledFunctions.IsInstalledFunc(DistrPath);
        }

        public Constants.InstallResult Install(string path, string cmdLine)
        {
            string pathCommon = Path.Combine(Environment.GetEnvironmentVariable("CommonProgramFiles"), Constants.ManufacturerName);
            string pathRabbitMq = Path.Combine(pathCommon, "RabbitMQ");

            Environment.SetEnvironmentVariable("RABBITMQ_BASE", pathRabbitMq, EnvironmentVariableTarget.Machine);

            // The machine-level call writes the stored environment but does not change this
            // process's own environment block. Setting it here as well lets the installer process
            // started next inherit the value.
            Environment.SetEnvironmentVariable("RABBITMQ_BASE", pathRabbitMq);

            return InstallFunctions.InstallPathProcess(path, cmdLine);
        }
    }
}
