namespace Setup.Prerequisites
{
    /// <summary>
    /// A component that setup installs: where its distributive is, how it is started, and how its
    /// installed state is found.
    /// </summary>
    public interface IPrerequisite
    {
        string Id { get; }
        string StartExecutablePath { get; }
        string InstallCommandLine { get; }
        string DistrPath { get; }
        string RepairCommandLine { get; }
        string UninstallCommandLine { get; }
        SetupOSInfo.Platform Platform { get; }
        Constants.InstallStatus IsInstalled(string pathToExe);
        Constants.InstallResult Install(string path, string cmdLine);
    }
}
