/*
 * Redistributable fixes what every bundled installer shares: it is started from DistrPath,
 * repaired with its install arguments, given no uninstall arguments, and judged installed by its
 * uninstall entry's version against the distributive's. Subclasses supply only the id, the
 * distributive path, the install arguments, the platform and the uninstall key. Each x64 class
 * derives from its x86 class and overrides only the id, path and platform, so both keep one
 * command line and one registry key.
 */
namespace Setup.Prerequisites
{
    /// <summary>
    /// A bundled third-party installer under Redist\, started from its own folder; its status is
    /// the version in its uninstall entry against the distributive's.
    /// </summary>
    public abstract class Redistributable : IPrerequisite
    {
        public abstract string Id { get; }
        public abstract string DistrPath { get; }
        public abstract string InstallCommandLine { get; }
        public abstract SetupOSInfo.Platform Platform { get; }
        /// <summary>
        /// IsInstalled reads DisplayVersion under this key.
        /// </summary>
        protected abstract string UninstallRegKey { get; }

        public string StartExecutablePath
        {
            get { return DistrPath; }
        }

        /// <summary>
        /// Postgres, Erlang and the .NET patch classes keep this, so their repair reruns the
        /// installer with its install arguments.
        /// </summary>
        public virtual string RepairCommandLine
        {
            get { return InstallCommandLine; }
        }

        public string UninstallCommandLine
        {
            // Empty: the base class gives no uninstall arguments.
            get { return ""; }
        }

        public Constants.InstallStatus IsInstalled(string pathToExe)
        {
            // A null bundled version makes the comparison use the distributive's product version,
            // so replacing the exe changes the version that counts as current.
            return IsInstalledFunctions.IsInstalledByUninstallEntry(UninstallRegKey, DistrPath, null);
        }

        public Constants.InstallResult Install(string path, string cmdLine)
        {
            // DistrPath and InstallCommandLine are not read here; the caller passes path and
            // cmdLine.
            return InstallFunctions.InstallPathProcess(path, cmdLine);
        }
    }

    public class Postgres : Redistributable
    {
        public override string Id { get { return "Postgres"; } }
        public override string DistrPath { get { return @"Redist\Postgres\postgresql-windows.exe"; } }
        public override string InstallCommandLine
        {
            // The service name comes from the Postgres custom actions' constants, so the installer
            // and those actions name the same service.
            get { return "--mode unattended --unattendedmodeui none --servicename " + PostgresCustomActions.Constants.PostgresServiceName; }
        }
        public override SetupOSInfo.Platform Platform { get { return SetupOSInfo.Platform.all; } }
        protected override string UninstallRegKey { get { return Constants.WindowsUninstallRegKey + "PostgreSQL"; } }
    }

    public class Erlang : Redistributable
    {
        public override string Id { get { return "Erlang_x86"; } }
        public override string DistrPath { get { return @"Redist\Erlang\otp_win32.exe"; } }
        public override string InstallCommandLine { get { return "/S"; } }
        public override SetupOSInfo.Platform Platform { get { return SetupOSInfo.Platform.x86; } }
        protected override string UninstallRegKey { get { return Constants.WindowsUninstallRegKey + "Erlang OTP"; } }
    }

    /// <summary>
    /// Inherits "/S" and the "Erlang OTP" key, so both Erlang classes read their status from one
    /// key in the 32-bit registry view.
    /// </summary>
    public class ErlangX64 : Erlang
    {
        public override string Id { get { return "Erlang_x64"; } }
        public override string DistrPath { get { return @"Redist\Erlang\otp_win64.exe"; } }
        public override SetupOSInfo.Platform Platform { get { return SetupOSInfo.Platform.amd64; } }
    }

    public class DotNet40PatchX86 : Redistributable
    {
        public override string Id { get { return "Dotnet40Patch_x86"; } }
        public override string DistrPath { get { return @"Redist\DotNet40Patch\NDP40-KB2468871-x86.exe"; } }
        public override string InstallCommandLine { get { return "/q /norestart"; } }
        public override SetupOSInfo.Platform Platform { get { return SetupOSInfo.Platform.x86; } }
        protected override string UninstallRegKey { get { return Constants.WindowsUninstallRegKey + "KB2468871"; } }
    }

    /// <summary>
    /// Inherits "/q /norestart" and the KB2468871 key, read in the 32-bit view like the x86 patch.
    /// </summary>
    public class DotNet40PatchX64 : DotNet40PatchX86
    {
        public override string Id { get { return "Dotnet40Patch_x64"; } }
        public override string DistrPath { get { return @"Redist\DotNet40Patch\NDP40-KB2468871-x64.exe"; } }
        public override SetupOSInfo.Platform Platform { get { return SetupOSInfo.Platform.amd64; } }
    }
}
