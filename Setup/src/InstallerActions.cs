/*
 * Entry points for silent install, silent repair and uninstall, all driven by static state on
 * Program. Install and repair build Program's working table, mark components and then run it.
 * Uninstall appends MSI properties to Program.CurrentInstallCommandLine and runs the product's
 * registered uninstall string through msiexec.exe.
 */
using System;

using Microsoft.Win32;

namespace Setup
{
    internal class InstallerActions
    {
        /// <summary>
        /// Silent-режим установки
        /// </summary>
        public static void SilentInstall()
        {
            // The working table must be built before components are marked on MainWorkingTable.
            Program.InitWorkingTable();
            Program.MainWorkingTable.SetIsToInstall(Program.CurrentAddComponents, true);
            Program.MainWorkingTable.SetIsToInstall(Program.CurrentRemoveComponents, false);

            Program.MainWorkingTable.InstallComponents(null);

            // A reboot happens only if one was requested during installation and the command line
            // didn't suppress it. Repair makes no such check.
            if (Program.BNeedReboot && !Program.CmdParams.NoRestart)
            {
                SetupHelpClass.RebootSystem();
            }
        }

        /// <summary>
        /// Silent-режим восстановления
        /// </summary>
        public static void SilentRepair()
        {
            Program.InitWorkingTable();
            Program.MainWorkingTable.SetIsToInstallById(Program.MsiBaseProduct.Id, true, true);

            Program.MainWorkingTable.RepairComponents(null);
        }

        internal static void UninstallProduct()
        {
            if (!Program.IsToRemoveAll)
            {
                // The properties are appended to the shared string, so each call adds them again.
                Program.CurrentInstallCommandLine += " REMOVEALL=\"0\"";
            }
            else
            {
                Program.CurrentInstallCommandLine += " REMOVEALL=\"1\"";
            }
            Program.CurrentInstallCommandLine += " REMOVE=\"ALL\" /quiet /norestart ";

            try
            {
                // Any exception in this block, including a null key or a missing UninstallString
                // value, ends in the warning below.
                using (var advKey = RegistryHelper.OpenSubKey(Registry.LocalMachine, Constants.ProductUninstallRegKey, false, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                {
                    string uninstallStr = advKey.GetValue("UninstallString").ToString();
                    if (!string.IsNullOrEmpty(uninstallStr))
                    {
                        // "MsiExec.exe /X{id}" becomes "/X{id}", because the prefix match ignores
                        // case.
                        string uninstallArgs = uninstallStr.StartsWith("msiexec.exe", StringComparison.OrdinalIgnoreCase) ? uninstallStr.Substring("msiexec.exe".Length).TrimStart() : uninstallStr;
                        // The InstallResult is discarded. The outcome is left only in LastExitCode
                        // and the log.
                        InstallFunctions.InstallSingleProcess("msiexec.exe", uninstallArgs + " " + Program.CurrentInstallCommandLine);
                    }
                }
            }
            catch
            {
                Program.Logger.Warn(string.Format("Can't open registry key {0}.", Constants.ProductUninstallRegKey));
            }
        }
    }
}
