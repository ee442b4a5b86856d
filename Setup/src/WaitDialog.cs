/*
 * A small wait window with a single status label, which any thread can update through SetText.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Setup.Properties;
using System.Resources;

namespace Setup
{
	public class WaitDialog : Form
	{
		private IContainer components;
		private Label WaitDialogText;

		private delegate void SetTextCallback(string text);

		public WaitDialog()
		{
			InitializeComponent();
            Icon = Resources.install;
            Program.FormLocalizer.LocalizeForm(this, Program.CurrentCulture);
		}

		public void SetText(string text)
		{
			// Calls from other threads are marshalled with Invoke, which blocks until the UI
			// thread runs SetText again and takes the direct branch.
			if (InvokeRequired)
			{
				SetTextCallback deleg = SetText;
				Invoke(deleg, new object[]{text});
				return;
			}
			WaitDialogText.Text = text;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WaitDialog));
			WaitDialogText = new Label();
			SuspendLayout();
			// 
			// WaitDialogText
			// 
			WaitDialogText.BackColor = Color.Transparent;
			resources.ApplyResources(WaitDialogText, "WaitDialogText");
			WaitDialogText.ForeColor = Color.Black;
			WaitDialogText.Name = "WaitDialogText";
			WaitDialogText.UseCompatibleTextRendering = true;
			WaitDialogText.UseWaitCursor = true;
			// 
			// WaitDialog
			// 
			AllowDrop = true;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackgroundImage = Resources.small;
			ControlBox = false;
			Controls.Add(WaitDialogText);
			Cursor = Cursors.Default;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "WaitDialog";
			ResumeLayout(false);
		}
	}
}
