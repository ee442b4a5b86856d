/*
 * Keeps setup state in the registry under HKEY_LOCAL_MACHINE so that a later run can pick it up.
 * This covers the component lists, the command line, the debug flag, RunOnce entries and Windows
 * Installer policy values. SaveAll writes the current Program values through Save. Get reads one
 * value back and deletes it in the same call, so each saved value is returned once. Every method
 * catches and logs its own registry exceptions instead of passing them to the caller.
 */
using System;
using Microsoft.Win32;

namespace Setup
{
    class RegistryParams
    {
        /// <summary>
        /// Value names written by SaveAll and read back by Get.
        /// </summary>
        public const string ADD = "ADD";
        public const string REMOVE = "REMOVE";
        public const string CMD = "CMD";
        public const string DEBUG = "DEBUG";

        public static string Get(string paramName)
        {
            string retVal = "";
            const string setupSubkey = Constants.ProductSetupRegKey;
            try
            {
                // The key is opened writable because the value is deleted after reading. A missing
                // key is logged and gives "". A missing value makes GetValue return null, so
                // ToString throws and the catch logs a warning and returns "".
                using (RegistryKey setupKey = Registry.LocalMachine.OpenSubKey(setupSubkey, true))
                {
                    if (setupKey == null)
                        Program.Logger.Info(string.Format("Registry key {0} was not found.", setupSubkey));
                    else
                    {
                        retVal = setupKey.GetValue(paramName).ToString();
                        setupKey.DeleteValue(paramName);
                    }
                }
            }
            catch
            {
                Program.Logger.Warn(string.Format("Can't open registry key {0}.", setupSubkey));
            }
            return retVal;
        }

        public static void Save(string paramName, string paramValue)
        {
            const string setupSubkey = Constants.ProductSetupRegKey;
            try
            {
                // CreateSubKey opens the key or creates it if absent, so the first Save needs no
                // prior setup.
                using (RegistryKey setupKey = Registry.LocalMachine.CreateSubKey(setupSubkey))
                {
                    Program.Logger.Info(string.Format("Add registry value {0}={1} to {2}", paramName, paramValue, setupSubkey));
                    setupKey.SetValue(paramName, paramValue);
                }
            }
            catch
            {
                Program.Logger.Warn(string.Format("Can't open registry key {0}.", setupSubkey));
            }
        }

        public static void SaveAll()
        {
            Save(ADD, Program.CurrentAddComponents);
            Save(REMOVE, Program.CurrentRemoveComponents);
            Save(CMD, Program.CurrentInstallCommandLine);
            // DEBUG is stored as "1" or "0" rather than as the bool's text.
            Save(DEBUG, Program.IsDebug ? "1" : "0");
        }

        public static void CreateRunOnce()
        {
            try
            {
                // The parent key is opened in the 32-bit view, and CreateSubKey creates the named
                // child on first use. CreateRunOnce only makes sure that child exists.
                using (RegistryKey runOnceparent = RegistryHelper.OpenSubKey(Registry.LocalMachine, Constants.RunOnceParentRegKey, true, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                using (RegistryKey runOnceSubKey = runOnceparent.CreateSubKey(Constants.RunOnceKeyName))
                {
                    Program.Logger.Info("Created runonce key.");
                }
            }
            catch
            {
                Program.Logger.Error(@"Can't open registry key Software\Microsoft\Windows\CurrentVersion\RunOnce", false);
            }
        }

        public static void SetRunOnce(string ExeName, string CommandLine)
        {
            try
            {
                Program.Logger.Info("Set program to run after reboot. Command line: " + CommandLine);

                using (RegistryKey runOnceparent = RegistryHelper.OpenSubKey(Registry.LocalMachine, Constants.RunOnceParentRegKey, true, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                using (RegistryKey runOnceSubKey = runOnceparent.CreateSubKey(Constants.RunOnceKeyName))
                {
                    // The value name is ExeName and its data is the full command line, stored as a
                    // string value.
                    runOnceSubKey.SetValue(ExeName, CommandLine, RegistryValueKind.String);
                    Program.Logger.Info("RunOnce value was set.");
                }
            }
            catch
            {
                Program.Logger.Error(@"Can't open registry key Software\Microsoft\Windows\CurrentVersion\RunOnce", false);
            }
        }

        public static void RemoveParamsFromRegistry()
        {
            const string setupSubkey = Constants.ProductSetupPropertyRegKey;
            try
            {
                using (RegistryKey setupKey = Registry.LocalMachine.OpenSubKey(setupSubkey, true))
                {
                    string cmd = Program.CurrentInstallCommandLine;
                    foreach (string par in cmd.Split(' '))
                    {
                        // The name is the text before the first '='. For "INSTALLDIR=C:\App
                        // DEBUG=1 /q", INSTALLDIR and DEBUG are deleted and "/q" is skipped. Empty
                        // tokens from repeated spaces are skipped too, as is "=x", whose name is
                        // empty. A value containing spaces splits into pieces, and only the piece
                        // holding the name counts.
                        string currPar = (string.IsNullOrEmpty(par) || par.IndexOf('=') < 0) ? "" : par.Substring(0, par.IndexOf('='));
                        if (!string.IsNullOrEmpty(currPar))
                        {
                            // Each delete has its own try, so a value that can't be removed is
                            // logged and the loop goes on to the next name.
                            try
                            {
                                setupKey.DeleteValue(currPar);
                            }
                            catch
                            {
                                Program.Logger.Warn(string.Format("Can't remove registry key {0}.", setupSubkey + "\\" + currPar));
                            }
                        }
                    }
                }
            }
            catch
            {
                Program.Logger.Warn(string.Format("Can't remove registry key {0}.", setupSubkey));
            }
        }

        public static void SetWinInstallerPolicy(string PolicyName, int Value)
        {
            const string setupSubkey = Constants.WindowsPoliciesRegKey;
            try
            {
                Program.Logger.Info(string.Format("Set Windows Installer Policy: {0}. Value: {1}", PolicyName, Value));
                // Opens the policies key in the 32-bit view and creates or opens its Installer
                // child. The value is written as a DWORD named PolicyName.
                using (RegistryKey setupKey = RegistryHelper.OpenSubKey(Registry.LocalMachine, setupSubkey, true, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                using (RegistryKey op = setupKey.CreateSubKey("Installer"))
                {
                    op.SetValue(PolicyName, Value, RegistryValueKind.DWord);
                }
            }
            catch
            {
                Program.Logger.Error(@"Can't open registry key SOFTWARE\Policies\Microsoft\Windows", false);
            }
        }

        internal static void ClearRunOnce(string filename)
        {
            try
            {
                Program.Logger.Info("Install succeeded. Clear RunOnce key.");

                // Uses RunOnceRegKey, not the parent and child pair used by SetRunOnce.
                // DeleteValue throws when no value named filename exists there, and that is logged
                // as an error.
                using (RegistryKey runOnceparent = RegistryHelper.OpenSubKey(Registry.LocalMachine, Constants.RunOnceRegKey, true, RegistryHelper.RegWow64Options.KEY_WOW64_32KEY))
                {
                    runOnceparent.DeleteValue(filename);
                }
            }
            catch
            {
                Program.Logger.Error(@"Can't open registry key Software\Microsoft\Windows\CurrentVersion\RunOnce", false);
            }
        }

    }
}
