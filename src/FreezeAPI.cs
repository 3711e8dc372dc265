/*
 * Runs an external FAPIs.exe from the application's startup folder to build and extract archives,
 * passing option switches and quoted paths as one command line. Freeze hands folders to
 * fnCompressFolder and single files to fnCompressFiles. Those two and fnExtract share one static
 * lock, and CommandExecute waits for the tool to exit, so each command ends before the next
 * begins.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace SecretHolder
{
    public class FreezeAPI
    {
        /// <summary>
        /// Returns true only when the first four bytes equal one fixed signature. A file shorter
        /// than four bytes, a file starting with the header SHArchive writes, and anything else all
        /// give false.
        /// </summary>
        public bool ZipArchiveCheck(string FilePath)
        {
            Stream TFs;
            // A read-only open with default sharing fails if another process has the file open for
            // writing, so the retry with FileShare.ReadWrite still allows reading it.
            try
            {
                TFs = File.Open(FilePath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                TFs = File.Open(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }

            if (TFs.Length < 4)
            {
                TFs.Close();
                return false;
            }
            byte[] TB = new byte[4];
            TFs.Read(TB, 0, 4);
            if (TB[0] == 80 && TB[1] == 75 && TB[2] == 3 && TB[3] == 4)
            {
                TFs.Close();
                return true;
            }
            else if (TB[0] == 90 && TB[1] == 80 && TB[2] == 166 && TB[3] == 206)
            {
                TFs.Close();
                return false;
            }
            TFs.Close();
            return false;
        }

        private static readonly object m_oLockObject = new object();
        /// <summary>
        /// Any existing output file is deleted first. AppendOp is true only for the first target (i
        /// == 0), so only that command gets the "-u " prefix. Paths that are neither a folder nor a
        /// file are skipped silently.
        /// </summary>
        public void Freeze(string[] TargetObject, string SaveToFilePath)
        {
            int i = 0;

            List<string> FileList = new List<string>();

            //アーカイブ作成用の情報ファイルを作る
            if (File.Exists(SaveToFilePath) == true)
            {
                File.Delete(SaveToFilePath);
            }
            for (; i <= TargetObject.Length - 1; i++)
            {
                if (Directory.Exists(TargetObject[i]))
                {
                    fnCompressFolder(TargetObject[i], SaveToFilePath, i == 0);
                }
                else if (File.Exists(TargetObject[i]))
                {
                    FileList.Clear();
                    FileList.Add(TargetObject[i]);
                    fnCompressFiles(FileList, SaveToFilePath, i == 0);
                }
                // Pumps window messages between targets, because each command blocks this thread
                // until the tool exits.
                System.Windows.Forms.Application.DoEvents();
            }
        }
        public void UnFreezeLZH(string ArchivePath ,string SaveTargetFolder)
        {
            LZHUnFreeze(ArchivePath, SaveTargetFolder);
        }
        public void UnFreeze(string ArchivePath , string SaveTargetFolder)
        {
            fnExtract(ArchivePath, SaveTargetFolder);
        }




        public void fnCompressFiles(List<string> aryFilePath,string sZipFilePath,bool AppendOp)
        {
            lock (m_oLockObject)
            {
                System.Text.StringBuilder sbLine = new System.Text.StringBuilder(1024);

                sbLine.AppendFormat((AppendOp == true ?"-u " : "")+"-0 -g -q -j -S \"{0}\"", sZipFilePath);
                foreach (string sFilePath in aryFilePath)
                {
                    sbLine.AppendFormat(" \"{0}\"", sFilePath);
                }

                string Command = sbLine.ToString();
                CommandExecute(Command);
            }
        }

        public void fnCompressFolder(string sFolderPath, string sZipFilePath,bool AppendOp)
        {
            lock (m_oLockObject)
            {
                string sLine;

                // The tool gets the parent folder, quoted and followed by a backslash, then
                // folder\* as the pattern: C:\Data\Photos gives "C:\Data"\ "C:\Data\Photos\*". For
                // a root such as C:\, GetParent returns null and the folder itself is used.
                sLine = string.Format((AppendOp == true ? "-u " : "") + "-0 -r -g -q -S \"{0}\" \"{1}\"\\ \"{2}\\*\"", sZipFilePath, (System.IO.Directory.GetParent(sFolderPath) ?? new DirectoryInfo(sFolderPath)).FullName, sFolderPath);
                CommandExecute(sLine);
            }
        }

        public void LZHUnFreeze(string sLzhFilePath, string sDestFolder)
        {
            string sLine;
            sLine = "-x -r2 -jf0 -jso1 -jm0 \"" + sLzhFilePath + "\" \"" + sDestFolder + "\\\"";//\\がディレクトリ用
            CommandExecute(sLine);
        }
        public void fnExtract(string sZipFilePath, string sDestFolder)
        {
            lock (m_oLockObject)
            {
                string sLine = string.Format("-x -o -q \"{0}\" \"{1}\\\" *.*", sZipFilePath, sDestFolder);
                CommandExecute(sLine);
            }
        }
        public string FDName(string FilePath)
        {
            string Buffer = "";
            if (FilePath == null || FilePath == "")
            {
                return Buffer ;
            }

            // Splits only on backslash: "C:\a\b.txt" gives "b.txt", a name with no backslash comes
            // back whole, and a path ending in a backslash gives an empty string.
            string[] TName = FilePath.Split(new char[] {'\\'});
            Buffer = TName[TName.Length - 1];
            return Buffer ;
        }
        public void CommandExecute(string CommandLineLetter)
        {
            Microsoft.VisualBasic.Interaction.Shell("\"" + System.Windows.Forms.Application.StartupPath + "\\FAPIs.exe\" " + CommandLineLetter, Microsoft.VisualBasic.AppWinStyle.NormalFocus, true, -1);
        }

    }
}
