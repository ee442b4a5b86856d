using System.IO;
using System.Windows.Forms;

namespace Setup.Prerequisites
{
    /// <summary>
    /// The product's own MSI, run through msiexec with the language's transform where there is one,
    /// the collected properties and the log options.
    /// </summary>
    public class BaseProduct : IPrerequisite
    {
        public string Id
        {
            get { return "BaseProduct"; }
        }

        public string StartExecutablePath
        {
            get { return DistrPath; }
        }

        public string InstallCommandLine
        {
            get { return "/i"; }
        }

        public string DistrPath
        {
            get { return @"Redist\AnalyticsPack\AnalyticsPack.msi"; }
        }

        /// <summary>
        /// Reinstalls every file and rewrites the registry entries.
        /// </summary>
        public string RepairCommandLine
        {
            get { return "/fa"; }
        }

        public string UninstallCommandLine
        {
            get { return "/x"; }
        }

        public SetupOSInfo.Platform Platform
        {
            get { return SetupOSInfo.Platform.all; }
        }

        public Constants.InstallStatus IsInstalled(string pathToExe)
        {
            return IsInstalledFunctions.IsInstalledByUninstallEntry(Constants.ProductUninstallRegKey, DistrPath, Constants.ProductCurrentVer);
        }

        /// <summary>
        /// cmdLine is the msiexec action (/i or /fa), followed by the package and its properties.
        /// </summary>
        public Constants.InstallResult Install(string path, string cmdLine)
        {
            string transform = Path.Combine(Path.Combine(PackageStructFolders.ResourcePath, Program.CurrentLanguage ?? Constants.DefaultCultureName),
                Program.CurrentLanguage + Constants.TransformFileExtension);
            string arguments = string.Format("{0} \"{1}\" /qn{2} {3} {4} \"{5}\"", cmdLine, Path.Combine(Application.StartupPath, path),
                File.Exists(transform) ? " TRANSFORMS=\"" + transform + "\"" : "",
                Program.CurrentInstallCommandLine, Program.LogOptions, Constants.InstallLogFilePath);
            return InstallFunctions.InstallSingleProcess("msiexec.exe", arguments);
        }
    }
}
