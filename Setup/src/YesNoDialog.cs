/*
 * A modal yes/no question box. Each button sets DialogResult and closes the form, so ShowDialog
 * returns Yes or No. Enter selects No, because NoBtn is the accept button.
 */
using System;
using System.Windows.Forms;

namespace Setup
{
	public partial class YesNoDialog : Form
	{
		public YesNoDialog(String question)
		{
			InitializeComponent();

			Icon = Properties.Resources.install;

			QueryLabel.Text = question;
			Program.FormLocalizer.LocalizeForm(this, Program.CurrentCulture);
		}

		private void NoBtn_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.No;
			Close();
		}

		private void YesBtn_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Yes;
			Close();
		}
	}
}
