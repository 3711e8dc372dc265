/*
 * Encrypts and decrypts either byte buffers in memory or whole files with Rijndael using a 256-bit
 * block, deriving both key and IV from one password string. The same password always yields the
 * same key and IV: the key is the SHA-512 digest folded to 32 bytes and the IV is the SHA-1 digest
 * zero-extended to 32 bytes. The password constructor builds one CryptoStream over an internal
 * MemoryStream, which ProcessBinary feeds across repeated calls until a call passes IsFinalBlock.
 * FileEncrypt and FileDecrypt each stand alone, copying a file through their own CryptoStream in
 * chunks while adding the byte count to StepBuffer and the caller's StepNum.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace SecretHolder
{
    public class AESCrypt
    {
        /// <summary>
        /// 1,048,576 bytes is the largest chunk read and written per loop pass in ProcessBinary,
        /// FileEncrypt and FileDecrypt.
        /// </summary>
        private const int CacheSize = 1048576;  //1MB分の領域
        /// <summary>
        /// Running total of input bytes handled by FileEncrypt and FileDecrypt on this instance;
        /// nothing here resets it, so it keeps growing across calls.
        /// </summary>
        public long StepBuffer;

        //一般的な高度暗号鍵に基づいた起動↓

        RijndaelManaged aesmodule;
        /// <summary>
        /// Receives the CryptoStream's output; ProcessBinary copies out what was written up to
        /// Position and then rewinds it.
        /// </summary>
        MemoryStream memoryStream;
        CryptoStream cstream;
        /// <summary>
        /// Set only by the password constructor in decrypt mode; it makes ProcessBinary strip
        /// padding after the final call.
        /// </summary>
        bool Decrypting;

        /// <summary>
        /// EnORDe false selects encryption, true selects decryption. Encryption keeps the default
        /// PKCS7 padding. Decryption turns padding off so the CryptoStream emits every block as it
        /// arrives, and RemovePadding strips the padding once the final call is done.
        /// </summary>
        public AESCrypt(string PassStr, bool EnORDe)
        {
            byte[] AESKey;
            byte[] AESIV;

            //パスワード生成
            //--直ぐに32バイトへと変えられるように、あまりパスワード技術を必要としない連想変換方式を利用。データが32バイトよりも小さくても大きくてもほぼ完全なパスワードを作れる。
            SHA512Managed Sha512AES = new SHA512Managed();
            // SHA-512 gives 64 bytes, and ResizeBytesArray folds them, so key byte i is hash[i]
            // XOR hash[i+32].
            AESKey = Sha512AES.ComputeHash(Encoding.Default.GetBytes(PassStr));
            AESKey = ResizeBytesArray(AESKey, 32);
            SHA1Managed Sha1AES = new SHA1Managed();
            // SHA-1 gives 20 bytes, so the resized IV holds them in bytes 0–19 with bytes 20–31
            // left zero; the 256-bit block needs a 32-byte IV.
            AESIV = Sha1AES.ComputeHash(Encoding.Default.GetBytes(PassStr));
            AESIV = ResizeBytesArray(AESIV, 32);

            aesmodule = new RijndaelManaged();
            // A 256-bit block means 32-byte blocks; the 32-byte key passed to
            // CreateEncryptor/CreateDecryptor sets a 256-bit key.
            aesmodule.BlockSize = 256;
            memoryStream = new MemoryStream();
            if (EnORDe == false)
            {
                // In Write mode the CryptoStream transforms bytes as they are written and pushes
                // whole blocks into memoryStream.
                cstream = new CryptoStream(memoryStream, aesmodule.CreateEncryptor(AESKey, AESIV), CryptoStreamMode.Write);
            }
            else
            {
                //詰め物は最後の呼び出しで取る(途中の呼び出しで最後のブロックを残さないため)
                aesmodule.Padding = PaddingMode.None;
                Decrypting = true;
                cstream = new CryptoStream(memoryStream, aesmodule.CreateDecryptor(AESKey, AESIV), CryptoStreamMode.Write);
            }

        }

        //特殊状況ではこちらを利用して起動↓
        public AESCrypt()
        {
        }



        /// <summary>
        /// Replaces the caller's array with the output this call produced. A partial trailing block
        /// can stay inside the CryptoStream until a later call or the final flush, so a non-final
        /// call may return fewer bytes than it was given; for example, 40 input bytes may give 32
        /// output bytes, with 8 waiting.
        /// </summary>
        public void ProcessBinary(ref byte[] ProcessedBinary, bool IsFinalBlock)
        {
            // Wraps the caller's array so it can be pushed into the CryptoStream in CacheSize
            // pieces.
            MemoryStream msTarget = new MemoryStream(ProcessedBinary);
            byte[] bytesCrypt;

            while (msTarget.Position < msTarget.Length)
            {
                if (msTarget.Length - msTarget.Position >= CacheSize)
                {
                    bytesCrypt = new byte[CacheSize];
                    msTarget.Read(bytesCrypt, 0, CacheSize);
                }
                else
                {
                    bytesCrypt = new byte[msTarget.Length - msTarget.Position];
                    msTarget.Read(bytesCrypt, 0, (int)(msTarget.Length - msTarget.Position));
                }

                cstream.Write(bytesCrypt, 0, bytesCrypt.Length);

                bytesCrypt = null;
            }
            msTarget.Close();


            if (IsFinalBlock == true)
            {
                // Ends the stream's input; when encrypting this writes the padded last block. The
                // instance's stream takes no further data after this.
                cstream.FlushFinalBlock();
            }


            // Position marks the end of this call's output because the stream is rewound after
            // every call. ToArray returns the whole Length, which can be longer after an earlier,
            // larger call, so only the first Position bytes are copied.
            ProcessedBinary = new byte[memoryStream.Position];
            Array.Copy(memoryStream.ToArray(), 0, ProcessedBinary, 0, memoryStream.Position);
            // Rewinding makes the next call overwrite from the start instead of appending after
            // this call's output.
            memoryStream.Seek(0, SeekOrigin.Begin);
            // With padding disabled for decryption, the final output still ends in PKCS7 bytes,
            // which are removed here.
            if (IsFinalBlock && Decrypting)
            {
                RemovePadding(ref ProcessedBinary);
            }
        }

        /// <summary>
        /// PKCS7の詰め物を取ります。
        /// </summary>
        internal static void RemovePadding(ref byte[] ProcessedBinary)
        {
            // Reads the last byte as the pad count and cuts that many bytes; Math.Min caps the
            // count at the length, giving an empty array instead of a negative size. Example: 64
            // bytes ending in 5 become 59 bytes. An empty array is left as is.
            if (ProcessedBinary.Length > 0)
            {
                Array.Resize(ref ProcessedBinary, ProcessedBinary.Length - Math.Min(ProcessedBinary[ProcessedBinary.Length - 1], ProcessedBinary.Length));
            }
        }

        /// <summary>
        /// Deletes any existing target, derives key and IV exactly as the constructor does, writes
        /// the optional header in plain form, then appends the encrypted file content. StepNum is
        /// increased by each chunk's length.
        /// </summary>
        public void FileEncrypt(string TargetFilePath, string ToSavePath, string PassStr, EnFileHeaders HowToCrypt, bool HeaderWrite, string[] PasswordArray, ref long StepNum)
        {
            if (File.Exists(ToSavePath))
            {
                File.Delete(ToSavePath);
            }

            byte[] AESKey;
            byte[] AESIV;
            SHA512Managed Sha512AES = new SHA512Managed();
            AESKey = Sha512AES.ComputeHash(Encoding.Default.GetBytes(PassStr));
            AESKey = ResizeBytesArray(AESKey, 32);
            SHA1Managed Sha1AES = new SHA1Managed();
            AESIV = Sha1AES.ComputeHash(Encoding.Default.GetBytes(PassStr));
            AESIV = ResizeBytesArray(AESIV, 32);

            using (RijndaelManaged cipher = new RijndaelManaged())
            {
                cipher.BlockSize = 256;

                Stream srInput;
                try
                {
                    // A read-only open is tried first; if it throws, it is retried with sharing
                    // that allows other processes to read and write. An error from the second
                    // attempt propagates.
                    srInput = File.Open(TargetFilePath, FileMode.Open, FileAccess.Read);
                }
                catch
                {
                    srInput = File.Open(TargetFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }


                using (srInput)
                using (Stream srOutput = File.Open(ToSavePath, FileMode.Create))
                {
                    // Layout: 10-byte signature, three one-byte flags, a 42-byte password block, 7
                    // bytes from ODT, LoopNum, three groups of five one-byte stage settings, a 1,
                    // a two-byte version, a 0, 116 zero bytes, then a two-byte name length and the
                    // name. That is 198 fixed bytes before the name length.
                    if (HeaderWrite)
                    {
                        char[] FileNameChars;
                        srOutput.Write(new byte[] { 137, 83, 72, 88, 32, 76, 79, 69, 75, 26 }, 0, 10); //文字"SHX LOEK"+0x1A
                        // Only the first byte of each BitConverter result is written, keeping each
                        // flag at one byte.
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.FileGroup), 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.PassTrueBinary), 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.WriteIfWrongPassword), 0, 1);
                        if (HowToCrypt.PassTrueBinary)
                        {
                            string PasswordW = "";
                            // Up to three password entries are joined; entries beyond the third
                            // are ignored.
                            if (PasswordArray.Length == 1)
                            {
                                PasswordW = PasswordArray[0];
                            }
                            else if (PasswordArray.Length == 2)
                            {
                                PasswordW = PasswordArray[0] + PasswordArray[1];
                            }
                            else
                            {
                                PasswordW = PasswordArray[0] + PasswordArray[1] + PasswordArray[2];
                            }
                            // Indices 0 to 15 are read below, so the returned hash must have at
                            // least 16 bytes.
                            byte[] TempHashs = HeaderTool.GetPasswordHash(PasswordW);
                            // The 16 hash bytes sit at fixed offsets among random filler; for
                            // example, hash byte 0 goes to offset 26 and hash byte 1 to offset 33.
                            // A reader must use the same offsets.
                            byte[] Wpass = new byte[42];
                            Random rdm = new Random();
                            Wpass[0] = (byte)rdm.Next(255);
                            Wpass[1] = (byte)rdm.Next(255);
                            Wpass[2] = (byte)rdm.Next(255);
                            Wpass[3] = TempHashs[3];
                            Wpass[4] = (byte)rdm.Next(255);
                            Wpass[5] = TempHashs[8];
                            Wpass[6] = (byte)rdm.Next(255);
                            Wpass[7] = TempHashs[7];
                            Wpass[8] = (byte)rdm.Next(255);
                            Wpass[9] = (byte)rdm.Next(255);
                            Wpass[10] = (byte)rdm.Next(255);
                            Wpass[11] = (byte)rdm.Next(255);
                            Wpass[12] = TempHashs[13];
                            Wpass[13] = (byte)rdm.Next(255);
                            Wpass[14] = (byte)rdm.Next(255);
                            Wpass[15] = (byte)rdm.Next(255);
                            Wpass[16] = TempHashs[5];
                            Wpass[17] = TempHashs[2];
                            Wpass[18] = (byte)rdm.Next(255);
                            Wpass[19] = TempHashs[11];
                            Wpass[20] = (byte)rdm.Next(255);
                            Wpass[21] = (byte)rdm.Next(255);
                            Wpass[22] = (byte)rdm.Next(255);
                            Wpass[23] = TempHashs[4];
                            Wpass[24] = TempHashs[15];
                            Wpass[25] = (byte)rdm.Next(255);
                            Wpass[26] = TempHashs[0];
                            Wpass[27] = (byte)rdm.Next(255);
                            Wpass[28] = (byte)rdm.Next(255);
                            Wpass[29] = (byte)rdm.Next(255);
                            Wpass[30] = (byte)rdm.Next(255);
                            Wpass[31] = (byte)rdm.Next(255);
                            Wpass[32] = (byte)rdm.Next(255);
                            Wpass[33] = TempHashs[1];
                            Wpass[34] = TempHashs[14];
                            Wpass[35] = TempHashs[10];
                            Wpass[36] = (byte)rdm.Next(255);
                            Wpass[37] = TempHashs[12];
                            Wpass[38] = (byte)rdm.Next(255);
                            Wpass[39] = (byte)rdm.Next(255);
                            Wpass[40] = TempHashs[9];
                            Wpass[41] = TempHashs[6];
                            srOutput.Write(Wpass, 0, 42);
                        }
                        else
                        {
                            // Without a password check, 42 zero bytes keep the header the same
                            // length, so every later field stays at its fixed offset.
                            srOutput.Write(new byte[42], 0, 42);
                        }
                        srOutput.Write(HowToCrypt.ODT.BinarysOutput(), 0, 7);
                        srOutput.Write(new byte[] { HowToCrypt.LoopNum }, 0, 1);
                        // Settings for stages 0, 1 and 2 are written in turn, so AESMode, CBCNum,
                        // CalDo, ShuffleDo and XORDo each need at least three entries.
                        srOutput.Write(new byte[] { HowToCrypt.AESMode[0] }, 0, 1);
                        srOutput.Write(new byte[] { HowToCrypt.CBCNum[0] }, 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.CalDo[0]), 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.ShuffleDo[0]), 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.XORDo[0]), 0, 1);
                        srOutput.Write(new byte[] { HowToCrypt.AESMode[1] }, 0, 1);
                        srOutput.Write(new byte[] { HowToCrypt.CBCNum[1] }, 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.CalDo[1]), 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.ShuffleDo[1]), 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.XORDo[1]), 0, 1);
                        srOutput.Write(new byte[] { HowToCrypt.AESMode[2] }, 0, 1);
                        srOutput.Write(new byte[] { HowToCrypt.CBCNum[2] }, 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.CalDo[2]), 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.ShuffleDo[2]), 0, 1);
                        srOutput.Write(BitConverter.GetBytes(HowToCrypt.XORDo[2]), 0, 1);
                        srOutput.Write(new byte[] { 1 }, 0, 1);
                        ushort uint16AppVer = (ushort)(1000 * Convert.ToInt32(Application.ProductVersion.Substring(0, 1)) + 100 * Convert.ToInt32(Application.ProductVersion.Substring(2, 1)) + 10 * Convert.ToInt32(Application.ProductVersion.Substring(4, 1)) + Convert.ToInt32(Application.ProductVersion.Substring(6, 1)));
                        srOutput.Write(BitConverter.GetBytes(uint16AppVer), 0, 2);
                        srOutput.Write(new byte[] { 0 }, 0, 1);
                        srOutput.Write(new byte[116], 0, 116);
                        byte[] bytesFileName;
                        try
                        {
                            // The name is converted with the system default encoding and encrypted
                            // with SHCrypt under a fixed passphrase. On any exception, such as a
                            // null DecryptedName, a single unencrypted space is written instead.
                            FileNameChars = HowToCrypt.DecryptedName.ToCharArray();
                            bytesFileName = System.Text.Encoding.Default.GetBytes(FileNameChars);
                            SHCrypt NameCrypt = new SHCrypt("シーサーは神です。たたえましょう！", false);
                            NameCrypt.Encrypt(ref bytesFileName);
                        }
                        catch
                        {
                            FileNameChars = new char[] { ' ' };
                            bytesFileName = System.Text.Encoding.Default.GetBytes(FileNameChars);
                        }
                        // A reader uses this two-byte length to find where the name ends and the
                        // ciphertext starts.
                        srOutput.Write(BitConverter.GetBytes((UInt16)bytesFileName.Length), 0, 2);
                        srOutput.Write(bytesFileName, 0, bytesFileName.Length);
                    }

                    // The CryptoStream writes straight into srOutput, so the ciphertext follows
                    // the header bytes already written.
                    CryptoStream encryptStream = new CryptoStream(srOutput, cipher.CreateEncryptor(AESKey, AESIV), CryptoStreamMode.Write);
                    try
                    {
                        byte[] bytesCrypt;
                        while (srInput.Position < srInput.Length)
                        {
                            // Lets the UI thread handle pending messages between chunks, so the
                            // window stays responsive during long files.
                            Application.DoEvents();
                            if (srInput.Length - srInput.Position >= CacheSize)
                            {
                                bytesCrypt = new byte[CacheSize];
                                srInput.Read(bytesCrypt, 0, CacheSize);
                            }
                            else
                            {
                                bytesCrypt = new byte[srInput.Length - srInput.Position];
                                srInput.Read(bytesCrypt, 0, (int)(srInput.Length - srInput.Position));
                            }
                            encryptStream.Write(bytesCrypt, 0, bytesCrypt.Length);
                            StepBuffer += bytesCrypt.Length;
                            StepNum = StepNum + bytesCrypt.Length;
                            bytesCrypt = null;
                        }
                        // Writes the padded last block; it must come before Close so the output is
                        // complete.
                        encryptStream.FlushFinalBlock();

                        encryptStream.Close();
                        srInput.Close();
                        srOutput.Close();

                    }
                    finally
                    {
                        // Also disposes the CryptoStream when an exception leaves the copy loop
                        // early.
                        if (encryptStream != null)
                            encryptStream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the default PKCS7 padding, so the CryptoStream removes the padding itself when it
        /// is disposed at the end of its using block. Without HeaderSkip the whole file, header
        /// included, is fed to the decryptor.
        /// </summary>
        public void FileDecrypt(string TargetFilePath, string ToSavePath, string PassStr, bool HeaderSkip, ref long StepNum)
        {
            byte[] AESKey;
            byte[] AESIV;
            SHA512Managed Sha512AES = new SHA512Managed();
            AESKey = Sha512AES.ComputeHash(Encoding.Default.GetBytes(PassStr));
            AESKey = ResizeBytesArray(AESKey, 32);
            SHA1Managed Sha1AES = new SHA1Managed();
            AESIV = Sha1AES.ComputeHash(Encoding.Default.GetBytes(PassStr));
            AESIV = ResizeBytesArray(AESIV, 32);


            // The header size is computed before the file is opened here, whether or not
            // HeaderSkip is set.
            int intHeader = HeaderTool.EnFileHeaderSize(TargetFilePath);
            using (RijndaelManaged cipher = new RijndaelManaged())
            {
                cipher.BlockSize = 256;

                Stream srInput;
                try
                {
                    srInput = File.Open(TargetFilePath, FileMode.Open, FileAccess.Read);
                }
                catch
                {
                    srInput = File.Open(TargetFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }

                // Reading and discarding the header leaves the stream positioned at the first
                // ciphertext byte, where the copy loop begins.
                if (HeaderSkip)
                {
                    byte[] bytesTemporary = new byte[intHeader];
                    srInput.Read(bytesTemporary, 0, bytesTemporary.Length);
                    bytesTemporary = null;
                }

                if (File.Exists(ToSavePath))
                {
                    File.Delete(ToSavePath);
                }
                // FileMode.Create would also truncate an existing file; the delete above removes
                // it first.
                Stream srOutput = new FileStream(ToSavePath, FileMode.Create);

                using (srInput)
                using (srOutput)
                using (CryptoStream decryptStream = new CryptoStream(srOutput, cipher.CreateDecryptor(AESKey, AESIV), CryptoStreamMode.Write))
                {
                    byte[] bytesCrypt;
                    while (srInput.Position < srInput.Length)
                    {
                        if (srInput.Length - srInput.Position >= CacheSize)
                        {
                            bytesCrypt = new byte[CacheSize];
                            srInput.Read(bytesCrypt, 0, CacheSize);
                        }
                        else
                        {
                            bytesCrypt = new byte[srInput.Length - srInput.Position];
                            srInput.Read(bytesCrypt, 0, (int)(srInput.Length - srInput.Position));
                        }
                        decryptStream.Write(bytesCrypt, 0, bytesCrypt.Length);
                        StepBuffer += bytesCrypt.Length;
                        StepNum = StepNum + bytesCrypt.Length;
                        bytesCrypt = null;
                    }
                }
                // Both streams were already disposed by the using blocks; closing them again has
                // no further effect.
                srInput.Close();
                srOutput.Close();

            }
        }

        /// <summary>
        /// If the input is no longer than newSize it is copied and zero-filled to newSize; if it is
        /// longer, its bytes are XOR-folded cyclically. Example: 64 bytes into 32 gives out[i] =
        /// in[i] XOR in[i+32]; 20 bytes into 32 leaves bytes 20–31 zero.
        /// </summary>
        internal static byte[] ResizeBytesArray(byte[] bytes, int newSize)
        {
            byte[] newBytes = new byte[newSize];

            if (bytes.Length <= newSize) // NewSizeがOriginalのサイズ以上/同一の場合、単にnewSizeに合わせて切り出す。 
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    newBytes[i] = bytes[i];
                }
            }
            else // OriginalのサイズよりNewSizeが小さい場合はXOR演算を行う。
            {
                int j = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    // j wraps to 0 at newBytes.Length, so each input byte is XORed into exactly
                    // one output position.
                    newBytes[j++] ^= bytes[i];
                    if (j >= newBytes.Length)
                    {
                        j = 0;
                    }
                }
            }

            return newBytes;
        }
    }
}
