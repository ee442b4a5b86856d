/*
 * Entry point of the setup bootstrapper. It allows only one running instance, builds an AppContext
 * from the command-line arguments, runs the message loop until that context ends, then closes the
 * log. Static fields hold the state shared across the run: parsed command parameters, the culture
 * used for localized strings, OS info and platform, the silent, debug and reboot flags, and one
 * instance of each prerequisite handler. InitWorkingTable builds the component table for whatever
 * CurrentPlatform holds when it is called, so the platform has to be set first. IsRestartPending
 * and SetRunAfterRestart let a run detect an outstanding reboot and register itself to resume
 * after one.
 */
using System;
using System.Windows.Forms;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;
using Setup.LocalizationForm;
using Setup.Prerequisites;
using Setup.WindowsController;

namespace Setup
{
    public static class Program
    {
        /// <summary>
        /// Built during type initialization from the package resource folder; GetString reads
        /// through it using CurrentCulture.
        /// </summary>
        public static LocalizableForm FormLocalizer = new LocalizableForm("Setup", PackageStructFolders.ResourcePath);
        public static string CurrentInstallCommandLine = "";
        public static string CurrentAddComponents = "";
        public static string CurrentRemoveComponents = "";
        public static Constants.InstallationAction InstallationAction = Constants.InstallationAction.Install;

        public static CommandParams CmdParams;
        public static LogClass Logger = new LogClass(Constants.MasterInstallerLog);
        /// <summary>
        /// Kept in a static field so the named mutex object lives for the whole process once
        /// CheckSingleRun has created it.
        /// </summary>
        private static Mutex _mutex;

        public static BaseProduct MsiBaseProduct = new BaseProduct();

        public static Postgres Postgres = new Postgres();

        public static Erlang ErlangX86 = new Erlang();
        public static ErlangX64 ErlangX64 = new ErlangX64();

        public static RabbitMq RabbitMq = new RabbitMq();

        public static DotNet40PatchX86 DotNet40PatchX86 = new DotNet40PatchX86();
        public static DotNet40PatchX64 DotNet40PatchX64 = new DotNet40PatchX64();

        public static string CurrentLanguage;
        public static CultureInfo CurrentCulture;
        public static SetupOSInfo CurrentOsInfo;
        public static SetupOSInfo.Platform CurrentPlatform;
        public static bool IsSilentInstall;
        public static bool IsToRemoveAll;
        public static bool IsDebug;
        /// <summary>
        /// Set by SetRunAfterRestart.
        /// </summary>
        public static bool BNeedReboot;
        public static WorkingTable MainWorkingTable;

        /// <summary>
        /// Creates the table and immediately probes every component, so the table's InstallStatus
        /// values reflect the machine at the moment of this call.
        /// </summary>
        public static void InitWorkingTable()
        {
            MainWorkingTable = new WorkingTable(CurrentPlatform);
            MainWorkingTable.CheckIfComponentsInstalled();
        }

        public static string LogOptions
        {
            // Debug logging (/debug or its box) requests full verbose installer logging; otherwise
            // only status messages are logged.
            get { return IsDebug ? Constants.DebugLogOptions : Constants.DefaultLogOptions; }
        }

        [STAThread]
        private static void Main(string[] args)
        {
            // A second copy brings the running instance forward and quits without building an
            // AppContext.
            if (!CheckSingleRun())
            {
                SetupHelpClass.ActivateFirstInstance();
                return;
            }

            var context = new AppContext(args);
            // A path that ends in the constructor (early exits, help, silent runs) leaves no form open.
            if (Application.OpenForms.Count == 0)
                Application.Exit();
            Application.Run(context);
            // Reached only after the message loop ends, so the log stays open for the whole run.
            Logger.Close();
        }

        public static string GetString(string stringName)
        {
            return FormLocalizer.getStrResource(stringName, CurrentCulture);
        }

        public static void Exit()
        {
            ExitDialog dlg = new ExitDialog();
            dlg.ShowDialog();
        }

        /// <summary>
        /// WaitOne(0) tests the mutex without waiting and returns true only if this process takes
        /// ownership. Nothing here releases it, so ownership lasts until the process exits.
        /// </summary>
        private static bool CheckSingleRun()
        {
            _mutex = new Mutex(false, Constants.MutexName);
            return _mutex.WaitOne(0, false);
        }

        /// <summary>
        /// The PendingFileRenameOperations value of the Session Manager key, or any value under
        /// RunOnce, counts as a pending restart. A failure reading a key is logged and counts as
        /// nothing pending there.
        /// </summary>
        internal static bool IsRestartPending()
        {
            try
            {
                using (var subKey = RegistryHelper.OpenSubKey(Registry.LocalMachine, "System\\CurrentControlSet\\Control\\Session Manager"
                    , false, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                {
                    if (subKey.GetValue("PendingFileRenameOperations") != null)
                        return true;
                }
            }
            catch
            {
                Logger.Warn(@"Can't open registry key System\CurrentControlSet\Control\Session Manager");
            }
            try
            {
                using (var subKey = RegistryHelper.OpenSubKey(Registry.LocalMachine, Constants.RunOnceRegKey
                    , false, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                {
                    if (subKey.GetValueNames().Length > 0)
                        return true;
                }
            }
            catch
            {
                Logger.Warn(@"Can't open registry key Software\Microsoft\Windows\CurrentVersion\RunOnce");
            }
            return false;
        }

        /// <summary>
        /// Parameters are saved before the RunOnce entry is written, so the entry points at
        /// settings that already exist. The exe is registered with the current command parameters,
        /// and BNeedReboot records that a restart was requested.
        /// </summary>
        internal static void SetRunAfterRestart()
        {
            RegistryParams.SaveAll();
            RegistryParams.SetRunOnce(Constants.ExeName, CommandParams.Get());
            BNeedReboot = true;
        }
    }
}
