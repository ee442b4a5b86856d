namespace Setup
{
    partial class HelpDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpDialog));
            this.HelpTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // HelpTextBox
            // 
            resources.ApplyResources(this.HelpTextBox, "HelpTextBox");
            this.HelpTextBox.Name = "HelpTextBox";
            this.HelpTextBox.ReadOnly = true;
            // 
            // HelpDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.HelpTextBox);
            this.Name = "HelpDialog";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HelpDialog_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RichTextBox HelpTextBox;
    }
}
