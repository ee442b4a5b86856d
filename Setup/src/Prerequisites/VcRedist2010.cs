/*
 * Describes the 32-bit Visual C++ 2010 runtime redistributable as a setup prerequisite for the x86
 * platform only. IsInstalled reads the Version value under the VCRedist\x86 registry key and
 * classifies it by build number alone. Install runs the bundled package through the shared process
 * launcher.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Setup.Prerequisites
{
    public class VcRedist2010 : IPrerequisite
    {
        public string Id
        {
            get { return "Redist2010_x86"; }
        }

        public string StartExecutablePath
        {
            get { return DistrPath; }
        }

        public string InstallCommandLine
        {
            get { return @"/q"; }
        }

        public string DistrPath
        {
            get { return "Redist\\VC2010_x86_Runtime\\vcredist_x86.exe"; }
        }

        public string RepairCommandLine
        {
            get { return InstallCommandLine; }
        }

        public string UninstallCommandLine
        {
            // No uninstall switch is passed.
            get { return ""; }
        }

        public const string Vcredist2010InstallRegKey = @"SOFTWARE\Microsoft\VisualStudio\10.0\VC\VCRedist\";

        public SetupOSInfo.Platform Platform
        {
            get { return SetupOSInfo.Platform.x86; }
        }

        public Constants.InstallStatus IsInstalled(string pathToExe)
        {
            // Appending "x86" gives the VCRedist\x86 key, read in the x86 registry view. An empty
            // or missing value defers to the file-based check on pathToExe.
            string vcRedistVersion = RegistryHelper.GetRegStringValue(Vcredist2010InstallRegKey + "x86", "Version", SetupOSInfo.Platform.x86);
            if (string.IsNullOrEmpty(vcRedistVersion))
                return IsInstalledFunctions.IsInstalledFunc(pathToExe);
            // Trim('v') strips the leading v: "v10.0.30319.01" becomes 10.0.30319.01 with Build
            // 30319, which reports Installed. Only Build is compared, whatever the major and minor
            // parts. A build of 40219 gives Newerversion, and anything below 30319 gives
            // Oldversion.
            Version ver = new Version(vcRedistVersion.Trim('v'));
            if (ver.Build > 30319)
                return Constants.InstallStatus.Newerversion;
            else
                if (ver.Build == 30319)
                    return Constants.InstallStatus.Installed;
            return Constants.InstallStatus.Oldversion;
        } 

        public Constants.InstallResult Install(string path, string cmdLine)
        {
            return InstallFunctions.InstallPathProcess(path, cmdLine);
        }
    }
}
