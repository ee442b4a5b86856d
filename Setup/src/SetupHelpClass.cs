/*
 * Helpers for the setup shell: building the list of UI languages from folder names, bringing an
 * already running copy of the setup to the foreground, and rebooting the machine. The window calls
 * go through the user32 functions declared here.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using Setup.WindowsController;

namespace Setup
{
    public class SetupHelpClass
    {
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        static extern bool IsIconic(IntPtr hWnd);

        const int  SW_HIDE = 0;
        const int SW_SHOWNORMAL = 1;
        const int SW_SHOWMINIMIZED = 2;
        const int SW_SHOWMAXIMIZED = 3;
        const int SW_SHOWNOACTIVATE = 4;
        /// <summary>
        /// Passed to ShowWindowAsync to bring a minimized window back to its previous size and
        /// position.
        /// </summary>
        const int SW_RESTORE = 9;
        const int SW_SHOWDEFAULT = 10;

        internal static List<KeyValuePair<string, CultureInfo>> GetCulturesList(string pathToList)
        {
            List<KeyValuePair<string, CultureInfo>> culturesList =
                new List<KeyValuePair<string, CultureInfo>>();
            // A missing folder yields an empty list rather than an error.
            if (Directory.Exists(pathToList))
            {
                string[] dirs = Directory.GetDirectories(pathToList);

                foreach (string dir in dirs)
	            {
		            try
                    {
                        // Each subfolder name is taken as a culture name. CreateSpecificCulture
                        // turns a neutral name such as "en" into a specific culture such as en-US,
                        // while the key keeps "en". A name that fails to create a culture throws
                        // and is logged and skipped. The list follows the order GetDirectories
                        // returns.
                        string cultureName = Path.GetFileName(dir);
                        CultureInfo info = CultureInfo.CreateSpecificCulture(cultureName);
                        culturesList.Add(new KeyValuePair<string, CultureInfo>(cultureName, info));
                    }
	                catch (Exception ex)
	                {
                        Program.Logger.Warn("Can't create culture " + dir + " Exception: " + ex.Message);
	                }
	
	            }	

            }

            return culturesList;
        }

        public static void ActivateFirstInstance()
        {
            string currentProcessName =
                Process.GetCurrentProcess().ProcessName;
            Process[] processes =
               Process.GetProcessesByName(currentProcessName);
            // if the Length is an element then the first instance is not yet created
            if (processes.Length > 1)
            {
                // if you enter the same number of the array
                // is the same process, otherwise the other process is running
                Process currentProcess = Process.GetCurrentProcess();
                // Picks another running copy: index 0 unless that entry is this process, otherwise
                // index 1. With two copies running this is always the other one. With three or
                // more, it is the first non-current entry among the first two.
                int ind = 0;
                if (processes[0].Id == currentProcess.Id)
                    ind = 1;
                // If the process is minimized
                IntPtr hWnd = processes[ind].MainWindowHandle;
                if(IsIconic(hWnd))
                {
                    // The restore is asynchronous, so this call does not wait on the other
                    // process's window thread before SetForegroundWindow runs.
                    ShowWindowAsync(hWnd, SW_RESTORE);
                }

                // Adjust processes to the focus
                SetForegroundWindow(hWnd);
            }
        }

        public static void RebootSystem()
        {
            try
            {
                // Any exception from the reboot request is logged instead of being thrown to the
                // caller.
                WindowsController.WindowsController.ExitWindows(RestartOptions.Reboot, true);
            }
            catch (Exception ex)
            {
                Program.Logger.Error("Reboot failed. Exception: " + ex.Message, true);
            }
        }

    }
}
