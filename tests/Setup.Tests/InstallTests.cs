/*
 * Each test returns at once unless InChild() is true, so the work happens only in that case. The
 * test sets registry values and environment variables, then runs setup with a callback that
 * handles every form shown. It then checks the installer command lines, finish text, message boxes
 * and reboot requests recorded by SetupProcess. The silent tests pass a callback that does nothing
 * and assert on what was run or seen. The UI tests share the fields below across callback calls
 * within one run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AdvancedDataGridView;
using Microsoft.Win32;
using Xunit;

namespace Setup.Tests
{
    /// <summary>
    /// Install, repair and uninstall to their end on the installer stand-ins (jobs 16-20).
    /// </summary>
    [Collection("Setup")]
    public class InstallTests : SetupProcess
    {
        /// <summary>
        /// The product code expected after "/X" in the uninstall command lines.
        /// </summary>
        private const string BaseProductCode = "{5E1C4A7B-2D3F-4C8E-9A61-0B7D2E3F4A51}";
        /// <summary>
        /// Set once, from the finish page title, and not overwritten by later calls.
        /// </summary>
        private string _finish;
        /// <summary>
        /// Ensures the before action edits the grid only on the first visible Install page.
        /// </summary>
        private bool _started;
        /// <summary>
        /// Maps each grid row's id in cell 2 to its status in cell 1 as shown on the finish page.
        /// </summary>
        private readonly Dictionary<string, string> _statuses = new Dictionary<string, string>();

        /// <summary>
        /// Clicks Install on the component page, then records the finish page and clicks Finish.
        /// </summary>
        private void installThroughTheUi(Form form, Action<TreeGridView> before = null)
        {
            // The callback runs for every form, but only the component page is driven here.
            if (!(form is InstallComponents))
                return;
            var grid = Find<TreeGridView>(form, "AdvTreeGridView");
            // A visible Install button means the grid still awaits the Install click. Otherwise
            // the same form is showing its finish state.
            if (Find<Button>(form, "InstallBtn").Visible)
            {
                if (before != null && !_started)
                    before(grid);
                _started = true;
                Click(form, "Install");
            }
            else if (_finish == null)
            {
                _finish = Find<Label>(form, "TitleDescriptionText").Text;
                foreach (DataGridViewRow row in grid.Rows)
                    _statuses[(string)row.Cells[2].Value] = (string)row.Cells[1].Value;
                Click(form, "Finish");
            }
        }

        private static void registerPrerequisites()
        {
            // Gives each prerequisite an uninstall entry with a DisplayVersion, so setup treats it
            // as installed.
            foreach (var entry in new[] { "PostgreSQL", "KB2468871", "Erlang OTP", "RabbitMQ" })
                SetValues(Uninstall + entry, "DisplayVersion", "1.0.0");
        }

        [Fact]
        public void InstallRunsEachSelectedInstallerThenFinishAsksForThePendingReboot()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            // A pending file rename makes the finish ask for a reboot. Answering Yes to every
            // message box leads to the single ExitWindowsEx 6 request asserted below.
            SetValues(@"System\CurrentControlSet\Control\Session Manager", "PendingFileRenameOperations", @"\??\C:\Temp\a.tmp");
            RunSetup(form =>
            {
                if (Message(form) != null)
                    Click(form, "Yes");
                else
                    installThroughTheUi(form);
            });

            var installers = Installers;
            // Four prerequisites in a fixed order, then the package through msiexec, for five runs
            // in all.
            Assert.Equal(5, installers.Length);
            Assert.Equal("postgresql-windows.exe --mode unattended --unattendedmodeui none --servicename obvetix_postgres_analytics_db_service", installers[0]);
            Assert.Equal("NDP40-KB2468871-x64.exe /q /norestart", installers[1]);
            Assert.Equal("otp_win64.exe /S", installers[2]);
            Assert.Equal("rabbitmq-server.exe /S", installers[3]);
            Assert.StartsWith("msiexec.exe /i " + Bin, installers[4]);
            Assert.EndsWith(@"AnalyticsPack.msi /qn /Li """ + Path.Combine(Temp, "Analytics Pack install.log") + @"""", installers[4]);
            Assert.Equal("Installation completed successfully.", _finish);
            Assert.All(new[] { "Postgres", "Dotnet40Patch_x64", "Erlang_x64", "RabbitMQ", "BaseProduct" }, id => Assert.Equal("Installed", _statuses[id]));
            Assert.Equal("The computer has pending operations. Restart it now to finish the installation?", Seen[Seen.Count - 1]);
            Assert.Equal("ExitWindowsEx 6\n", RebootRequests);
        }

        [Fact]
        public void FailedNeededInstallerStopsTheRunAndTheFinishPageNamesIt()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            // INSTALLER_STUB_EXIT maps an executable to the exit code it returns. Erlang exits 3,
            // so nothing after it runs and no reboot is asked.
            Environment.SetEnvironmentVariable("INSTALLER_STUB_EXIT", "otp_win64.exe=3");
            RunSetup(form => installThroughTheUi(form));

            Assert.Equal("Installation failed.\nErlang (x64)", _finish);
            Assert.Equal("otp_win64.exe /S", Installers.Last());
            Assert.Equal("", RebootRequests);
        }

        [Fact]
        public void FailedReinstallOfAnInstalledComponentDoesNotStopTheRun()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            // PostgreSQL is registered as installed, and the grid edit ticks its cell 3. Its
            // failing reinstall is then expected to let the run go on to the package.
            SetValues(Uninstall + "PostgreSQL", "DisplayVersion", "1.0.0");
            Environment.SetEnvironmentVariable("INSTALLER_STUB_EXIT", "postgresql-windows.exe=3");
            RunSetup(form => installThroughTheUi(form,
                grid => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[2].Value == "Postgres").Cells[3].Value = true));

            Assert.StartsWith("postgresql-windows.exe", Installers.First());
            Assert.StartsWith("msiexec.exe /i", Installers.Last());
            Assert.Equal("Installation completed successfully.", _finish);
        }

        [Fact]
        public void SilentInstallShowsNothingPassesCmdAndRebootsWhenAnInstallerAsked()
        {
            if (!InChild())
                return;
            // As if an installer had returned 3010, which can't cross a Linux process boundary.
            Program.BNeedReboot = true;
            // Seen stays empty, so no form or message is shown. The quoted /cmd value is passed to
            // msiexec as "PROP=a b".
            RunSetup(form => { }, "/qn", "/nooscheck", "/cmd=PROP='a b'");

            Assert.Empty(Seen);
            Assert.Equal(5, Installers.Length);
            Assert.Contains(@"/qn NOOSCHECK=1 ""PROP=a b"" /Li", Installers.Last());
            Assert.Equal("ExitWindowsEx 6\n", RebootRequests);
        }

        [Fact]
        public void SilentInstallWithNoRestartDoesNotReboot()
        {
            if (!InChild())
                return;
            Program.BNeedReboot = true;
            // /norestart suppresses the reboot even though a reboot was flagged as needed.
            RunSetup(form => { }, "/quiet", "/nooscheck", "/norestart");

            Assert.Equal(5, Installers.Length);
            Assert.Equal("", RebootRequests);
        }

        [Fact]
        public void StoredParametersAreUsedOnceWhenTheCommandLineLacksThem()
        {
            if (!InChild())
                return;
            const string setupKey = @"SOFTWARE\NorviVio\AnalyticsPack\Setup";
            // Stored values fill in what the command line lacks. REMOVE skips the RabbitMQ
            // installer, CMD adds its property, and DEBUG gives the longer log switch expected
            // below.
            SetValues(setupKey, "REMOVE", "RabbitMQ", "CMD", "PROP=1", "DEBUG", "1");
            RunSetup(form => { }, "/qn", "/nooscheck");

            Assert.DoesNotContain(Installers, i => i.StartsWith("rabbitmq-server.exe"));
            Assert.Contains(@"/qn NOOSCHECK=1 PROP=1 /Liwrmo!vepacux+", Installers.Last());
            // The Setup key is left with no values afterwards, so the stored parameters apply to
            // one run only.
            using (var key = Registry.LocalMachine.OpenSubKey(setupKey))
                Assert.Empty(key.GetValueNames());
        }

        [Fact]
        public void SilentUninstallRunsTheUninstallStringRemovingAll()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            RegisterBaseProduct();
            RunSetup(form => { }, "/x", "/removeall");

            // /removeall on the command line gives REMOVEALL=1; the dialog path below gives
            // REMOVEALL=0.
            Assert.Equal(new[] { "msiexec.exe /X" + BaseProductCode + " REMOVEALL=1 REMOVE=ALL /quiet /norestart" }, Installers);
            Assert.Single(Seen);
        }

        [Fact]
        public void SilentRepairRepairsTheBaseProduct()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            RegisterBaseProduct();
            registerPrerequisites();
            // With every prerequisite registered, /r runs only the repair of the package.
            RunSetup(form => { }, "/r");

            Assert.Single(Installers);
            Assert.StartsWith("msiexec.exe /fa " + Bin, Installers[0]);
            Assert.Contains(@"AnalyticsPack.msi /qn", Installers[0]);
        }

        [Fact]
        public void FailedRepairInTheDialogIsShownOnTheFinishPage()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            RegisterBaseProduct();
            registerPrerequisites();
            // msiexec exits 5 here. Clicking Next without changing the choice is expected to run
            // the repair (/fa), and its failure names the package on the finish page.
            Environment.SetEnvironmentVariable("INSTALLER_STUB_EXIT", "msiexec.exe=5");
            RunSetup(form =>
            {
                if (form is RemoveRepairDialog)
                    Click(form, "Next");
                else
                    installThroughTheUi(form,
                        grid => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[2].Value == "BaseProduct").Cells[3].Value = true);
            });

            Assert.StartsWith("msiexec.exe /fa " + Bin, Installers.Single());
            Assert.Equal("Installation failed.\nAnalytics Pack", _finish);
        }

        [Fact]
        public void RemoveInTheDialogRunsTheUninstallAndShowsTheFinishDialog()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            RegisterBaseProduct();
            bool finished = false;
            RunSetup(form =>
            {
                if (form is RemoveRepairDialog)
                {
                    // Choosing Remove instead turns Next into one uninstall command, and then the
                    // RemoveFinished form is shown.
                    Find<RadioButton>(form, "RemoveRBtn").Checked = true;
                    Click(form, "Next");
                }
                else if (form is RemoveFinished)
                    finished = Click(form, "Finish");
            });

            Assert.Equal(new[] { "msiexec.exe /X" + BaseProductCode + " REMOVEALL=0 REMOVE=ALL /quiet /norestart" }, Installers);
            Assert.True(finished);
        }

        [Fact]
        public void InstallerExitCodesDecideTheResult()
        {
            if (!InChild())
                return;
            Assert.Equal(Constants.InstallResult.Succsess, InstallFunctions.InstallSingleProcess("sh", "-c \"exit 0\""));
            Assert.Equal(Constants.InstallResult.Failure, InstallFunctions.InstallSingleProcess("sh", "-c \"exit 3\""));
            // 3010 arrives here as 194: a failure that asks for no reboot.
            Assert.Equal(Constants.InstallResult.Failure, InstallFunctions.InstallSingleProcess("sh", "-c \"exit 3010\""));
            Assert.False(Program.BNeedReboot);
            // A missing installer path is reported as Failure.
            Assert.Equal(Constants.InstallResult.Failure, InstallFunctions.InstallPathProcess(@"Redist\Missing\setup.exe", ""));
        }
    }
}
