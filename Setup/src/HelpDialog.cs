/*
 * Shows a read-only help text in a window that carries the installer icon and is localized to the
 * current culture; closing this window exits the whole application.
 */
using System.Windows.Forms;
using Setup.Properties;

namespace Setup
{
    public partial class HelpDialog : Form
    {
        public HelpDialog()
        {
            InitializeComponent();
            Icon = Resources.install;

            Program.FormLocalizer.LocalizeForm(this, Program.CurrentCulture);
        }

        private void HelpDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Закрываем программу
            Application.Exit();
        }
    }
}
