using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AdvancedDataGridView;
using Xunit;

namespace Setup.Tests
{
    /// <summary>
    /// From the start to the component tree or the maintenance dialog (jobs 12-16, 18).
    /// </summary>
    [Collection("Setup")]
    public class StartTests : SetupProcess
    {
        [Fact]
        public void HelpListsTheSwitchesAndClosingItEnds()
        {
            // The test body runs only when InChild() is true; otherwise it returns and passes
            // without starting setup.
            if (!InChild())
                return;
            string help = null;
            RunSetup(form =>
            {
                // The help == null check reads and closes only the first help dialog, so later
                // callbacks do nothing.
                if (form is HelpDialog && help == null)
                {
                    help = Find<RichTextBox>(form, "HelpTextBox").Text;
                    form.Close();
                }
            }, "/?");

            foreach (var name in new[] { "/qn", "/quiet", "/x", "/uninstall", "/r", "/repair", "/?", "/help", "/lang=", "/add=", "/remove=", "/cmd=", "/debug", "/norestart", "/nooscheck", "/removeall" })
                Assert.Contains(name, help);
            Assert.Equal("Setup help", Seen.Last());
        }

        [Fact]
        public void UnknownLanguageIsRefusedAndEnds()
        {
            if (!InChild())
                return;
            RunSetup(form => Click(form, "OK"), "/lang=xx");

            Assert.Equal(new[] { "Неверный параметр языка." }, Seen);
        }

        [Fact]
        public void NoLanguageFilesIsAnErrorAndEnds()
        {
            if (!InChild())
                return;
            PackageStructFolders.ResourcePath = Path.Combine(Temp, "Languages");
            RunSetup(form => Click(form, "OK"));

            Assert.Equal(new[] { "Не удалось найти файлы дистрибутива в папке " + PackageStructFolders.ResourcePath }, Seen);
        }

        [Fact]
        public void LanguageDialogListsEnglishThenWithoutHostProductEnds()
        {
            if (!InChild())
                return;
            List<string> languages = null;
            string focused = null;
            RunSetup(form =>
            {
                if (form is ChooseLanguage)
                {
                    var box = Find<ComboBox>(form, "LanguageComboBox");
                    // This holds the items followed by the selected item, so two equal entries
                    // mean one listed language that is also selected.
                    languages = languages ?? box.Items.Cast<string>().Concat(new[] { box.SelectedItem as string }).ToList();
                    // Enter goes to the focused control: the list, so the accept button OK answers.
                    focused = focused ?? form.ActiveControl?.Name;
                    Click(form, "OK");
                }
                else
                    Click(form, "OK");
            });

            Assert.Equal(new[] { "English (United States)", "English (United States)" }, languages);
            Assert.Equal("LanguageComboBox", focused);
            Assert.Equal("Cannot install the pack: Intellect is not installed. Install Intellect first.", Seen.Last());
        }

        [Fact]
        public void ComponentTreeShowsEachStatusWithItsLockAndTheSwitchesSelection()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            // A PostgreSQL entry with version 1.0.0 counts as Installed, and a RabbitMQ entry with
            // 0.9.0 counts as Old version.
            SetValues(Uninstall + "PostgreSQL", "DisplayVersion", "1.0.0");
            SetValues(Uninstall + "RabbitMQ", "DisplayVersion", "0.9.0");
            // The Erlang installer is moved into Temp so its component shows as "Not available".
            string erlang = Path.Combine(Bin, @"Redist/Erlang/otp_win64.exe"), away = Path.Combine(Temp, "otp_win64.exe");
            File.Copy(erlang, away);
            File.Delete(erlang);
            var rows = new Dictionary<string, DataGridViewRow>();
            try
            {
                RunSetup(form =>
                {
                    // The rows.Count == 0 check reads the tree once. Application.Exit then ends
                    // setup without making a choice.
                    if (form is InstallComponents && rows.Count == 0)
                    {
                        foreach (DataGridViewRow row in Find<TreeGridView>(form, "AdvTreeGridView").Rows)
                            rows[(string)row.Cells[2].Value] = row;
                        Application.Exit();
                    }
                }, "/remove=RabbitMQ", "/add=Postgres");
            }
            finally
            {
                // The installer is restored even when setup throws, overwriting any copy, so later
                // tests find it in Bin.
                File.Copy(away, erlang, true);
            }

            Func<string, string> status = id => (string)rows[id].Cells[1].Value;
            Func<string, bool> selected = id => (bool)rows[id].Cells[3].Value;
            Func<string, bool> locked = id => !((DataGridViewDisableCheckBoxCell)rows[id].Cells[3]).Enabled;
            // Keys were added in grid order, so this checks the row order too.
            Assert.Equal(new[] { "REDIST", "Postgres", "Dotnet40Patch_x64", "Erlang_x64", "RabbitMQ", "BASE", "BaseProduct" }, rows.Keys);
            Assert.Equal("Installed", status("Postgres"));
            Assert.False(locked("Postgres"));
            Assert.False(selected("Postgres"));
            Assert.Equal("Absent", status("Dotnet40Patch_x64"));
            Assert.True(locked("Dotnet40Patch_x64"));
            Assert.True(selected("Dotnet40Patch_x64"));
            Assert.Equal("Not available", status("Erlang_x64"));
            Assert.True(locked("Erlang_x64"));
            Assert.Equal(Color.Red, rows["Erlang_x64"].Cells[0].Style.ForeColor);
            Assert.Equal("Old version", status("RabbitMQ"));
            Assert.False(locked("RabbitMQ"));
            Assert.False(selected("RabbitMQ"));
            Assert.True(selected("BaseProduct"));
        }

        [Fact]
        public void InstalledBaseProductOffersRemoveAndRepair()
        {
            if (!InChild())
                return;
            RegisterHostProduct();
            RegisterBaseProduct();
            bool offered = false;
            RunSetup(form =>
            {
                if (form is RemoveRepairDialog)
                {
                    offered = Find<RadioButton>(form, "RepairRBtn").Checked && Find<RadioButton>(form, "RemoveRBtn").Visible;
                    Application.Exit();
                }
            });

            Assert.True(offered);
            // The maintenance path never reaches the component tree.
            Assert.DoesNotContain("Components", Seen);
        }
    }
}
