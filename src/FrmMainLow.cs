/*
 * Main window that collects target paths and up to three passwords, each with a cipher choice,
 * then encrypts or decrypts each target into the folder it sits in. Encryption fills an
 * EnFileHeaders and runs TOUGOUCrypt on a worker thread through RunCrypt, first packing folders or
 * grouped targets into a temporary .sha archive. Decryption reads the header through HeaderTool,
 * checks the version and password, and picks the decryptor from the header flags. Grouped output
 * is unpacked afterwards, and every write first passes WriteAbleFolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace SecretHolder
{
    public partial class FrmMainLow : Form
    {
        /// <summary>
        /// Paths passed in at start become the initial targets, and each cipher box starts at its
        /// first item.
        /// </summary>
        public FrmMainLow(string[] args)
        {
            InitializeComponent();
            cmbMode1.SelectedIndex = 0;
            cmbMode2.SelectedIndex = 0;
            cmbMode3.SelectedIndex = 0;
            lstTargets.Items.AddRange(args);
        }

        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog Dialog = new OpenFileDialog())
            {
                Dialog.Multiselect = true;
                if (Dialog.ShowDialog(this) == DialogResult.OK)
                {
                    lstTargets.Items.AddRange(Dialog.FileNames);
                }
            }
        }

        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog Dialog = new FolderBrowserDialog())
            {
                if (Dialog.ShowDialog(this) == DialogResult.OK)
                {
                    lstTargets.Items.Add(Dialog.SelectedPath);
                }
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lstTargets.Items.Clear();
        }

        private void btnEncrypt_Click(object sender, EventArgs e)
        {
            EncryptTargets();
        }

        private void btnDecrypt_Click(object sender, EventArgs e)
        {
            DecryptTargets();
        }

        /// <summary>
        /// Protected virtual, so a derived form can show notices another way; every notice in this
        /// form goes through it.
        /// </summary>
        protected virtual void ShowMessage(string Message)
        {
            MessageBox.Show(this, Message, "Security");
        }

        /// <summary>
        /// 入力されたパスワードを、空欄を除いて順に返します。各段の暗号はModesに入れます。
        /// </summary>
        private string[] GivenPasswords(byte[] Modes)
        {
            // Blank boxes are skipped and the rest are packed to the front, with Modes filled at
            // the same index. Passwords a, blank, c with choices 1, 0, 2 return {a, c} and set
            // Modes[0] = 1 and Modes[1] = 2, leaving Modes[2] unchanged. Modes must hold at least
            // three entries.
            TextBox[] PasswordBoxes = new TextBox[] { txtPassword1, txtPassword2, txtPassword3 };
            ComboBox[] ModeBoxes = new ComboBox[] { cmbMode1, cmbMode2, cmbMode3 };
            List<string> Passwords = new List<string>();
            for (int i = 0; i < PasswordBoxes.Length; i++)
            {
                if (PasswordBoxes[i].Text != "")
                {
                    Modes[Passwords.Count] = (byte)ModeBoxes[i].SelectedIndex;
                    Passwords.Add(PasswordBoxes[i].Text);
                }
            }
            return Passwords.ToArray();
        }

        private string[] TargetList()
        {
            // CopyTo into a string array relies on every list item being a string, which holds for
            // every item this form adds.
            string[] Targets = new string[lstTargets.Items.Count];
            lstTargets.Items.CopyTo(Targets, 0);
            return Targets;
        }

        public void EncryptTargets()
        {
            // Only the first box is required; a blank second box with a filled third still yields
            // two stages, because GivenPasswords closes the gap.
            if (txtPassword1.Text == "")
            {
                ShowMessage("パスワードを入力してください。");
                return;
            }
            byte[] Modes = new byte[3];
            string[] Passwords = GivenPasswords(Modes);
            string[] Targets = TargetList();

            // Group mode packs all targets into one archive named after the first: targets a.txt
            // and b give a.txt.sha, which is encrypted to a.txt.shx. Only the first target's
            // folder is checked, and an empty list falls through to the loop, which then does
            // nothing.
            if (chkFileGroup.Checked == true && Targets.Length > 0)
            {
                if (WriteAbleFolder(Targets[0]) == true)
                {
                    EncryptPacked(Targets, Targets[0], Passwords, Modes);
                }
                return;
            }
            foreach (string Target in Targets)
            {
                // An unwritable folder skips only this target, after its message has been shown.
                if (WriteAbleFolder(Target) == false)
                {
                    continue;
                }
                // A folder is packed on its own, so photos becomes photos.sha and then photos.shx.
                // A file becomes name.shx, and its plain file name is stored so decryption can
                // restore it.
                if (Directory.Exists(Target) == true)
                {
                    EncryptPacked(new string[] { Target }, Target, Passwords, Modes);
                }
                else
                {
                    EncryptObject(Target, Target + ".shx", Path.GetFileName(Target), false, Passwords, Modes);
                }
            }
        }

        /// <summary>
        /// 対象を一つのファイルにまとめてから暗号化し、まとめたファイルは消します。
        /// </summary>
        private void EncryptPacked(string[] Targets, string BaseName, string[] Passwords, byte[] Modes)
        {
            string PackedPath = BaseName + ".sha";
            // If packing fails, nothing is encrypted and no .shx is written for these targets.
            if (new SHArchive().PackObject(Targets, PackedPath) == false)
            {
                return;
            }
            // The stored name is the archive's name, and FileGroup true tells DecryptTargets to
            // unpack the result after decrypting.
            EncryptObject(PackedPath, BaseName + ".shx", Path.GetFileName(PackedPath), true, Passwords, Modes);
            // The delete runs after RunCrypt, which joins the worker reading the archive, so the
            // file is no longer in use by then.
            File.Delete(PackedPath);
        }

        private void EncryptObject(string Target, string SavePath, string Name, bool FileGroup, string[] Passwords, byte[] Modes)
        {
            // These are fixed choices: every stage gets CBCNum 16 with all three options on, and
            // AESStreamNew true routes later decryption to TOUGOUCrypt. LoopNum is the count of
            // non-blank passwords, 1 to 3, and AESMode shares the caller's Modes array.
            EnFileHeaders Header = new EnFileHeaders();
            Header.FileGroup = FileGroup;
            Header.PassTrueBinary = chkPassTrueBinary.Checked;
            Header.WriteIfWrongPassword = chkWriteIfWrongPassword.Checked;
            Header.ODT = new OriginalDateTime(DateTime.Now);
            Header.LoopNum = (byte)Passwords.Length;
            Header.AESMode = Modes;
            Header.CBCNum = new byte[3] { 16, 16, 16 };
            Header.CalDo = new bool[3] { true, true, true };
            Header.ShuffleDo = new bool[3] { true, true, true };
            Header.XORDo = new bool[3] { true, true, true };
            Header.AESStreamNew = true;
            Header.DecryptedName = Name;

            TOUGOUCrypt Crypt = new TOUGOUCrypt();
            Crypt.SetThreadSetting(Target, SavePath, Header, Passwords);
            // Progress is measured against the source file's length in bytes.
            RunCrypt(Crypt, Crypt.EncryptFileThread, new FileInfo(Target).Length);
        }

        public void DecryptTargets()
        {
            // Cipher choices from the boxes are discarded here, because the header decides how
            // each file is decrypted.
            string[] Given = GivenPasswords(new byte[3]);
            foreach (string Target in TargetList())
            {
                // File.Exists comes first, so HeaderTool is never asked about a folder or a
                // missing path.
                if (File.Exists(Target) == false || HeaderTool.EnFileCheck(Target) == false)
                {
                    ShowMessage("「" + Target + "」は暗号化されたファイルではありません。");
                    continue;
                }
                EnFileHeaders Header = HeaderTool.EnFileOpen(Target);
                if (Header.AbleToDecryptVer == false)
                {
                    ShowMessage("「" + Target + "」は新しいバージョンで暗号化されているため、復号できません。");
                    continue;
                }
                //多重暗号の数だけパスワードを渡す(足りない分は空)
                string[] Passwords = new string[Math.Max((int)Header.LoopNum, 1)];
                // Pads or trims the typed passwords to the header's stage count, with a minimum of
                // one. LoopNum 3 with only a typed gives {a, "", ""}, and LoopNum 1 with a and b
                // typed uses only a.
                for (int i = 0; i < Passwords.Length; i++)
                {
                    Passwords[i] = i < Given.Length ? Given[i] : "";
                }
                // A file is skipped only when it stores check data, that check fails, and it was
                // not saved with WriteIfWrongPassword. Without check data, decryption goes ahead
                // with whatever was typed.
                if (Header.PassTrueBinary == true && HeaderTool.PassRealCheck(Header.CheckBinarys, Passwords) == false && Header.WriteIfWrongPassword == false)
                {
                    ShowMessage("「" + Target + "」のパスワードが違います。");
                    continue;
                }
                if (WriteAbleFolder(Target) == false)
                {
                    continue;
                }
                // Calling GetFullPath before GetDirectoryName gives a real folder even for a bare
                // relative name. The output goes there under the name stored in the header.
                string SaveFolder = Path.GetDirectoryName(Path.GetFullPath(Target));
                string SavePath = Path.Combine(SaveFolder, Header.DecryptedName);
                long StepNum = 0;

                // AESStreamNew is tested first. Headers without it fall back to AESCrypt when
                // stage 0's mode is 1, or to SHCrypt otherwise, both with the first password
                // alone, run on this thread without the progress loop; StepNum only receives their
                // byte count.
                if (Header.AESStreamNew == true)
                {
                    TOUGOUCrypt Crypt = new TOUGOUCrypt();
                    Crypt.SetThreadSetting(Target, SavePath, Passwords);
                    RunCrypt(Crypt, Crypt.DecryptFileThread, new FileInfo(Target).Length);
                }
                else if (Header.AESMode[0] == 1)
                {
                    new AESCrypt().FileDecrypt(Target, SavePath, Passwords[0], true, ref StepNum);
                }
                else
                {
                    new SHCrypt(Passwords[0], true).StreamDecrypt(Target, SavePath, Header, 0, true, ref StepNum);
                }

                // Grouped output is an archive: a zip goes through FreezeAPI and anything else
                // through SHArchive, both extracting into the same folder, and the archive is
                // deleted afterwards.
                if (Header.FileGroup == true)
                {
                    FreezeAPI Freezer = new FreezeAPI();
                    if (Freezer.ZipArchiveCheck(SavePath) == true)
                    {
                        Freezer.UnFreeze(SavePath, SaveFolder);
                    }
                    else
                    {
                        new SHArchive().UnpackFile(SavePath, SaveFolder);
                    }
                    File.Delete(SavePath);
                }
            }
        }

        /// <summary>
        /// 対象の横(出力先のフォルダ)に書き込めるか調べ、書き込めなければ知らせます。
        /// </summary>
        private bool WriteAbleFolder(string Target)
        {
            // For a folder target this is the folder's parent, where the packed and encrypted
            // files are written.
            string SaveFolder = Path.GetDirectoryName(Path.GetFullPath(Target));
            if (FileSystemAPI.WriteAble(SaveFolder, true) == false)
            {
                ShowMessage("「" + SaveFolder + "」に書き込めません。");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 暗号化・復号を別スレッドで行い、終わるまで進み具合を表示します。
        /// </summary>
        private void RunCrypt(TOUGOUCrypt Crypt, ThreadStart Work, long Length)
        {
            // The worker runs the crypt while this UI thread polls every 50 ms, showing Crypt's
            // text and ExStep against Length and pumping messages so the window repaints. The loop
            // ends on FinishFlag, or when the thread has ended without setting it. Join then waits
            // out any remaining work, so callers see complete output.
            Thread Worker = new Thread(Work);
            Worker.Start();
            while (Crypt.FinishFlag == false && Worker.IsAlive == true)
            {
                lblProgress.Text = Crypt.ProgressText + " " + Crypt.ExStep + " / " + Length + " バイト";
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Worker.Join();
            lblProgress.Text = "完了しました。";
        }
    }
}
