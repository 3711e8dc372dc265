/*
 * Holds the settings kept in an encrypted file's header: flags, password check bytes, the
 * encryption time, and per-stage cipher options for up to three stages, indexed 0 to 2.
 * OriginalDateTime keeps the time as seven raw bytes.
 */
using System;

namespace SecretHolder
{
    /// <summary>
    /// 暗号化ファイルのヘッダです。HeaderToolが読み書きします。
    /// </summary>
    public class EnFileHeaders
    {
        public bool FileGroup;
        public bool PassTrueBinary;
        public bool WriteIfWrongPassword;
        //パスワード正の判定バイナリ
        public byte[] CheckBinarys = new byte[16];
        /// <summary>
        /// A new header is stamped with the time of its own construction until a caller replaces
        /// it.
        /// </summary>
        public OriginalDateTime ODT = new OriginalDateTime(DateTime.Now);
        //多重暗号の数
        public byte LoopNum;
        //各段の暗号 (0:独自 1:AES 2:Serpent)
        public byte[] AESMode = new byte[3];
        public byte[] CBCNum = new byte[3];
        public bool[] CalDo = new bool[3];
        public bool[] ShuffleDo = new bool[3];
        public bool[] XORDo = new bool[3];
        public bool XOR0Mode;
        public bool XORError;
        public bool AESStreamNew;
        public bool AbleToDecryptVer;
        public string DecryptedName = "";
    }

    /// <summary>
    /// 暗号化した日時です。ヘッダでは7バイト(年2バイト、月、日、時、分、秒)で記録します。
    /// </summary>
    public class OriginalDateTime
    {
        private byte[] Binarys;

        public OriginalDateTime(DateTime Original)
        {
            byte[] Year = BitConverter.GetBytes((ushort)Original.Year);
            // The year goes in as two BitConverter bytes in machine byte order, then one byte each
            // for month, day, hour, minute and second.
            Binarys = new byte[7] { Year[0], Year[1], (byte)Original.Month, (byte)Original.Day, (byte)Original.Hour, (byte)Original.Minute, (byte)Original.Second };
        }

        public OriginalDateTime(byte[] ReadBinarys)
        {
            // Keeps the given array itself rather than a copy, so BinarysOutput returns that same
            // array.
            Binarys = ReadBinarys;
        }

        public byte[] BinarysOutput()
        {
            return Binarys;
        }
    }
}
