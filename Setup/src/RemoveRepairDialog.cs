/*
 * Lets the user choose between repairing and removing the installed product. Remove records the
 * delete action and whether to keep configuration, runs the uninstall while a separate thread
 * shows a dialog, then opens RemoveFinished. Repair hands over to InstallComponents.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Setup.Properties;

namespace Setup
{
    public partial class RemoveRepairDialog : Form
    {
        public RemoveRepairDialog()
        {
            InitializeComponent();
            Icon = Resources.install;
            Program.FormLocalizer.LocalizeForm(this, Program.CurrentCulture);
        }

        private void RemoveRBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio handlers set the same thing, so whichever fires, the keep-configuration
            // box is enabled only while Remove is selected.
            SaveConfigCheck.Enabled = RemoveRBtn.Checked;
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            Program.Exit();
        }

        private void NextBtn_Click(object sender, EventArgs e)
        {
            if (RemoveRBtn.Checked) // Удаление
            {
                Program.InstallationAction = Constants.InstallationAction.Delete;
                // A ticked box means keep configuration, so IsToRemoveAll is its inverse.
                Program.IsToRemoveAll = !SaveConfigCheck.Checked;
                Hide();
                // The dialog runs on its own STA thread so it has a UI thread of its own while
                // UninstallProduct blocks this one. As a background thread it won't keep the
                // process alive, and Abort ends it once the uninstall returns.
                Thread t = new Thread(AppContext.ShowDlg) { IsBackground = true };
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                InstallerActions.UninstallProduct();
                t.Abort();
                RemoveFinished Finish = new RemoveFinished();
                Finish.Show();
            }
            else // Восстановление
            {
                Hide();
                InstallComponents Cmp = new InstallComponents();
                Cmp.Show();
            }
        }

        private void RepairRBtn_CheckedChanged(object sender, EventArgs e)
        {
            SaveConfigCheck.Enabled = RemoveRBtn.Checked;
        }

    }
}
