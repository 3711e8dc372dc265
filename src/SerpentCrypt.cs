/*
 * Encrypts and decrypts byte chunks with Serpent in CBC mode, using a key and IV hashed from one
 * password. The constructor builds one CBC cipher per direction. Each cipher keeps its chain
 * between calls, so a stream's chunks must come through in order, and only the last call pads or
 * unpads.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace SecretHolder
{
    /// <summary>
    /// Serpent(CBC, PKCS7)による暗号です。一つのファイルの間、CBCの状態を持ち越します。
    /// 最後でない呼び出しは受け取ったバイト数をそのまま返します。
    /// </summary>
    public class SerpentCrypt
    {
        private const int BlockSize = 16;

        IBlockCipher Encryptor;
        IBlockCipher Decryptor;

        public SerpentCrypt(string PassStr)
        {
            byte[] SerpentKey;
            byte[] SerpentIV;

            //パスワード生成(AESCryptと同じ方式)
            SHA512Managed Sha512Serpent = new SHA512Managed();
            // The key is the SHA-512 hash of the password's Encoding.Default bytes put through
            // AESCrypt.ResizeBytesArray with 32, and the IV is the SHA-1 hash put through it with
            // 16, so one password always gives the same key and IV.
            SerpentKey = Sha512Serpent.ComputeHash(Encoding.Default.GetBytes(PassStr));
            SerpentKey = AESCrypt.ResizeBytesArray(SerpentKey, 32);
            SHA1Managed Sha1Serpent = new SHA1Managed();
            SerpentIV = Sha1Serpent.ComputeHash(Encoding.Default.GetBytes(PassStr));
            SerpentIV = AESCrypt.ResizeBytesArray(SerpentIV, BlockSize);

            ParametersWithIV KeyAndIV = new ParametersWithIV(new KeyParameter(SerpentKey), SerpentIV);
            Encryptor = new CbcBlockCipher(new SerpentEngine());
            Encryptor.Init(true, KeyAndIV);
            Decryptor = new CbcBlockCipher(new SerpentEngine());
            Decryptor.Init(false, KeyAndIV);
        }

        public void BinaryEncrypt(ref byte[] ProcessedBinary, bool IsFinalBlock)
        {
            if (IsFinalBlock == true)
            {
                //PKCS7の詰め物を足す
                int OriginalLength = ProcessedBinary.Length;
                // PadLength is always 1 to 16: 20 bytes get twelve bytes of value 12 to make 32,
                // while 32 bytes get a whole extra block of sixteen 16s to make 48.
                int PadLength = BlockSize - OriginalLength % BlockSize;
                Array.Resize(ref ProcessedBinary, OriginalLength + PadLength);
                for (int i = OriginalLength; i < ProcessedBinary.Length; i++)
                {
                    ProcessedBinary[i] = (byte)PadLength;
                }
            }
            ProcessBlocks(Encryptor, ProcessedBinary);
        }

        public void BinaryDecrypt(ref byte[] ProcessedBinary, bool IsFinalBlock)
        {
            ProcessBlocks(Decryptor, ProcessedBinary);
            if (IsFinalBlock == true)
            {
                //PKCS7の詰め物を取る
                AESCrypt.RemovePadding(ref ProcessedBinary);
            }
        }

        private static void ProcessBlocks(IBlockCipher Cipher, byte[] Binarys)
        {
            // Works in place on whole 16-byte blocks only, and any tail shorter than a block is
            // left as it was.
            for (int i = 0; i + BlockSize <= Binarys.Length; i += BlockSize)
            {
                Cipher.ProcessBlock(Binarys, i, Binarys, i);
            }
        }
    }
}
