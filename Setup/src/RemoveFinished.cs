/*
 * Last form of the removal path: shows completion text in the current culture and ends the
 * application when OK is pressed.
 */
using System;
using System.Windows.Forms;
using Setup.Properties;

namespace Setup
{
    public partial class RemoveFinished : Form
    {
        public RemoveFinished()
        {
            InitializeComponent();
            Icon = Resources.install;
            Program.FormLocalizer.LocalizeForm(this, Program.CurrentCulture);
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // Application.Exit closes every open form and stops the message loops, not only this
            // window.
            Application.Exit();
        }

    }
}
