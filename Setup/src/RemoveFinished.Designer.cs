namespace Setup
{
    partial class RemoveFinished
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveFinished));
            this.DescriptionText = new System.Windows.Forms.Label();
            this.TitlePicturePanel = new System.Windows.Forms.Panel();
            this.TitleText = new System.Windows.Forms.Label();
            this.OkBtn = new System.Windows.Forms.Button();
            this.TitlePicturePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DescriptionText
            // 
            this.DescriptionText.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.DescriptionText, "DescriptionText");
            this.DescriptionText.Name = "DescriptionText";
            // 
            // TitlePicturePanel
            // 
            resources.ApplyResources(this.TitlePicturePanel, "TitlePicturePanel");
            this.TitlePicturePanel.Controls.Add(this.TitleText);
            this.TitlePicturePanel.Name = "TitlePicturePanel";
            // 
            // TitleText
            // 
            resources.ApplyResources(this.TitleText, "TitleText");
            this.TitleText.BackColor = System.Drawing.Color.Transparent;
            this.TitleText.Name = "TitleText";
            // 
            // OkBtn
            // 
            resources.ApplyResources(this.OkBtn, "OkBtn");
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // RemoveFinished
            // 
            this.AcceptButton = this.OkBtn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.DescriptionText);
            this.Controls.Add(this.TitlePicturePanel);
            this.Controls.Add(this.OkBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveFinished";
            this.TitlePicturePanel.ResumeLayout(false);
            this.TitlePicturePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label DescriptionText;
        private System.Windows.Forms.Panel TitlePicturePanel;
        private System.Windows.Forms.Label TitleText;
        private System.Windows.Forms.Button OkBtn;
    }
}
