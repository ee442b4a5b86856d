// Stand-in for msiexec and for the bundled third-party installers, which are Windows programs.
// layout.sh places a copy at each distributive path (and msiexec on PATH), each with a config
// naming the uninstall entry its component's status check reads. It appends its command line to
// the file that INSTALLER_STUB_LOG names; INSTALLER_STUB_EXIT="<exe name>=<code> ..." makes that
// copy exit with the code. On success an install writes the uninstall entry with DisplayVersion
// (the config's, else this file's product version) and, for msiexec, the UninstallString of its
// ProductCode; an uninstall (/x) removes the entry.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace Installer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string self = Path.GetFileName(Assembly.GetEntryAssembly().Location);
            string line = self + " " + string.Join(" ", args.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a));
            var log = Environment.GetEnvironmentVariable("INSTALLER_STUB_LOG");
            if (!string.IsNullOrEmpty(log))
                File.AppendAllText(log, line + Environment.NewLine);

            var exit = (Environment.GetEnvironmentVariable("INSTALLER_STUB_EXIT") ?? "").Split(' ')
                .Select(e => e.Split('=')).FirstOrDefault(e => e.Length == 2 && e[0] == self);
            if (exit != null)
                return int.Parse(exit[1]);

            string key = ConfigurationManager.AppSettings["UninstallKey"];
            if (args.Any(a => a.StartsWith("/x", StringComparison.OrdinalIgnoreCase)))
            {
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
            else
            {
                using (var entry = Registry.LocalMachine.CreateSubKey(key))
                {
                    entry.SetValue("DisplayVersion", ConfigurationManager.AppSettings["DisplayVersion"]
                        ?? FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion);
                    if (ConfigurationManager.AppSettings["ProductCode"] != null)
                        entry.SetValue("UninstallString", "MsiExec.exe /X" + ConfigurationManager.AppSettings["ProductCode"]);
                }
            }
            return 0;
        }
    }
}
