namespace SecretHolder
{
    partial class FreezeInfo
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
            this.txtProgressText = new System.Windows.Forms.TextBox();
            this.pbFiles = new System.Windows.Forms.ProgressBar();
            this.pbFile = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // txtProgressText
            // 
            this.txtProgressText.Location = new System.Drawing.Point(12, 12);
            this.txtProgressText.Name = "txtProgressText";
            this.txtProgressText.ReadOnly = true;
            this.txtProgressText.Size = new System.Drawing.Size(360, 20);
            // 
            // pbFiles
            // 
            this.pbFiles.Location = new System.Drawing.Point(12, 42);
            this.pbFiles.Maximum = 1000;
            this.pbFiles.Name = "pbFiles";
            this.pbFiles.Size = new System.Drawing.Size(360, 20);
            // 
            // pbFile
            // 
            this.pbFile.Location = new System.Drawing.Point(12, 70);
            this.pbFile.Maximum = 1000;
            this.pbFile.Name = "pbFile";
            this.pbFile.Size = new System.Drawing.Size(360, 20);
            // 
            // FreezeInfo
            // 
            this.ClientSize = new System.Drawing.Size(384, 102);
            this.Controls.Add(this.txtProgressText);
            this.Controls.Add(this.pbFiles);
            this.Controls.Add(this.pbFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FreezeInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtProgressText;
        private System.Windows.Forms.ProgressBar pbFiles;
        private System.Windows.Forms.ProgressBar pbFile;
    }
}
