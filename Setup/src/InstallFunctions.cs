/*
 * Runs an installer executable as a child process, waits for it to finish and turns its exit code
 * into an InstallResult. One variant starts the given path as it is. The other resolves the path
 * against the application's startup folder, checks that the file exists and runs it from its own
 * folder. Both write the exit code to the shared static LastExitCode and count only MsiReturnOk
 * and MsiReturnRebootNeed as success. Exceptions from starting or waiting are logged and returned
 * as Failure instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Setup
{
    public class InstallFunctions
    {
        #region Variables

        public static SetupOSInfo CurrentOsInfo = new SetupOSInfo();
        /// <summary>
        /// Holds the exit code of the last process that actually ran. If InstallPathProcess finds
        /// no file, or Process.Start throws, the previous value (0 at first) is left in place.
        /// </summary>
        public static int LastExitCode = 0;
        #endregion

        /// <summary>
        /// The path goes straight to ProcessStartInfo, so it can be a bare program name such as
        /// "msiexec.exe", as UninstallProduct passes. The call blocks until the child exits.
        /// </summary>
        public static Constants.InstallResult InstallSingleProcess(string path, string cmdLine)
        {
            Constants.InstallResult result = Constants.InstallResult.Succsess;

            Program.Logger.Info(string.Format("Start installing component {0}. Command line: {1}.", path, cmdLine));

            try
            {
                ProcessStartInfo pinfo = new ProcessStartInfo(path, cmdLine);
                Process process = Process.Start(pinfo);
                process.WaitForExit();

                LastExitCode = process.ExitCode;
                // 3010 is the Windows Installer "success, reboot required" code. It counts as
                // success, and SetRunAfterRestart stores the parameters, makes setup run again
                // after the restart and sets BNeedReboot, which these methods never reset.
                if (LastExitCode != Constants.MsiReturnOk && LastExitCode != Constants.MsiReturnRebootNeed)
                {
                    result = Constants.InstallResult.Failure;
                }
                if (LastExitCode == Constants.MsiReturnRebootNeed)
                {
                    Program.SetRunAfterRestart();
                    Program.Logger.Info("Set bNeedReboot to true. Program needs restart.");
                }
                // ExitCode is read before Close because it can't be read after the process object
                // is closed.
                process.Close();
                Program.Logger.Info("Installation finished. Return code = " + LastExitCode);
            }
            catch (Exception ex)
            {
                result = Constants.InstallResult.Failure;
                Program.Logger.Error("Installation failed. Exception: " + ex.Message, false);
            }

            return (result);
        }

        /// <summary>
        /// Takes a path relative to the startup folder, for example "redist\a.exe" becomes
        /// "&lt;startup&gt;\redist\a.exe", which then runs with "&lt;startup&gt;\redist" as its
        /// working directory.
        /// </summary>
        public static Constants.InstallResult InstallPathProcess(string path, string cmdLine)
        {
            Constants.InstallResult result = Constants.InstallResult.Succsess;

            // This log entry is written before the path is combined, so it shows the relative
            // form.
            Program.Logger.Info(string.Format("Start installing component {0}. Command line: {1}.", path, cmdLine));
            path = Path.Combine(Application.StartupPath, path);
            // A missing file returns Failure at once, with no error logged and LastExitCode
            // unchanged.
            if (!File.Exists(path))
            {
                return Constants.InstallResult.Failure;
            }

            try
            {
                // Started by its full path from its own folder; with shell execute, the default
                // here, a bare file name would be looked up on PATH under Mono, not in
                // WorkingDirectory.
                ProcessStartInfo pinfo = new ProcessStartInfo(path, cmdLine);
                pinfo.WorkingDirectory = Path.GetDirectoryName(path);

                Process process = Process.Start(pinfo);
                process.WaitForExit();

                LastExitCode = process.ExitCode;
                if (LastExitCode != Constants.MsiReturnOk && LastExitCode != Constants.MsiReturnRebootNeed)
                {
                    result = Constants.InstallResult.Failure;
                }
                if (LastExitCode == Constants.MsiReturnRebootNeed)
                {
                    Program.SetRunAfterRestart();
                    Program.Logger.Info("Set bNeedReboot to true. Program needs restart.");
                }
                process.Close();
                Program.Logger.Info("Installation finished. Return code = " + LastExitCode);
            }
            catch (Exception ex)
            {
                result = Constants.InstallResult.Failure;
                Program.Logger.Error("Installation failed. Exception: " + ex.Message, false);
            }

            return (result);
        }
    }
}
