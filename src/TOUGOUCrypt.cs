/*
 * Encrypts or decrypts one file in fixed-size chunks through up to three cipher layers;
 * SetThreadSetting loads the settings into fields before EncryptFileThread or DecryptFileThread
 * runs. Each layer's algorithm comes from the header's AESMode entry (0 SHCrypt, 1 AESCrypt, 2
 * SerpentCrypt) and its password from the matching array slot; LoopNum says how many layers apply.
 * Encryption writes the header, then applies layers 0, 1 and 2 to each chunk; decryption reads the
 * header back and undoes them as 2, 1, 0. ExStep, ProgressText and FinishFlag are public fields
 * for a caller to poll.
 */
using System.IO;

namespace SecretHolder
{
    public class TOUGOUCrypt
    {
        private string TinFilePath ="";
        private string ToutFilePath = "";
        private int CacheSize;
        private string[] TPasswordArray;
        private EnFileHeaders TEncryptHeader;

        /// <summary>
        /// Set to true only at the end of a run that finishes without an exception. Only the
        /// constructors set it to false, so a reused instance still shows true from its previous
        /// run.
        /// </summary>
        public bool FinishFlag;
        /// <summary>
        /// A running byte count for progress. Only the constructors reset it, so it accumulates
        /// across runs on the same instance.
        /// </summary>
        public long ExStep;

        public string ProgressText = "";

        public TOUGOUCrypt()
        {
            ExStep = 0;
            FinishFlag = false;
            ProgressText = "";
            CacheSize = 1024;
        }

