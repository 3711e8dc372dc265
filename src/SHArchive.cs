/*
 * Packs files and folders into one uncompressed container and unpacks it again. PackObject writes
 * this layout and UnpackFile reads it: four header bytes, an Int64 folder count, that many folder
 * records, an Int64 file count, then file records up to the end of the stream. A folder record is
 * an Int32 byte length plus the path in Encoding.Default. A file record is the same, followed by
 * an Int64 data length and the raw bytes. Stored paths are relative to each target's parent, as
 * BaseStrLong computes. Both methods show a FreezeInfo form kept in ProgressForm.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace SecretHolder
{  
    public class SHArchive
    {
        FreezeInfo ProgressForm;

        /// <summary>
        /// アーカイブ記録用ファイルを作ります。
        /// </summary>
        /// <param name="TargetPath">保存先</param>
        public static void NullFileCreate(string TargetPath)
        {
            // Writes the same four header bytes PackObject uses, then 16 zero bytes, for 20 bytes
            // in all, replacing any existing file. Read through UnpackFile's layout, the zeros are
            // a folder count of 0 and a file count of 0, so unpacking it creates nothing.
            Stream TTargetStream = File.Open(TargetPath, FileMode.Create);
            TTargetStream.WriteByte(90);
            TTargetStream.WriteByte(80);
            TTargetStream.WriteByte(166);
            TTargetStream.WriteByte(206);

            for (int a = 0; a < 16; a++)
            {
                TTargetStream.WriteByte(0);
            }
            TTargetStream.Close();
            TTargetStream.Dispose();
        }
        /// <summary>
        /// アーカイブ記録用ファイルに圧縮ファイルを記録するモジュールです。
        /// </summary>
        /// <param name="TargetObject">ターゲットファイルです。</param>
        /// <param name="SaveToPath">保存先ファイルのパスです。</param>
        public bool PackObject(string[] TargetObject, string SaveToPath)
        {
            // Returns false only when listing a folder's subfolders fails. Any other exception
            // closes the open streams and the progress form and is rethrown. Any existing file at
            // SaveToPath is overwritten from its start.
            ProgressForm = new FreezeInfo ();

            ProgressForm.SetTitles(false);
            ProgressForm.SetProgress(1, 0, 0, 0);
            ProgressForm.Show();

            int ObjectIndex = 0;

            int BaseInt = 0;
            //圧縮するファイルとフォルダの計算
            long FolderCount = 0;

            byte[] TBuffer;
            string[] TFilePath;

            //ファイルとフォルダのパスの書き込み
            long H = 0;
            Stream SaveStream = File.Open(SaveToPath, FileMode.Create);
            Stream TargetStream = null;
            try
            {
                TBuffer = new byte[] { 90, 80, 166, 206 };
                SaveStream.Write(TBuffer, 0, 4);//ヘッダー書き込み
                //展開しようとするファイルがあるかどうか検索
                for (; ObjectIndex < TargetObject.Length; ObjectIndex++)
                {
                    // In the first pass, each folder target counts as one folder record plus one
                    // for every subfolder below it, which matches what the second pass writes.
                    // File targets add nothing here.
                    if (Directory.Exists(TargetObject[ObjectIndex]) == true)
                    {
                        FolderCount += 1;
                    
                        try
                        {
                            //対象となるのは、FileとFolder
                            TFilePath = Directory.GetDirectories(TargetObject[ObjectIndex],"*",SearchOption.AllDirectories);
                        }
                        catch
                        {
                            MessageBox.Show("失敗しました。指定されたフォルダの中に不明なフォルダがあります。面倒ですが、大きく一つのフォルダと圧縮するのではなく、一つ一つ圧縮してください。");
                            SaveStream.Close();
                            ProgressForm.Close();
                            return false;
                        }
                    
                        FolderCount += TFilePath.Length;
                    }
                }
                // The count is written before the folder records so UnpackFile knows how many to
                // read before the file section starts.
                ObjectIndex = 0;
                ////レコード数を書き込み
                SaveStream.Write(BitConverter.GetBytes(FolderCount), 0, 8);
                for (; ObjectIndex < TargetObject.Length; ObjectIndex++)
                {
                    if (Directory.Exists(TargetObject[ObjectIndex]) == true)
                    {
                        // BaseInt is the index where the last path segment starts. The target
                        // folder is therefore stored under its own name and its subfolders beneath
                        // it: for C:\Data\Photos it is 8, storing Photos, and C:\Data\Photos\Trip
                        // is stored as Photos\Trip.
                        BaseInt = BaseStrLong(TargetObject[ObjectIndex]);
                        TBuffer = System.Text.Encoding.Default.GetBytes(TargetObject[ObjectIndex].Substring(BaseInt));
                        // The prefix holds the encoded byte count, not the character count,
                        // because Encoding.Default may use more than one byte per character.
                        SaveStream.Write(BitConverter.GetBytes(TBuffer.Length), 0, 4);//文字列の長さを書き込み、
                        SaveStream.Write(TBuffer, 0, TBuffer.Length);
                        TFilePath = Directory.GetDirectories(TargetObject[ObjectIndex], "*", SearchOption.AllDirectories);//ファイル名取得
                        H = 0;

                        for (; H < TFilePath.Length; H++)//ファイル保存ループ
                        {
                            TBuffer = System.Text.Encoding.Default.GetBytes(TFilePath[H].Substring(BaseInt));
                            SaveStream.Write(BitConverter.GetBytes(TBuffer.Length), 0, 4);//文字列の長さを書き込み、
                            SaveStream.Write(TBuffer, 0, TBuffer.Length);                        
                        }
                    }
                }
                TBuffer = null;
                H = 0;
                TFilePath = null;
                BaseInt = 0;
                ObjectIndex = 0;

                //データの記録を開始
                //レコード数のアップ
            
                long TFileOutPut = 0 , TProgress = 0 ;

                //ファイルとフォルダの計算
                for (; ObjectIndex < TargetObject.Length; ObjectIndex++)
                {
                    // Anything that is not an existing file is treated as a folder. A path that is
                    // neither makes GetFiles throw, and that exception reaches the outer catch.
                    if (File.Exists(TargetObject[ObjectIndex]))
                    {//存在したら
                        TFileOutPut +=1 ;
                    }
                    else
                    {//なければフォルダ
                        TFileOutPut += Directory.GetFiles(TargetObject[ObjectIndex], "*", SearchOption.AllDirectories).Length;
                    }
                }
                // UnpackFile uses this file count only for its progress display; it reads file
                // records until the end of the stream.
                SaveStream.Write(BitConverter.GetBytes(TFileOutPut), 0, 8);


                ObjectIndex = 0;
                for (; ObjectIndex < TargetObject.Length; ObjectIndex++)
                {
                    if (File.Exists(TargetObject[ObjectIndex]))
                    {//存在したら
                        ProgressForm.SetProgressText(TargetObject[ObjectIndex]);
                        ProgressForm.SetProgress(TFileOutPut, TProgress, 0, 0);

                        // A single file target is stored under its bare file name, because BaseInt
                        // skips every segment before the last.
                        BaseInt = BaseStrLong(TargetObject[ObjectIndex]);//相対パス決定用整数
                        TBuffer = System.Text.Encoding.Default.GetBytes(TargetObject[ObjectIndex].Substring(BaseInt));
                        SaveStream.Write(BitConverter.GetBytes(TBuffer.Length), 0, 4);//文字列の長さを書き込み、
                        SaveStream.Write(TBuffer, 0, TBuffer.Length);

                        //ファイル名出力後ファイルデータ記録
                        try
                        {
                            // The read-only open fails while another process writes the file, so
                            // the retry with FileShare.ReadWrite still lets it be copied.
                            TargetStream = File.Open(TargetObject[ObjectIndex], FileMode.Open, FileAccess.Read);
                        }
                        catch
                        {
                            TargetStream = File.Open(TargetObject[ObjectIndex], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        }
                        // The data length, taken when the file is opened, is written ahead of the
                        // bytes; UnpackFile copies exactly this many bytes for the record.
                        SaveStream.Write(BitConverter.GetBytes(TargetStream.Length), 0, 8);// ファイルの大きさをあらかじめ記録しておく
                        while (TargetStream.Position < TargetStream.Length)
                        {
                        
                            // Data is copied in chunks of at most 5,242,880 bytes. A 12 MiB file
                            // becomes two full chunks and a 2 MiB tail, so the buffer size stays
                            // bounded whatever the file size.
                            if (TargetStream.Length - TargetStream.Position >= 5242880)
                            {//5M以上残っている場合
                                TBuffer = new byte[5242880];
                                TargetStream.Read(TBuffer, 0, 5242880);
                            }
                            else
                            {
                                TBuffer = new byte[TargetStream.Length - TargetStream.Position];
                                TargetStream.Read(TBuffer, 0, (int)(TargetStream.Length - TargetStream.Position));
                            }
                            SaveStream.Write(TBuffer, 0, TBuffer.Length);
                            ProgressForm.SetProgress(TFileOutPut, TProgress, TargetStream.Length, TargetStream.Position);
                            // Lets the progress form repaint between chunks while this method
                            // holds the calling thread.
                            Application.DoEvents();
                            TBuffer = null;
                        }
                        TargetStream.Close();
                        H += 1;//フォルダの出力用に加算
                    }
                    else
                    {//フォルダ
                        // Each file under a folder target keeps the folder's own name in its
                        // stored path, e.g. Photos\Trip\a.jpg. It therefore lands inside the
                        // folder that UnpackFile recreates from the folder records.
                        BaseInt = BaseStrLong(TargetObject[ObjectIndex]);//相対パス決定用整数
                        H = 0;//逐次加算して、最後保存するファイル数が一致したら終了する
                        TFilePath = Directory.GetFiles(TargetObject[ObjectIndex], "*", SearchOption.AllDirectories);
                        //ファイル名出力後ファイルデータ記録
                        while (H < TFilePath.Length)
                        {
                            ProgressForm.SetProgressText(TFilePath[H]);
                            ProgressForm.SetProgress(TFileOutPut, TProgress, 0, 0);

                            TBuffer = System.Text.Encoding.Default.GetBytes(TFilePath[H].Substring(BaseInt));
                            SaveStream.Write(BitConverter.GetBytes(TBuffer.Length), 0, 4);//文字列の長さを書き込み、
                            SaveStream.Write(TBuffer, 0, TBuffer.Length);
                            try
                            {
                                TargetStream = File.Open(TFilePath[H], FileMode.Open, FileAccess.Read);
                            }
                            catch
                            {
                                TargetStream = File.Open(TFilePath[H], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            }
                            SaveStream.Write(BitConverter.GetBytes(TargetStream.Length), 0, 8);
                            while (TargetStream.Position < TargetStream.Length)
                            {
                                if (TargetStream.Length - TargetStream.Position >= 5242880)
                                {//5M以上残っている場合
                                    TBuffer = new byte[5242880];
                                    TargetStream.Read(TBuffer, 0, 5242880);
                                }
                                else
                                {
                                    TBuffer = new byte[TargetStream.Length - TargetStream.Position];
                                    TargetStream.Read(TBuffer, 0, (int)(TargetStream.Length - TargetStream.Position));
                                }
                                SaveStream.Write(TBuffer, 0, TBuffer.Length);
                                TBuffer = null;
                            }
                            TargetStream.Close();
                            H += 1;
                            ProgressForm.SetProgress(TFileOutPut, TProgress, TFilePath.Length, H);
                            Application.DoEvents();
                        }
                    
                    }
                    // TProgress counts finished targets, not files, and is passed as the completed
                    // share of the overall progress.
                    TProgress += 1;
                }
                SaveStream.Close();
            
                ProgressForm.Close();
                return true;
            }
            catch
            {
                //途中で失敗したら、開いたファイルと表示を閉じてから伝える
                if (TargetStream != null)
                {
                    TargetStream.Close();
                }
                SaveStream.Close();
                ProgressForm.Close();
                throw;
            }
        }     
        /// <summary>
        /// アーカイブ記録用ファイル(以下エントリ・チャンク)を展開するモジュールです。
        /// </summary>
        /// <param name="TargetFile">ターゲットファイルです。</param>
        /// <param name="MadePath">展開先の親フォルダです。</param>
        public void UnpackFile(string TargetFile,string MadePath)
        {
            // A wrong header or a destination folder that cannot be created stops the method with
            // a message box before anything is extracted. Records whose resolved path falls
            // outside the destination are skipped. An existing file at a record's path is
            // overwritten.
            ProgressForm = new FreezeInfo();

            ProgressForm.SetTitles(true);
            ProgressForm.SetProgress(1,0,0,0);
            ProgressForm.Show();


            // SetMadePath always ends in a backslash so stored relative names can be appended
            // directly. An empty MadePath makes Substring throw before any other check.
            string SetMadePath ;

            //展開先の文字列チェック
            //\が最後についてない場合つける。ついている場合そのままで
            if (MadePath.Substring(MadePath.Length - 1) == @"\")
            {
                SetMadePath = MadePath;
            }
            else
            {
                SetMadePath = MadePath + @"\";
            }

            Stream ArchiveFile;
            try
            {
                ArchiveFile = File.Open(TargetFile, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                ArchiveFile = File.Open(TargetFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            Stream TUnpackStream;
            long i = 0;
            long TFileLength = 0;

            byte[] buffer = new byte[4];
            ArchiveFile.Read(buffer, 0, 4);
            if (buffer[0] != 90 || buffer[1] != 80 || buffer[2] != 166 || buffer[3] != 206)
            {
                MessageBox.Show("展開しようとしているファイルの破損");
                ArchiveFile.Close();
                ProgressForm.Close();
                return;
            }
            if (Directory.Exists(MadePath) == false)
            {//フォルダが存在しなかった場合
                try
                {
                    Directory.CreateDirectory(MadePath);
                }
                catch
                {
                    MessageBox.Show("展開先のフォルダ「" + MadePath + "」を作れません");
                    ArchiveFile.Close();
                    ProgressForm.Close();
                    return;
                }
            }
            // BaseFullPath keeps the trailing backslash. With a destination of C:\Out,
            // IsInsideFolder therefore accepts C:\Out\a but not C:\Out2\a.
            string BaseFullPath;
            try
            {
                BaseFullPath = Path.GetFullPath(SetMadePath);
            }
            catch
            {
                BaseFullPath = SetMadePath;
            }
            string TFilePath = "";

            //フォルダ作成ループ
            //ファイル数取得
            buffer = new byte[8];
            ArchiveFile.Read(buffer, 0, 8);
            TFileLength = BitConverter.ToInt64(buffer, 0);
            //フォルダ再生成ループ
            int PathLength = 0;
            // Folder records are handled first, so directories exist before file records are
            // written into them. Any exception while creating one is ignored, and the loop moves
            // on to the next record.
            for (; i < TFileLength; i++)
            {
                //レコード所得
                buffer = new byte[4];
                ArchiveFile.Read(buffer, 0, 4);
                PathLength = BitConverter.ToInt32(buffer, 0);
                buffer = new byte[PathLength];
                ArchiveFile.Read(buffer, 0, PathLength);
                try
                {
                    TFilePath = System.Text.Encoding.Default.GetString(buffer);
                    // GetFullPath resolves any .. segments first, so an entry such as ..\x points
                    // outside the destination and is not created.
                    if (IsInsideFolder(BaseFullPath, SetMadePath + TFilePath))
                    {
                        Directory.CreateDirectory(SetMadePath + TFilePath);
                    }
                }
                catch
                {
                }
            }
            TFilePath = "";
            TFileLength = 0;
            i = 0;
            buffer = null;

            long DoneFiles = 0;
            long RecordNumber = 0;

            //あらかじめファイル数を取得
            buffer = new byte[8];
            ArchiveFile.Read(buffer, 0, 8);
            // RecordNumber only feeds the progress display; the loop below stops at the end of the
            // stream, not after this many records.
            RecordNumber = BitConverter.ToInt64(buffer, 0);
            buffer = null;

            //ファイル数を取得後展開を開始
            while (ArchiveFile.Position < ArchiveFile.Length)
            {
                //レコード取得
                buffer = new byte[4];
                ArchiveFile.Read(buffer, 0, 4);
                TFileLength = BitConverter.ToInt32(buffer, 0);
                buffer = new byte[TFileLength];
                ArchiveFile.Read(buffer, 0, (int)(TFileLength));

                TFilePath = SetMadePath + System.Text.Encoding.Default.GetString(buffer);
                ProgressForm.SetProgressText(TFilePath);
                DoneFiles += 1; //頭かく数
                ProgressForm.SetProgress(RecordNumber, DoneFiles, 0, 0);
                                
                //ファイルデータの長さを取得
                buffer = new byte[8];
                ArchiveFile.Read(buffer, 0, 8);
                TFileLength = BitConverter.ToInt64(buffer, 0);
                // A rejected record still has its data skipped with Seek, which keeps the stream
                // aligned on the next record's length prefix.
                if (!IsInsideFolder(BaseFullPath, TFilePath))
                {
                    if (TFileLength > 0)
                    {
                        ArchiveFile.Seek(TFileLength, SeekOrigin.Current);
                    }
                    continue;
                }
                // TFileEnd is computed before the output is opened, so a failed write can jump
                // straight to the next record however much was already copied.
                long TFileEnd = ArchiveFile.Position + TFileLength;
                TUnpackStream = null;
                try
                {
                    TUnpackStream = File.Open(TFilePath, FileMode.Create);

                    i = 0;
                    while (i < TFileLength)
                    {
                        if (TFileLength - i >= 5242880)
                        {//5M以上の場合
                            buffer = new byte[5242880];
                        }
                        else
                        {//5Mより下の場合
                            // The last chunk is sized to the remaining bytes; 7 MiB of data is
                            // read as 5 MiB and then 2 MiB.
                            buffer = new byte[TFileLength - i];
                        }
                        ArchiveFile.Read(buffer, 0, buffer.Length);
                        TUnpackStream.Write(buffer, 0, buffer.Length);
                        ProgressForm.SetProgress(RecordNumber, DoneFiles, TFileLength, i);
                        i += buffer.Length;
                        buffer = null;
                    }
                    TUnpackStream.Close();
                }
                catch
                {
                    if (TUnpackStream != null)
                    {
                        TUnpackStream.Close();
                    }
                    //書けなかったファイルのデータを飛ばして次のレコードへ
                    ArchiveFile.Seek(TFileEnd, SeekOrigin.Begin);
                    // After a failed write, this record is abandoned and the loop continues with
                    // the next one.
                    MessageBox.Show("ファイルが使用されているため、要求された作業を続行できません。\n「" + TFilePath + "」にアクセスできません");
                }
            }


            ArchiveFile.Close();
            ProgressForm.Close();
        }
        /// <summary>
        /// Resolves TargetPath and checks, ignoring case, that it starts with BaseFullPath. Any
        /// path that GetFullPath rejects counts as outside.
        /// </summary>
        private static bool IsInsideFolder(string BaseFullPath, string TargetPath)
        {
            try
            {
                string FullPath = Path.GetFullPath(TargetPath);
                return FullPath.StartsWith(BaseFullPath, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 渡された文字列が何文字プラスされているか返します
        /// </summary>
        /// <param name="TargetFullPath">調査する文字列</param>
        public static int BaseStrLong(string TargetFullPath)
        { 
            // Returns the index where the last segment begins by adding each earlier segment's
            // length plus one separator: C:\Data\Photos splits into C:, Data and Photos, giving 3
            // + 5 = 8. A path ending in a separator gives its full length, so Substring yields an
            // empty name; a path with no separator gives 0.
            string[] TFNPath = TargetFullPath.Split(new char[]{'\\', Path.DirectorySeparatorChar});

            int i = 0;
            int Long = 0;
            for (; i < TFNPath.Length - 1; i++)
            {
                Long += TFNPath[i].Length + 1;
            }
            return Long;
        }
    }    
}
