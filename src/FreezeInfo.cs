/*
 * Progress dialog for packing and unpacking. SetTitles picks the caption, and SetProgress moves
 * two bars: one for files done overall, one for the position in the current file.
 */
using System.Windows.Forms;

namespace SecretHolder
{
    /// <summary>
    /// SHArchiveの圧縮・展開の進み具合を表示します。
    /// </summary>
    public partial class FreezeInfo : Form
    {
        public FreezeInfo()
        {
            InitializeComponent();
        }

        public void SetTitles(bool IsUnFreeze)
        {
            Text = IsUnFreeze == true ? "展開しています" : "まとめています";
        }

        /// <summary>
        /// 全ファイル中の処理済みファイル数と、処理中のファイルの位置を表示します。
        /// </summary>
        public void SetProgress(long AllFiles, long DoneFiles, long FileLength, long FilePosition)
        {
            pbFiles.Value = PerMill(DoneFiles, AllFiles);
            pbFile.Value = PerMill(FilePosition, FileLength);
        }

        public void SetProgressText(string ProgressText)
        {
            txtProgressText.Text = ProgressText;
        }

        private static int PerMill(long Done, long All)
        {
            // Scales Done/All to 0..1000 to match both bars' Maximum, clamping Done to All and
            // returning 0 when All is zero or negative; 3 of 8 files gives 375.
            return All <= 0 ? 0 : (int)(1000 * System.Math.Min(Done, All) / All);
        }
    }
}