        public TOUGOUCrypt(int intCacheSize)
        {
            ExStep = 0;
            FinishFlag = false;
            ProgressText = "";
            CacheSize = intCacheSize;
        }
        /// <summary>
        /// Encryption needs this overload, because EncryptFileThread reads LoopNum and AESMode from
        /// the header given here. PassArray needs at least one entry, and LoopNum entries when
        /// LoopNum is 2 or 3.
        /// </summary>
        public void SetThreadSetting(string TargetFile, string SavePath,EnFileHeaders EncryptHeader, string[] PassArray)
        {
            TinFilePath = TargetFile;
            ToutFilePath = SavePath;
            TEncryptHeader = EncryptHeader;
            TPasswordArray = PassArray;
        }
        /// <summary>
        /// Leaves the header field unchanged, which suits DecryptFileThread because it reads the
        /// header from the input file itself.
        /// </summary>
        public void SetThreadSetting(string TargetFile, string SavePath ,string[] PassArray)
        {
            TinFilePath = TargetFile;
            ToutFilePath = SavePath;
            TPasswordArray = PassArray ;
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so it fits a ThreadStart delegate. The fields
        /// are copied to locals first, so rebinding them through SetThreadSetting during a run does
        /// not change this job.
        /// </summary>
        public void EncryptFileThread()
        {
            string TinFilePath = this.TinFilePath;
            string ToutFilePath = this.ToutFilePath;
            string[] TPasswordArray = this.TPasswordArray;
            EnFileHeaders TEncryptHeader = this.TEncryptHeader;

            Stream TOriginalFileStream = File.Open(TinFilePath, FileMode.Open, FileAccess.Read);
            Stream TTargetFile = File.Open(ToutFilePath, FileMode.Create, FileAccess.Write);
            //ヘッダー書き込み
            HeaderTool.WriteHeader(TTargetFile, TEncryptHeader, TPasswordArray);

            byte[] TBuffer = new byte[CacheSize];
            long TFilePosition = TOriginalFileStream.Length;
            // Only chunks that start before Length minus CacheSize go through the loop, so the
            // final read holds 1 to CacheSize bytes for a non-empty file. With 2,500 bytes and
            // CacheSize 1024, the loop reads at 0 and 1024 and stops at 2048, leaving a 452-byte
            // tail. A file no longer than CacheSize skips the loop entirely.
            long TMaxPosition = TFilePosition - CacheSize;
            // TStepNum starts at 0 and is passed by ref to every SHCrypt call, so its value
            // carries over between chunks and layers; DecryptFileThread also starts it at 0.
            long TStepNum = 0;

            // Cipher objects are built for all three layers up front. A layer beyond LoopNum gets
            // an empty password and is never called. AESCrypt gets false here and true in
            // DecryptFileThread.
            SHCrypt SHC1 = new SHCrypt(TPasswordArray[0], true);
            SHCrypt SHC2 = new SHCrypt((TEncryptHeader.LoopNum >= 2) ? TPasswordArray[1] : "", true);
            SHCrypt SHC3 = new SHCrypt((TEncryptHeader.LoopNum == 3) ? TPasswordArray[2]:"", true);

            AESCrypt AESC1 = new AESCrypt(TPasswordArray[0], false);
            AESCrypt AESC2 = new AESCrypt((TEncryptHeader.LoopNum >= 2) ? TPasswordArray[1] : "", false);
            AESCrypt AESC3 = new AESCrypt((TEncryptHeader.LoopNum == 3) ? TPasswordArray[2] : "", false);

            SerpentCrypt SC1 = new SerpentCrypt(TPasswordArray[0]);
            SerpentCrypt SC2 = new SerpentCrypt((TEncryptHeader.LoopNum >= 2) ? TPasswordArray[1] : "");
            SerpentCrypt SC3 = new SerpentCrypt((TEncryptHeader.LoopNum == 3) ? TPasswordArray[2] : "");

            ProgressText = "データを暗号化中(" + TEncryptHeader.LoopNum + "重の暗号化)";
            while (TOriginalFileStream.Position < TMaxPosition)
            {
                // TBuffer is passed by ref, so a cipher may replace it. The write uses
                // TBuffer.Length, so whatever size the layers leave is what reaches the output.
                TOriginalFileStream.Read(TBuffer, 0, CacheSize);//バッファーにデータを読み込む

                switch (TEncryptHeader.AESMode[0])
                {
                    case 0:
                        SHC1.SpecialNewEncrypt(ref TBuffer, TEncryptHeader, 0, ref TStepNum);
                        break;
                    case 1:
                        AESC1.ProcessBinary(ref TBuffer, false);
                        break;
                    case 2:
                        SC1.BinaryEncrypt(ref TBuffer, false);
                        break;
                }
                if (TEncryptHeader.LoopNum >= 2)
                {
                    switch (TEncryptHeader.AESMode[1])
                    {
                        case 0:
                            SHC2.SpecialNewEncrypt(ref TBuffer, TEncryptHeader, 1, ref TStepNum);
                            break;
                        case 1:
                            AESC2.ProcessBinary(ref TBuffer, false);
                            break;
                        case 2:
                            SC2.BinaryEncrypt(ref TBuffer, false);
                            break;
                    }
                }
                if (TEncryptHeader.LoopNum == 3)
                {
                    switch (TEncryptHeader.AESMode[2])
                    {
                        case 0:
                            SHC3.SpecialNewEncrypt(ref TBuffer, TEncryptHeader, 2, ref TStepNum);
                            break;
                        case 1:
                            AESC3.ProcessBinary(ref TBuffer, false);
                            break;
                        case 2:
                            SC3.BinaryEncrypt(ref TBuffer, false);
                            break;
                    }
                }
                TTargetFile.Write(TBuffer, 0, TBuffer.Length);
                ExStep += CacheSize;
            }

            //最後のファイルを読み込む
            TBuffer = new byte[TOriginalFileStream.Length - TOriginalFileStream.Position];
            // The tail is processed even when it is empty. Here AESCrypt and SerpentCrypt receive
            // true as their last argument, whereas every full chunk passed false.
            TOriginalFileStream.Read(TBuffer, 0, (int)(TOriginalFileStream.Length - TOriginalFileStream.Position));

            //以下上と同じ
            switch (TEncryptHeader.AESMode[0])
            {
                case 0:
                    SHC1.SpecialNewEncrypt(ref TBuffer, TEncryptHeader, 0, ref TStepNum);
                    break;
                case 1:
                    AESC1.ProcessBinary(ref TBuffer, true);
                    break;
                case 2:
                    SC1.BinaryEncrypt(ref TBuffer, true);
                    break;
            }
            if (TEncryptHeader.LoopNum >= 2)
            {
                switch (TEncryptHeader.AESMode[1])
                {
                    case 0:
                        SHC2.SpecialNewEncrypt(ref TBuffer, TEncryptHeader, 1, ref TStepNum);
                        break;
                    case 1:
                        AESC2.ProcessBinary(ref TBuffer, true);
                        break;
                    case 2:
                        SC2.BinaryEncrypt(ref TBuffer, true);
                        break;
                }
            }
            if (TEncryptHeader.LoopNum == 3)
            {
                switch (TEncryptHeader.AESMode[2])
                {
                    case 0:
                        SHC3.SpecialNewEncrypt(ref TBuffer, TEncryptHeader, 2, ref TStepNum);
                        break;
                    case 1:
                        AESC3.ProcessBinary(ref TBuffer, true);
                        break;
                    case 2:
                        SC3.BinaryEncrypt(ref TBuffer, true);
                        break;
                }
            }
            // ExStep gets 80% of the tail size before the write and 20% after it, and each share
            // is truncated to a whole number.
            ExStep += (long)(TBuffer.Length * 0.8);
            TTargetFile.Write(TBuffer, 0, TBuffer.Length);
            ExStep += (long)(TBuffer.Length * 0.2);

            TOriginalFileStream.Close();
            TTargetFile.Close();
            FinishFlag = true;  
        }
        /// <summary>
        /// The header comes from HeaderTool.EnFileOpen on the input path; the file is then opened
        /// separately, and SkipHeader positions it past the header. Both streams close in the
        /// finally block even on failure, and in that case FinishFlag stays false.
        /// </summary>
        public void DecryptFileThread()
        {
            //一時的にローカルスコープのコピーを作る
            string TinFilePath = this.TinFilePath;
            string ToutFilePath = this.ToutFilePath;
            string[] TPasswordArray = this.TPasswordArray;

            //ヘッダー取得
            EnFileHeaders TEncryptHeader = HeaderTool.EnFileOpen(TinFilePath);

            Stream TOriginalFileStream = File.Open(TinFilePath, FileMode.Open, FileAccess.Read);
            Stream TTargetFile = File.Open(ToutFilePath, FileMode.Create, FileAccess.Write);

            try
            {
                //ヘッダースキップ
                HeaderTool.SkipHeader(TOriginalFileStream);


                //暗号化解除作業準備
                byte[] TBuffer = new byte[CacheSize];
                long TFilePosition = TOriginalFileStream.Length;
                // The bound subtracts the header length as well as CacheSize, while Position
                // counts from the start of the file, header included. For a 5,000-byte file with a
                // 100-byte header and CacheSize 1024, chunks are read at 100, 1124, 2148 and 3172,
                // and the tail is 804 bytes.
                long TMaxPosition = TFilePosition - CacheSize - TOriginalFileStream.Position;
                long TStepNum = 0;

                SHCrypt SHC1 = new SHCrypt(TPasswordArray[0], true);
                SHCrypt SHC2 = new SHCrypt((TEncryptHeader.LoopNum >= 2) ? TPasswordArray[1] : "", true);
                SHCrypt SHC3 = new SHCrypt((TEncryptHeader.LoopNum == 3) ? TPasswordArray[2] : "", true);

                AESCrypt AESC1 = new AESCrypt(TPasswordArray[0], true);
                AESCrypt AESC2 = new AESCrypt((TEncryptHeader.LoopNum >= 2) ? TPasswordArray[1] : "", true);
                AESCrypt AESC3 = new AESCrypt((TEncryptHeader.LoopNum == 3) ? TPasswordArray[2] : "", true);

                SerpentCrypt SC1 = new SerpentCrypt(TPasswordArray[0]);
                SerpentCrypt SC2 = new SerpentCrypt((TEncryptHeader.LoopNum >= 2) ? TPasswordArray[1] : "");
                SerpentCrypt SC3 = new SerpentCrypt((TEncryptHeader.LoopNum == 3) ? TPasswordArray[2] : "");

                ProgressText = "データを復号中(" + TEncryptHeader.LoopNum + "重の復号)";

                //メインループ
                while (TOriginalFileStream.Position < TMaxPosition)
                {
                    // A fresh CacheSize buffer for each chunk means a buffer that a cipher
                    // replaced or resized in the previous chunk is not reused.
                    TBuffer = new byte[CacheSize];
                    TOriginalFileStream.Read(TBuffer, 0, CacheSize);//バッファーにデータを読み込む

                    //下の階層(3Loop)から
                    if (TEncryptHeader.LoopNum == 3)
                    {
                        // Layers are undone in reverse, 2 first, then 1, then 0, which mirrors the
                        // encryption order 0, 1, 2.
                        switch (TEncryptHeader.AESMode[2])
                        {
                            case 0:
                                SHC3.SpecialNewDecrypt(ref TBuffer, TEncryptHeader, 2, ref TStepNum);
                                break;
                            case 1:
                                AESC3.ProcessBinary(ref TBuffer, false);
                                break;
                            case 2:
                                SC3.BinaryDecrypt(ref TBuffer, false);
                                break;
                        }
                    }
                    if (TEncryptHeader.LoopNum >= 2)
                    {
                        switch (TEncryptHeader.AESMode[1])
                        {
                            case 0:
                                SHC2.SpecialNewDecrypt(ref TBuffer, TEncryptHeader, 1, ref TStepNum);
                                break;
                            case 1:
                                AESC2.ProcessBinary(ref TBuffer, false);
                                break;
                            case 2:
                                SC2.BinaryDecrypt(ref TBuffer, false);
                                break;
                        }
                    }
                    switch (TEncryptHeader.AESMode[0])
                    {
                        case 0:
                            SHC1.SpecialNewDecrypt(ref TBuffer, TEncryptHeader, 0, ref TStepNum);
                            break;
                        case 1:
                            AESC1.ProcessBinary(ref TBuffer, false);
                            break;
                        case 2:
                            SC1.BinaryDecrypt(ref TBuffer, false);
                            break;
                    }
                    // Progress is split 80/20 around the write using CacheSize: with 1024, it adds
                    // 819 and then 204.
                    ExStep += (long)(CacheSize * 0.8);
                    TTargetFile.Write(TBuffer, 0, TBuffer.Length);
                    ExStep += (long)(CacheSize * 0.2); 
                }

                //最後のファイルを読み込む
                TBuffer = new byte[TOriginalFileStream.Length - TOriginalFileStream.Position];
                // The tail takes every remaining byte, and as in encryption, AESCrypt and
                // SerpentCrypt layers receive true as their final flag.
                TOriginalFileStream.Read(TBuffer, 0, (int)(TOriginalFileStream.Length - TOriginalFileStream.Position));

                //以下上と同じ
                if (TEncryptHeader.LoopNum == 3)
                {
                    switch (TEncryptHeader.AESMode[2])
                    {
                        case 0:
                            SHC3.SpecialNewDecrypt(ref TBuffer, TEncryptHeader, 2, ref TStepNum);
                            break;
                        case 1:
                            AESC3.ProcessBinary(ref TBuffer, true);
                            break;
                        case 2:
                            SC3.BinaryDecrypt(ref TBuffer, true);
                            break;
                    }
                }
                if (TEncryptHeader.LoopNum >= 2)
                {
                    switch (TEncryptHeader.AESMode[1])
                    {
                        case 0:
                            SHC2.SpecialNewDecrypt(ref TBuffer, TEncryptHeader, 1, ref TStepNum);
                            break;
                        case 1:
                            AESC2.ProcessBinary(ref TBuffer, true);
                            break;
                        case 2:
                            SC2.BinaryDecrypt(ref TBuffer, true);
                            break;
                    }
                }
                switch (TEncryptHeader.AESMode[0])
                {
                    case 0:
                        SHC1.SpecialNewDecrypt(ref TBuffer, TEncryptHeader, 0, ref TStepNum);
                        break;
                    case 1:
                        AESC1.ProcessBinary(ref TBuffer, true);
                        break;
                    case 2:
                        SC1.BinaryDecrypt(ref TBuffer, true);
                        break;
                }

                ExStep += (long)(TBuffer.Length * 0.8);
                TTargetFile.Write(TBuffer, 0, TBuffer.Length);
                ExStep += (long)(TBuffer.Length * 0.2);
            }
            finally
            {
                TOriginalFileStream.Close();
                TTargetFile.Close();
            }
            // Reached only when the try block finished without an exception.
            FinishFlag = true;
        }
    }
}
