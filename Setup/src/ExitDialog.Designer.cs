namespace Setup
{
    partial class ExitDialog
    {
        /// <summary>
        /// Контейнер компонентов формы.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освобождение используемых ресурсов.
        /// </summary>
        /// <param name="disposing"> Признак освобождения управляемых ресурсов. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExitDialog));
            this.YesBtn = new System.Windows.Forms.Button();
            this.NoBtn = new System.Windows.Forms.Button();
            this.ExitQueryLabel = new System.Windows.Forms.Label();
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
            // ExitQueryLabel
            // 
            resources.ApplyResources(this.ExitQueryLabel, "ExitQueryLabel");
            this.ExitQueryLabel.Name = "ExitQueryLabel";
            // 
            // ExitDialog
            // 
            this.AcceptButton = this.NoBtn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.ExitQueryLabel);
            this.Controls.Add(this.NoBtn);
            this.Controls.Add(this.YesBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExitDialog";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button YesBtn;
        private System.Windows.Forms.Button NoBtn;
        private System.Windows.Forms.Label ExitQueryLabel;
    }
}
