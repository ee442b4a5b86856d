namespace Setup
{
    partial class RemoveRepairDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveRepairDialog));
            this.TitlePicturePanel = new System.Windows.Forms.Panel();
            this.TitleText = new System.Windows.Forms.Label();
            this.DescriptionText = new System.Windows.Forms.Label();
            this.RepairRBtn = new System.Windows.Forms.RadioButton();
            this.RemoveRBtn = new System.Windows.Forms.RadioButton();
            this.SaveConfigCheck = new System.Windows.Forms.CheckBox();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.NextBtn = new System.Windows.Forms.Button();
            this.TitlePicturePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TitlePicturePanel
            // 
            this.TitlePicturePanel.BackgroundImage = global::Setup.Properties.Resources.small;
            this.TitlePicturePanel.Controls.Add(this.TitleText);
            resources.ApplyResources(this.TitlePicturePanel, "TitlePicturePanel");
            this.TitlePicturePanel.Name = "TitlePicturePanel";
            // 
            // TitleText
            // 
            resources.ApplyResources(this.TitleText, "TitleText");
            this.TitleText.BackColor = System.Drawing.Color.Transparent;
            this.TitleText.Name = "TitleText";
            // 
            // DescriptionText
            // 
            resources.ApplyResources(this.DescriptionText, "DescriptionText");
            this.DescriptionText.BackColor = System.Drawing.Color.Transparent;
            this.DescriptionText.Name = "DescriptionText";
            // 
            // RepairRBtn
            // 
            this.RepairRBtn.Checked = true;
            resources.ApplyResources(this.RepairRBtn, "RepairRBtn");
            this.RepairRBtn.Name = "RepairRBtn";
            this.RepairRBtn.TabStop = true;
            this.RepairRBtn.UseVisualStyleBackColor = true;
            this.RepairRBtn.CheckedChanged += new System.EventHandler(this.RepairRBtn_CheckedChanged);
            // 
            // RemoveRBtn
            // 
            resources.ApplyResources(this.RemoveRBtn, "RemoveRBtn");
            this.RemoveRBtn.Name = "RemoveRBtn";
            this.RemoveRBtn.TabStop = true;
            this.RemoveRBtn.UseVisualStyleBackColor = true;
            this.RemoveRBtn.CheckedChanged += new System.EventHandler(this.RemoveRBtn_CheckedChanged);
            // 
            // SaveConfigCheck
            // 
            resources.ApplyResources(this.SaveConfigCheck, "SaveConfigCheck");
            this.SaveConfigCheck.Checked = true;
            this.SaveConfigCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SaveConfigCheck.Name = "SaveConfigCheck";
            this.SaveConfigCheck.UseVisualStyleBackColor = true;
            // 
            // CancelBtn
            // 
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // NextBtn
            // 
            resources.ApplyResources(this.NextBtn, "NextBtn");
            this.NextBtn.Name = "NextBtn";
            this.NextBtn.UseVisualStyleBackColor = true;
            this.NextBtn.Click += new System.EventHandler(this.NextBtn_Click);
            // 
            // RemoveRepairDialog
            // 
            this.AcceptButton = this.NextBtn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.NextBtn);
            this.Controls.Add(this.SaveConfigCheck);
            this.Controls.Add(this.RemoveRBtn);
            this.Controls.Add(this.RepairRBtn);
            this.Controls.Add(this.DescriptionText);
            this.Controls.Add(this.TitlePicturePanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveRepairDialog";
            this.TitlePicturePanel.ResumeLayout(false);
            this.TitlePicturePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel TitlePicturePanel;
        private System.Windows.Forms.Label DescriptionText;
        private System.Windows.Forms.Label TitleText;
        private System.Windows.Forms.RadioButton RepairRBtn;
        private System.Windows.Forms.RadioButton RemoveRBtn;
        private System.Windows.Forms.CheckBox SaveConfigCheck;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button NextBtn;
    }
}
