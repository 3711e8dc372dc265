namespace SecretHolder
{
    partial class FrmMainLow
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
            this.lstTargets = new System.Windows.Forms.ListBox();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.lblPassword1 = new System.Windows.Forms.Label();
            this.txtPassword1 = new System.Windows.Forms.TextBox();
            this.cmbMode1 = new System.Windows.Forms.ComboBox();
            this.lblPassword2 = new System.Windows.Forms.Label();
            this.txtPassword2 = new System.Windows.Forms.TextBox();
            this.cmbMode2 = new System.Windows.Forms.ComboBox();
            this.lblPassword3 = new System.Windows.Forms.Label();
            this.txtPassword3 = new System.Windows.Forms.TextBox();
            this.cmbMode3 = new System.Windows.Forms.ComboBox();
            this.chkFileGroup = new System.Windows.Forms.CheckBox();
            this.chkPassTrueBinary = new System.Windows.Forms.CheckBox();
            this.chkWriteIfWrongPassword = new System.Windows.Forms.CheckBox();
            this.btnEncrypt = new System.Windows.Forms.Button();
            this.btnDecrypt = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lstTargets
            // 
            this.lstTargets.Location = new System.Drawing.Point(12, 12);
            this.lstTargets.Name = "lstTargets";
            this.lstTargets.Size = new System.Drawing.Size(460, 150);
            this.lstTargets.HorizontalScrollbar = true;
            // 
            // btnAddFiles
            // 
            this.btnAddFiles.Location = new System.Drawing.Point(12, 170);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(110, 25);
            this.btnAddFiles.Text = "ファイルを追加";
            this.btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.Location = new System.Drawing.Point(130, 170);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(110, 25);
            this.btnAddFolder.Text = "フォルダを追加";
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(248, 170);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(110, 25);
            this.btnClear.Text = "クリア";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // lblPassword1
            // 
            this.lblPassword1.Location = new System.Drawing.Point(12, 213);
            this.lblPassword1.Name = "lblPassword1";
            this.lblPassword1.Size = new System.Drawing.Size(85, 20);
            this.lblPassword1.Text = "パスワード1";
            // 
            // txtPassword1
            // 
            this.txtPassword1.Location = new System.Drawing.Point(100, 210);
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.Size = new System.Drawing.Size(190, 20);
            this.txtPassword1.PasswordChar = '*';
            // 
            // cmbMode1
            // 
            this.cmbMode1.Location = new System.Drawing.Point(300, 210);
            this.cmbMode1.Name = "cmbMode1";
            this.cmbMode1.Size = new System.Drawing.Size(120, 20);
            this.cmbMode1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode1.Items.AddRange(new object[] { "独自暗号", "AES", "Serpent" });
            // 
            // lblPassword2
            // 
            this.lblPassword2.Location = new System.Drawing.Point(12, 243);
            this.lblPassword2.Name = "lblPassword2";
            this.lblPassword2.Size = new System.Drawing.Size(85, 20);
            this.lblPassword2.Text = "パスワード2";
            // 
            // txtPassword2
            // 
            this.txtPassword2.Location = new System.Drawing.Point(100, 240);
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.Size = new System.Drawing.Size(190, 20);
            this.txtPassword2.PasswordChar = '*';
            // 
            // cmbMode2
            // 
            this.cmbMode2.Location = new System.Drawing.Point(300, 240);
            this.cmbMode2.Name = "cmbMode2";
            this.cmbMode2.Size = new System.Drawing.Size(120, 20);
            this.cmbMode2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode2.Items.AddRange(new object[] { "独自暗号", "AES", "Serpent" });
            // 
            // lblPassword3
            // 
            this.lblPassword3.Location = new System.Drawing.Point(12, 273);
            this.lblPassword3.Name = "lblPassword3";
            this.lblPassword3.Size = new System.Drawing.Size(85, 20);
            this.lblPassword3.Text = "パスワード3";
            // 
            // txtPassword3
            // 
            this.txtPassword3.Location = new System.Drawing.Point(100, 270);
            this.txtPassword3.Name = "txtPassword3";
            this.txtPassword3.Size = new System.Drawing.Size(190, 20);
            this.txtPassword3.PasswordChar = '*';
            // 
            // cmbMode3
            // 
            this.cmbMode3.Location = new System.Drawing.Point(300, 270);
            this.cmbMode3.Name = "cmbMode3";
            this.cmbMode3.Size = new System.Drawing.Size(120, 20);
            this.cmbMode3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode3.Items.AddRange(new object[] { "独自暗号", "AES", "Serpent" });
            // 
            // chkFileGroup
            // 
            this.chkFileGroup.Location = new System.Drawing.Point(12, 305);
            this.chkFileGroup.Name = "chkFileGroup";
            this.chkFileGroup.Size = new System.Drawing.Size(400, 20);
            this.chkFileGroup.Text = "一つのファイルにまとめて暗号化する";
            // 
            // chkPassTrueBinary
            // 
            this.chkPassTrueBinary.Location = new System.Drawing.Point(12, 330);
            this.chkPassTrueBinary.Name = "chkPassTrueBinary";
            this.chkPassTrueBinary.Size = new System.Drawing.Size(400, 20);
            this.chkPassTrueBinary.Checked = true;
            this.chkPassTrueBinary.Text = "パスワードの確認用データを保存する";
            // 
            // chkWriteIfWrongPassword
            // 
            this.chkWriteIfWrongPassword.Location = new System.Drawing.Point(12, 355);
            this.chkWriteIfWrongPassword.Name = "chkWriteIfWrongPassword";
            this.chkWriteIfWrongPassword.Size = new System.Drawing.Size(400, 20);
            this.chkWriteIfWrongPassword.Text = "パスワードが違っても書き出す";
            // 
            // btnEncrypt
            // 
            this.btnEncrypt.Location = new System.Drawing.Point(12, 390);
            this.btnEncrypt.Name = "btnEncrypt";
            this.btnEncrypt.Size = new System.Drawing.Size(110, 25);
            this.btnEncrypt.Text = "暗号化";
            this.btnEncrypt.Click += new System.EventHandler(this.btnEncrypt_Click);
            // 
            // btnDecrypt
            // 
            this.btnDecrypt.Location = new System.Drawing.Point(130, 390);
            this.btnDecrypt.Name = "btnDecrypt";
            this.btnDecrypt.Size = new System.Drawing.Size(110, 25);
            this.btnDecrypt.Text = "復号";
            this.btnDecrypt.Click += new System.EventHandler(this.btnDecrypt_Click);
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(12, 425);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(460, 20);
            // 
            // FrmMainLow
            // 
            this.ClientSize = new System.Drawing.Size(484, 455);
            this.Controls.Add(this.lstTargets);
            this.Controls.Add(this.btnAddFiles);
            this.Controls.Add(this.btnAddFolder);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lblPassword1);
            this.Controls.Add(this.txtPassword1);
            this.Controls.Add(this.cmbMode1);
            this.Controls.Add(this.lblPassword2);
            this.Controls.Add(this.txtPassword2);
            this.Controls.Add(this.cmbMode2);
            this.Controls.Add(this.lblPassword3);
            this.Controls.Add(this.txtPassword3);
            this.Controls.Add(this.cmbMode3);
            this.Controls.Add(this.chkFileGroup);
            this.Controls.Add(this.chkPassTrueBinary);
            this.Controls.Add(this.chkWriteIfWrongPassword);
            this.Controls.Add(this.btnEncrypt);
            this.Controls.Add(this.btnDecrypt);
            this.Controls.Add(this.lblProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMainLow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Security";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.ListBox lstTargets;
        private System.Windows.Forms.Button btnAddFiles;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblPassword1;
        internal System.Windows.Forms.TextBox txtPassword1;
        internal System.Windows.Forms.ComboBox cmbMode1;
        private System.Windows.Forms.Label lblPassword2;
        internal System.Windows.Forms.TextBox txtPassword2;
        internal System.Windows.Forms.ComboBox cmbMode2;
        private System.Windows.Forms.Label lblPassword3;
        internal System.Windows.Forms.TextBox txtPassword3;
        internal System.Windows.Forms.ComboBox cmbMode3;
        internal System.Windows.Forms.CheckBox chkFileGroup;
        internal System.Windows.Forms.CheckBox chkPassTrueBinary;
        internal System.Windows.Forms.CheckBox chkWriteIfWrongPassword;
        private System.Windows.Forms.Button btnEncrypt;
        private System.Windows.Forms.Button btnDecrypt;
        private System.Windows.Forms.Label lblProgress;
    }
}
