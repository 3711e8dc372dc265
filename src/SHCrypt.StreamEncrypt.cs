/*
 * Encrypts one file into another by writing an optional fixed-layout header and then passing the
 * input through the chunked body transform of one selected phase. The body is read in chunks of
 * CacheSize bytes and worked on in 128-byte blocks. Each block can get a per-byte calculation, a
 * 128-byte shuffle and a per-8-byte XOR, all keyed from NewCBCData. NewCBCData is re-derived every
 * CBCNum blocks from the plaintext of the block just handled, so the keys depend on everything
 * read so far. The fields NewCBCData, WholeCounter and ExStep carry state across blocks and across
 * calls, and the caller's StepNum is advanced as blocks finish.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
namespace SecretHolder
{
    public partial class SHCrypt
    {
        /// <summary>
        /// PhaseNumF0 selects which of the three phase settings in HowToCrypt drives the body
        /// transform, so it must be 0, 1 or 2. The header, when written, records all three phases.
        /// StepNum is passed by reference and grows by 128 for each full block, which lets the
        /// caller follow progress.
        /// </summary>
        public void StreamEncrypt(string TargetFilePath, string ToSavePath, EnFileHeaders HowToCrypt, int PhaseNumF0, bool HeaderWrite, string[] PasswordArray, ref long StepNum)
        {
            FileStream FSR;
            // The first open uses the default share mode, which fails if another handle already
            // has the file open for writing.
            try
            {
                FSR = new FileStream(TargetFilePath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                // The retry allows other processes to keep read/write handles, so an input that is
                // open elsewhere can still be read. If this open also throws, the exception leaves
                // the method before any output file is touched.
                FSR = new FileStream(TargetFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }

            FileStream FSW = null;
            try
            {
                // Any existing output is removed before the new file is created, so the result
                // holds only what this call writes.
                if (File.Exists(ToSavePath))
                {
                    File.Delete(ToSavePath);
                }
                FSW = new FileStream(ToSavePath, FileMode.Create);
                // These one-element arrays are placeholders only; both are replaced when the name
                // is encoded for the header.
                byte[] ByteDecodeWork = new byte[1] { 0 };
                char[] CharDecodeWork = new char[1] { '\0' };

                //ここからヘッダーを作る
                if (HeaderWrite == true)
                {
                    // Header layout, with offsets from the start of the file: a 10-byte signature
                    // at 0–9; three flag bytes at 10–12; a 42-byte password slot at 13–54; 7 bytes
                    // from ODT at 55–61; LoopNum at 62; five bytes for each of the three phases at
                    // 63–77; a filler byte at 78; the version at 79–80; another filler byte at 81;
                    // 116 zero bytes at 82–197; a 2-byte name length at 198; and the encrypted
                    // name from offset 200.
                    FSW.Write(
                        new byte[10] { 0x89, 0x53, 0x48, 0x58, 0x20, 0x4C, 0x4F, 0x45, 0x4B, 0x1A },
                        0,
                        10);
                    // Only the first byte of each BitConverter encoding is written. For a bool
                    // that is the whole value, 1 for true and 0 for false.
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.FileGroup), 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.PassTrueBinary), 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.WriteIfWrongPassword), 0, 1);

                    // With PassTrueBinary set, the slot carries a password hash mixed with random
                    // filler. Otherwise it holds 42 zero bytes.
                    if (HowToCrypt.PassTrueBinary == true)
                    {
                        //鍵 バイナリデータ(ダミー)
                        string PasswordString = "";
                        // Only the first three entries are joined, in order, so any entries beyond
                        // three have no effect on the hash.
                        if (PasswordArray.Length == 1)
                        {
                            PasswordString = PasswordArray[0];
                        }
                        else if (PasswordArray.Length == 2)
                        {
                            PasswordString = PasswordArray[0] + PasswordArray[1];
                        }
                        else
                        {
                            PasswordString = PasswordArray[0] + PasswordArray[1] + PasswordArray[2];
                        }
                        // At least 16 hash bytes are required, because indexes 0 to 15 are read
                        // below.
                        byte[] PasswordHashByte = HeaderTool.GetPasswordHash(PasswordString);
                        // The 16 hash bytes are spread over fixed positions in the 42-byte slot,
                        // and the other 26 positions get random bytes. Hash byte 0 goes to slot
                        // position 26, which is file offset 13 + 26 = 39. Hash byte 3 goes to
                        // position 3, which is offset 16. Any reader has to use this exact map of
                        // positions to rebuild the hash.
                        byte[] PasswordHashByteAddDummy = new byte[42];
                        // The filler bytes change on every run, so two encryptions with the same
                        // password give different header bytes in this slot. The 16 hash positions
                        // stay the same.
                        Random RDN = new Random();
                        PasswordHashByteAddDummy[0] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[1] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[2] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[3] = PasswordHashByte[3];
                        PasswordHashByteAddDummy[4] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[5] = PasswordHashByte[8];
                        PasswordHashByteAddDummy[6] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[7] = PasswordHashByte[7];
                        PasswordHashByteAddDummy[8] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[9] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[10] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[11] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[12] = PasswordHashByte[13];
                        PasswordHashByteAddDummy[13] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[14] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[15] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[16] = PasswordHashByte[5];
                        PasswordHashByteAddDummy[17] = PasswordHashByte[2];
                        PasswordHashByteAddDummy[18] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[19] = PasswordHashByte[11];
                        PasswordHashByteAddDummy[20] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[21] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[22] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[23] = PasswordHashByte[4];
                        PasswordHashByteAddDummy[24] = PasswordHashByte[15];
                        PasswordHashByteAddDummy[25] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[26] = PasswordHashByte[0];
                        PasswordHashByteAddDummy[27] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[28] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[29] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[30] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[31] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[32] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[33] = PasswordHashByte[1];
                        PasswordHashByteAddDummy[34] = PasswordHashByte[14];
                        PasswordHashByteAddDummy[35] = PasswordHashByte[10];
                        PasswordHashByteAddDummy[36] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[37] = PasswordHashByte[12];
                        PasswordHashByteAddDummy[38] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[39] = (byte)RDN.Next(255);
                        PasswordHashByteAddDummy[40] = PasswordHashByte[9];
                        PasswordHashByteAddDummy[41] = PasswordHashByte[6];
                        FSW.Write(PasswordHashByteAddDummy, 0, 42);
                    }
                    else
                    {
                        // With no password hash stored, the slot is zero-filled so that every
                        // later field keeps its fixed offset.
                        FSW.Write(new byte[42], 0, 42);
                    }
                    // Exactly 7 bytes are taken from the ODT output, so BinarysOutput must return
                    // at least that many.
                    FSW.Write(HowToCrypt.ODT.BinarysOutput(), 0, 7);
                    // Each phase is written as AESMode, CBCNum, then the first encoded byte of
                    // each of the three flags, in the order of phase 0, 1 and 2. This makes the 15
                    // bytes at offsets 63–77.
                    FSW.Write(new byte[1] { HowToCrypt.LoopNum }, 0, 1);
                    //暗号調 1
                    FSW.Write(new byte[1] { HowToCrypt.AESMode[0] }, 0, 1);
                    FSW.Write(new byte[1] { HowToCrypt.CBCNum[0] }, 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.CalDo[0]), 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.ShuffleDo[0]), 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.XORDo[0]), 0, 1);
                    //暗号調 2
                    FSW.Write(new byte[1] { HowToCrypt.AESMode[1] }, 0, 1);
                    FSW.Write(new byte[1] { HowToCrypt.CBCNum[1] }, 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.CalDo[1]), 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.ShuffleDo[1]), 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.XORDo[1]), 0, 1);
                    //暗号調 3
                    FSW.Write(new byte[1] { HowToCrypt.AESMode[2] }, 0, 1);
                    FSW.Write(new byte[1] { HowToCrypt.CBCNum[2] }, 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.CalDo[2]), 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.ShuffleDo[2]), 0, 1);
                    FSW.Write(BitConverter.GetBytes(HowToCrypt.XORDo[2]), 0, 1);

                    //ダミー
                    FSW.Write(new byte[1] { 1 }, 0, 1);
                    //書いたバージョン
                    ushort SoftVersion = (ushort)(1000 * Convert.ToInt32(Application.ProductVersion.Substring(0, 1)) +
                            100 * Convert.ToInt32(Application.ProductVersion.Substring(2, 1)) +
                            10 * Convert.ToInt32(Application.ProductVersion.Substring(4, 1)) +
                            Convert.ToInt32(Application.ProductVersion.Substring(6, 1)));
                    FSW.Write(BitConverter.GetBytes(SoftVersion), 0, 2);
                    //ダミー
                    FSW.Write(new byte[1] { 1 }, 0, 1);

                    // This zero block keeps the name length at offset 198 and the name at offset
                    // 200.
                    FSW.Write(new byte[116], 0, 116);
                    //出口データを長さ付きで書く
                    CharDecodeWork = HowToCrypt.DecryptedName.ToCharArray();
                    // The name is encoded with Encoding.Default, so its bytes depend on the system
                    // code page of the machine that writes the file.
                    ByteDecodeWork = Encoding.Default.GetBytes(CharDecodeWork);
                    // The name bytes are encrypted in place by a separate SHCrypt built from a
                    // fixed string literal, not from the user's password. Any reader must use the
                    // same literal to recover the name.
                    new SHCrypt("シーサーは神です。たたえましょう！", false).Encrypt(ref ByteDecodeWork);
                    // The length prefix is the length after encryption, because Encrypt takes the
                    // array by ref and may replace it. It is a UInt16, so the encrypted name has
                    // to fit in 65535 bytes.
                    FSW.Write(BitConverter.GetBytes((UInt16)ByteDecodeWork.Length), 0, 2);
                    FSW.Write(ByteDecodeWork, 0, ByteDecodeWork.Length);
                }
                // Per-call working state for the body. i counts blocks within a chunk, k is the
                // start offset of the current block, and j walks bytes inside it.
                int i = 0;
                int j = 0;
                int k = 0;
                // Buffer128 keeps the untransformed bytes of the current block. CheckWindow is
                // scratch space for the transforms.
                Byte[] CheckWindow = new Byte[128];
                Byte[] Buffer128 = new Byte[128];
                int LooperCounter = 0;
                // The settings for the selected phase are read once, so every block in this call
                // uses the same choices.
                byte CBCNum = HowToCrypt.CBCNum[PhaseNumF0];
                bool CalDo = HowToCrypt.CalDo[PhaseNumF0];
                bool ShuffleDo = HowToCrypt.ShuffleDo[PhaseNumF0];
                bool XORDo = HowToCrypt.XORDo[PhaseNumF0];
                byte[] CacheBytes;
                // The input is consumed chunk by chunk until the read position reaches the end.
                // Each chunk is transformed in memory and then written whole, so the body of the
                // output is the same length as the input.
                while (FSR.Position < FSR.Length)
                {
                    // Full chunks are CacheSize bytes. The last chunk is sized to whatever
                    // remains, for example 300 bytes when 300 are left.
                    if (FSR.Length - FSR.Position >= CacheSize)
                    {
                        CacheBytes = new Byte[CacheSize];
                        FSR.Read(CacheBytes, 0, CacheSize);
                    }
                    else
                    {
                        CacheBytes = new Byte[FSR.Length - FSR.Position];
                        FSR.Read(CacheBytes, 0, (int)(FSR.Length - FSR.Position));
                    }
                    // The loop covers only whole 128-byte blocks. A 300-byte chunk gives blocks at
                    // offsets 0 and 128, and its last 44 bytes go to the remainder path below.
                    for (i = 0; i <= CacheBytes.Length / 128 - 1; i++)
                    {
                        // A fresh 128-byte array is needed each time, because the XOR steps
                        // further down replace CheckWindow with the shorter result of
                        // XORCalBinarys. Indexing up to 127 would then fail.
                        CheckWindow = new Byte[128];
                        k = i * 128;
                        // The block is copied before any transform. This plaintext copy is what
                        // NewCBCCal later uses to derive the next keys.
                        for (j = k; j <= k + 127; j++)
                        {
                            Buffer128[j - k] = CacheBytes[j];
                        }
                        for (j = k; j <= k + 127; j++)
                        {
                            // The per-byte calculation uses the key entries for the byte's
                            // position inside the block, 0 to 127, and not its position in the
                            // file.
                            if (CalDo == true)
                            {
                                CheckWindow[j - k] = NewestCalBinary(
                                    false,
                                    NewCBCData.PassWays[j - k],
                                    NewCBCData.PassCodes[j - k],
                                    CacheBytes[j]);
                            }
                            else
                            {
                                CheckWindow[j - k] = CacheBytes[j];
                            }
                        }
                        // The shuffle reorders the 128 bytes as a whole, using the fixed 128-entry
                        // order in NewCBCData.ShuffleWay128.
                        if (ShuffleDo == true)
                        {
                            CheckWindow = BinaryShuffle128(
                                false,
                                NewCBCData.ShuffleWay128,
                                CheckWindow);
                        }
                        // The calculated and shuffled bytes go back into the chunk, so the XOR
                        // step works on them.
                        for (j = k; j <= k + 127; j++)
                        {
                            CacheBytes[j] = CheckWindow[j - k];
                        }

                        // The XOR step treats the block as sixteen 8-byte words, read with
                        // BitConverter in the machine's byte order.
                        if (XORDo == true)
                        {
                            if (HowToCrypt.XORError == true)
                            {
                                //XOR処理
                                //1：0～15のブロック巡回シフト
                                j = k;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[0]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 8;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[1]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 16;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[2]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 24;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[3]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 32;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[4]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 40;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[5]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 48;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[6]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 56;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[7]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 64;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[8]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 72;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[9]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 80;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[10]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 88;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[11]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 96;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[12]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 104;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[13]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 112;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[14]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 120;
                                LooperCounter = k + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[15]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }
                            }
                            else
                            {
                                //XOR処理
                                //0：0～15のブロック固定巡回シフト
                                j = k;
                                LooperCounter = k + 8;
                                // Word n, at block offset 8n, is XORed with XORBinary[n]. When
                                // XOR0Mode is set, every word uses XORBinary[0] instead. The first
                                // 8 bytes of each result are written back over the word.
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[0]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 8;
                                // LooperCounter ends each copy at the word's end. For the word at
                                // k + 16, the loop runs j from k + 16 to k + 23, and the index j -
                                // LooperCounter + 8 maps these to result bytes 0 to 7.
                                LooperCounter = k + 8 + 8;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[1]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 16;
                                LooperCounter = k + 8 + 16;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[2]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 24;
                                LooperCounter = k + 8 + 24;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[3]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 32;
                                LooperCounter = k + 8 + 32;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[4]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 40;
                                LooperCounter = k + 8 + 40;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[5]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 48;
                                LooperCounter = k + 8 + 48;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[6]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 56;
                                LooperCounter = k + 8 + 56;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[7]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 64;
                                LooperCounter = k + 8 + 64;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[8]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 72;
                                LooperCounter = k + 8 + 72;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[9]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 80;
                                LooperCounter = k + 8 + 80;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[10]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 88;
                                LooperCounter = k + 8 + 88;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[11]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 96;
                                LooperCounter = k + 8 + 96;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[12]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 104;
                                LooperCounter = k + 8 + 104;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[13]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 112;
                                LooperCounter = k + 8 + 112;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[14]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }

                                j = k + 120;
                                LooperCounter = k + 8 + 120;
                                CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                    CacheBytes, j),
                                    HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[15]);
                                for (; j < LooperCounter; j++)
                                {
                                    CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                }
                            }
                        }

                        // Keys are renewed after every CBCNum-th block. The new data is used from
                        // the next block on, and a CBCNum of 0 turns renewal off and avoids a
                        // modulo by zero. WholeCounter is a field and is not reset here, so it
                        // keeps counting across chunks and calls. With CBCNum 4 and WholeCounter
                        // starting at 0, renewal follows blocks 0, 4, 8 and so on.
                        if (CBCNum != 0 && WholeCounter % (long)CBCNum == 0)
                        {
                            // The next key data comes from the current key data plus this block's
                            // plaintext. A reader can only rebuild the same chain after it has
                            // recovered each plaintext block in order.
                            NewCBCData = NewCBCCal(Buffer128, NewCBCData);
                        }
                        // Both counters grow only for full blocks. Remainder bytes never add to
                        // them and never trigger a key renewal.
                        ExStep += 128;
                        StepNum += 128;
                        WholeCounter += 1;
                    }
                    //ここから128バイトの倍数に入らない余剰バイト
                    if (CacheBytes.Length % 128 != 0)
                    {
                        // This handles the bytes after the last full block of this chunk. A
                        // remainder is left in the final chunk, and in every chunk when CacheSize
                        // is not a multiple of 128. A 300-byte chunk gives a multiple of 256 and a
                        // remainder of 44.
                        int CacheBytes128Multiple = CacheBytes.Length - CacheBytes.Length % 128;
                        int CacheBytes128Sosurural = CacheBytes.Length % 128;
                        if (CalDo == true)
                        {
                            // The remainder bytes use the same position-indexed keys as a full
                            // block, starting from key position 0.
                            for (j = CacheBytes128Multiple;
                                j <= CacheBytes128Multiple + CacheBytes128Sosurural - 1;
                                j++)
                            {
                                CacheBytes[j] = NewestCalBinary(
                                    false,
                                    NewCBCData.PassWays[j - CacheBytes128Multiple],
                                    NewCBCData.PassCodes[j - CacheBytes128Multiple],
                                    CacheBytes[j]);
                            }
                        }
                        if (ShuffleDo == true)
                        {
                            // The shuffle for the remainder works on a separate array of exactly
                            // the remainder's length, so it never reaches past the end of the
                            // chunk.
                            Byte[] SaishuDoWindowX = new Byte[CacheBytes128Sosurural];
                            Byte[] ToSavedDatas = new Byte[CacheBytes128Sosurural];
                            for (j = CacheBytes128Multiple;
                                j <= CacheBytes128Multiple + CacheBytes128Sosurural - 1;
                                j++)
                            {
                                ToSavedDatas[j - CacheBytes128Multiple] = CacheBytes[j];
                            }
                            for (j = 0;
                                j <= CacheBytes128Sosurural - 1;
                                j++)
                            {
                                // The order for the remainder starts from the first n entries of
                                // ShuffleWayOriginal and passes through HowMuchCheckAny before
                                // BinaryShuffleAny applies it. For a 44-byte remainder, entries 0
                                // to 43 are taken.
                                SaishuDoWindowX[j] = NewCBCData.ShuffleWayOriginal[j];
                            }
                            SaishuDoWindowX = HowMuchCheckAny(SaishuDoWindowX);
                            ToSavedDatas = BinaryShuffleAny(false,
                                    SaishuDoWindowX,
                                    ToSavedDatas);

                            for (j = CacheBytes128Multiple;
                                j <= CacheBytes128Multiple + CacheBytes128Sosurural - 1;
                                j++)
                            {
                                CacheBytes[j] =
                                    ToSavedDatas[j - CacheBytes128Multiple];
                            }
                        }
                        if (XORDo == true)
                        {
                            // For the remainder, only whole 8-byte words are XORed, with
                            // XORBinary[0], [1] and so on in turn, and any last bytes are left as
                            // they are. A 44-byte remainder gives five words, at offsets 0 to 32,
                            // and its last 4 bytes are not XORed.
                            if (HowToCrypt.XORError == false)
                            {
                                //XOR処理
                                //0：最終残存8バイト単位でのXOR処理

                                int jj = CacheBytes128Multiple;
                                int kk = 0;
                                while (CacheBytes.Length - jj >= 8)
                                {
                                    j = jj;
                                    LooperCounter = jj + 8;
                                    CheckWindow = XORCalBinarys(BitConverter.ToUInt64(
                                        CacheBytes, j),
                                        NewCBCData.XORBinary[kk]);
                                    for (; j < LooperCounter; j++)
                                    {
                                        CacheBytes[j] = CheckWindow[j - LooperCounter + 8];
                                    }
                                    jj += 8;
                                    kk += 1;
                                }
                            }
                        }
                    }

                    // The chunk is written at the same length it was read. Output offsets match
                    // input offsets, shifted by the header length when a header was written.
                    FSW.Write(CacheBytes, 0, CacheBytes.Length);
                    CacheBytes = null;
                }
            }
            finally
            {
                // Both streams are closed even if a transform or a write throws. In that case
                // FinishFlag is not set.
                FSR.Close();
                if (FSW != null)
                {
                    FSW.Close();
                }
            }
            FSR.Dispose();
            FSW.Dispose();
            // FinishFlag is set only when the whole file has been processed and written without an
            // exception.
            FinishFlag = true;
        }
    }
}
