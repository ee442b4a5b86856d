using Setup.Properties;

namespace Setup
{
	partial class YesNoDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YesNoDialog));
			this.YesBtn = new System.Windows.Forms.Button();
			this.NoBtn = new System.Windows.Forms.Button();
			this.QueryLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// YesBtn
			// 
			this.YesBtn.DialogResult = System.Windows.Forms.DialogResult.Yes;
			resources.ApplyResources(this.YesBtn, "YesBtn");
			this.YesBtn.Name = "YesBtn";
			this.YesBtn.UseVisualStyleBackColor = true;
			this.YesBtn.Click += new System.EventHandler(this.YesBtn_Click);
			// 
			// NoBtn
			// 
			this.NoBtn.DialogResult = System.Windows.Forms.DialogResult.No;
			resources.ApplyResources(this.NoBtn, "NoBtn");
			this.NoBtn.Name = "NoBtn";
			this.NoBtn.UseVisualStyleBackColor = true;
			this.NoBtn.Click += new System.EventHandler(this.NoBtn_Click);
			// 
			// QueryLabel
			// 
			resources.ApplyResources(this.QueryLabel, "QueryLabel");
			this.QueryLabel.Name = "QueryLabel";
			// 
			// YesNoDialog
			// 
			this.AcceptButton = this.NoBtn;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.QueryLabel);
			this.Controls.Add(this.NoBtn);
			this.Controls.Add(this.YesBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "YesNoDialog";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button YesBtn;
		private System.Windows.Forms.Button NoBtn;
		private System.Windows.Forms.Label QueryLabel;

	}
}
