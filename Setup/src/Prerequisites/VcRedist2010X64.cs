/*
 * Describes the 64-bit Visual C++ 2010 runtime redistributable as a setup prerequisite for the
 * amd64 platform only. IsInstalled reads the Version value under the VCRedist\x64 registry key and
 * classifies it by build number alone. Install runs the bundled package through the shared process
 * launcher.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Setup.Prerequisites
{
    public class VcRedist2010X64 : IPrerequisite
    {
        public string Id
        {
            get { return "Redist2010_x64"; }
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
            get { return "Redist\\VC2010_x64_Runtime\\vcredist_x64.exe"; }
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
            get { return SetupOSInfo.Platform.amd64; }
        }

        public Constants.InstallStatus IsInstalled(string pathToExe)
        {
            // Appending "x64" gives the VCRedist\x64 key, read in the amd64 registry view. An
            // empty or missing value defers to the file-based check on pathToExe.
            string vcRedistVersionX64 = RegistryHelper.GetRegStringValue(Vcredist2010InstallRegKey + "x64", "Version", SetupOSInfo.Platform.amd64);
            if (string.IsNullOrEmpty(vcRedistVersionX64))
                return IsInstalledFunctions.IsInstalledFunc(pathToExe);
            // Trim('v') strips the leading v, so "v10.0.30319.01" yields Build 30319 and
            // Installed. Only Build is compared: 40219 gives Newerversion, and anything lower than
            // 30319 gives Oldversion.
            Version ver = new Version(vcRedistVersionX64.Trim('v'));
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
