/*
 * Decrypts a file into another file one chunk at a time. Each pass reads up to CacheSize bytes
 * from the source, undoes the transform in memory and writes the chunk straight out, so the output
 * is as long as the input after any skipped header. In each chunk, every full 128-byte block is
 * XORed, shuffled with BinaryShuffle128 and run through NewestCalBinary, each step switched on by
 * the flags for phase PhaseNumF0. The shared NewCBCData is refreshed from recovered blocks on the
 * WholeCounter schedule. Bytes after a chunk's last full block take a separate path, progress goes
 * to ExStep and the caller's StepNum, and FinishFlag is set once the whole file has been written.
 */
using System;
using System.IO;

namespace SecretHolder
{
    public partial class SHCrypt
    {
        #region "ファイル暗号化の処理ソース"
        /// <summary>
        /// Reads TargetFilePath and writes the decrypted bytes to ToSavePath, replacing any file
        /// already there. StepNum goes up by 128 per block and, when the per-byte step runs, by one
        /// per remainder byte. If anything throws during processing, the finally block still closes
        /// both streams, but the lines after it do not run, so FinishFlag is not set.
        /// </summary>
        public void StreamDecrypt(string TargetFilePath, string ToSavePath, EnFileHeaders HowToCrypt, int PhaseNumF0, bool HeaderSkip, ref long StepNum)
        {
            //変数宣言
            FileStream fstreamTarget;
            try
            {
                // A plain read-only open is tried first. If it throws, for example because another
                // process has the file open for writing, the open is tried again with shared
                // read/write access allowed.
                fstreamTarget = new FileStream(TargetFilePath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                // If this retry also fails, the exception leaves the method before the output file
                // is deleted or created.
                fstreamTarget = new FileStream(TargetFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            // Stays null until the output file is created, so the finally block can tell whether
            // it has to close it.
            FileStream fstreamToSave = null;
            try
            {
                //暗号化ファイルのヘッダを飛び越しておく場合, それを行います.
                if (HeaderSkip)
                {
                    // Skipping moves fstreamTarget's position forward, and the loop below reads
                    // from there, so everything before that point is left out of the output.
                    HeaderTool.SkipHeader(fstreamTarget);
                }

                // The file is deleted first and then opened with FileMode.Create, so the output
                // always starts empty.
                if (File.Exists(ToSavePath))
                {
                    File.Delete(ToSavePath);
                }

                fstreamToSave = new FileStream(ToSavePath, FileMode.Create);

                int intTimesFor;
                // bytesCrytime1 is scratch space for the XOR results and the 128-byte block copy.
                // bytesCrytime2 holds the recovered block that is passed to NewCBCCal.
                byte[] bytesCrytime1 = new byte[128];
                byte[] bytesCrytime2 = new byte[128];
                int intTimesForUInt64a;
                int intTimesFora;

                byte byteToCBCNuma;
                bool boolToCalDoa;
                bool boolToShuffleWaya;
                bool boolToXORWaya;

                // The phase settings are read once per file, so one call decrypts one phase with
                // fixed flags.
                byteToCBCNuma = HowToCrypt.CBCNum[PhaseNumF0];
                boolToCalDoa = HowToCrypt.CalDo[PhaseNumF0];
                boolToShuffleWaya = HowToCrypt.ShuffleDo[PhaseNumF0];
                boolToXORWaya = HowToCrypt.XORDo[PhaseNumF0];


                byte[] bytesCrypt;

                // Each pass reads either a full CacheSize chunk or, at the end of the file, only
                // what is left, and each chunk is decrypted and written before the next is read.
                while (fstreamTarget.Position < fstreamTarget.Length)
                {
                    if (fstreamTarget.Length - fstreamTarget.Position >= CacheSize)
                    {
                        bytesCrypt = new byte[CacheSize];
                        fstreamTarget.Read(bytesCrypt, 0, CacheSize);
                    }
                    else
                    {
                        bytesCrypt = new byte[fstreamTarget.Length - fstreamTarget.Position];
                        fstreamTarget.Read(bytesCrypt, 0, (int)(fstreamTarget.Length - fstreamTarget.Position));
                    }

                    // intTimesFor is the block index within this chunk; a 300-byte chunk runs
                    // blocks 0 and 1 and leaves 44 bytes for the remainder path.
                    intTimesFor = 0;

                    while (intTimesFor <= bytesCrypt.Length / 128 - 1)
                    {
                        // intStart2 is the offset of the block within the chunk.
                        int intStart2 = (int)(intTimesFor * 128);
                        // The XOR is undone first because encryption applied it last.
                        if (boolToXORWaya)
                        {
                            if (HowToCrypt.XORError)
                            {
                                // For the first word, intTimesFora runs from intStart2 up to
                                // intStart2 + 8, and intTimesFora - intTimesForUInt64a + 8 maps it
                                // to indexes 0..7 of the XORCalBinarys result. For example, with
                                // intStart2 = 128, byte 131 takes result index 3.
                                intTimesFora = intStart2;
                                intTimesForUInt64a = intStart2 + 8;
                                bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[0]);
                                while (!(intTimesFora >= intTimesForUInt64a))
                                {
                                    bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                    intTimesFora += 1;
                                }

                                {
                                    intTimesFora = (int)(intStart2 + 8);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[1]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 16);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[2]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 24);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[3]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 32);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[4]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 40);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[5]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 48);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[6]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 56);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[7]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 64);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[8]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 72);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[9]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 80);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[10]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 88);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[11]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 96);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[12]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 104);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[13]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 112);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[14]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 120);
                                    intTimesForUInt64a = intStart2 + 8;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[15]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                // bytesCrytime1 is replaced by a new 128-byte buffer because it
                                // now holds the XORCalBinarys result, and the block copy below
                                // writes 128 bytes into it.
                                bytesCrytime1 = new byte[128];
                            }
                            else
                            {
                                // In this sequence each word has its own eight-byte range: word n
                                // covers intStart2 + 8n to intStart2 + 8n + 7 and, unless XOR0Mode
                                // is set, uses XORBinary[n].
                                intTimesFora = intStart2;
                                intTimesForUInt64a = intStart2 + 8;
                                bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[0]);
                                while (!(intTimesFora >= intTimesForUInt64a))
                                {
                                    bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                    intTimesFora += 1;
                                }

                                {
                                    // Word 1 covers bytes intStart2 + 8 to intStart2 + 15 and uses
                                    // XORBinary[1], or XORBinary[0] under XOR0Mode.
                                    intTimesFora = (int)(intStart2 + 8);
                                    intTimesForUInt64a = intStart2 + 16;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[1]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    // Word 2 covers bytes intStart2 + 16 to intStart2 + 23, and
                                    // each following block moves the range on by eight.
                                    intTimesFora = (int)(intStart2 + 16);
                                    intTimesForUInt64a = intStart2 + 24;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[2]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 24);
                                    intTimesForUInt64a = intStart2 + 32;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[3]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 32);
                                    intTimesForUInt64a = intStart2 + 40;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[4]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 40);
                                    intTimesForUInt64a = intStart2 + 48;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[5]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 48);
                                    intTimesForUInt64a = intStart2 + 56;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[6]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 56);
                                    intTimesForUInt64a = intStart2 + 64;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[7]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 64);
                                    intTimesForUInt64a = intStart2 + 72;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[8]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 72);
                                    intTimesForUInt64a = intStart2 + 80;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[9]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 80);
                                    intTimesForUInt64a = intStart2 + 88;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[10]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 88);
                                    intTimesForUInt64a = intStart2 + 96;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[11]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 96);
                                    intTimesForUInt64a = intStart2 + 104;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[12]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 104);
                                    intTimesForUInt64a = intStart2 + 112;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[13]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    intTimesFora = (int)(intStart2 + 112);
                                    intTimesForUInt64a = intStart2 + 120;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[14]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                {
                                    // The last word ends exactly at the block boundary, intStart2
                                    // + 128.
                                    intTimesFora = (int)(intStart2 + 120);
                                    intTimesForUInt64a = intStart2 + 128;
                                    bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), HowToCrypt.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[15]);
                                    while (!(intTimesFora >= intTimesForUInt64a))
                                    {
                                        bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                        intTimesFora += 1;
                                    }

                                }

                                // The same reset as above, done for the same 128-byte copy that
                                // follows.
                                bytesCrytime1 = new byte[128];
                            }
                        }
                        // intStart2 is worked out again from intTimesFor and has the same value as
                        // at the top of this iteration.
                        intStart2 = (int)(intTimesFor * 128);

                        int intTimesForA;
                        intTimesForA = intStart2;
                        // Copies the block into bytesCrytime1 so the shuffle can work on it as one
                        // array.
                        while (!(intTimesForA > intStart2 + 127))
                        {
                            bytesCrytime1[intTimesForA - intStart2] = bytesCrypt[intTimesForA];
                            intTimesForA += 1;
                        }

                        if (boolToShuffleWaya)
                        {
                            // true is the decrypt direction, paired with the false that
                            // SpecialNewEncrypt passes with the same ShuffleWay128.
                            bytesCrytime1 = BinaryShuffle128(true, NewCBCData.ShuffleWay128, bytesCrytime1);
                        }
                        intTimesForA = (int)intStart2;
                        // This loop always writes the block back. With boolToCalDoa off, the
                        // shuffled bytes are copied as they are, so skipping the per-byte step
                        // does not skip the write-back.
                        while (!(intTimesForA > intStart2 + 127))
                        {
                            if (boolToCalDoa)
                            {
                                // The position within the block (0..127) picks the PassWays and
                                // PassCodes entries, so every block uses the same 128 per-position
                                // keys until the next refresh.
                                bytesCrypt[intTimesForA] = NewestCalBinary(true, NewCBCData.PassWays[intTimesForA - intStart2], NewCBCData.PassCodes[intTimesForA - intStart2], bytesCrytime1[intTimesForA - intStart2]);
                            }
                            else
                            {
                                bytesCrypt[intTimesForA] = bytesCrytime1[intTimesForA - intStart2];
                            }
                            intTimesForA += 1;
                        }

                        // Testing byteToCBCNuma != 0 first avoids a modulo by zero. WholeCounter
                        // is class state, so the schedule carries on across chunks and across
                        // calls instead of starting again for each file.
                        if (byteToCBCNuma != 0 && WholeCounter % byteToCBCNuma == 0)  //毎回ではなく、byteToCBCNumaの数値によって数回に一回です。
                        {
                            // bytesCrytime2 receives the block after the per-byte step, which is
                            // the recovered plaintext. The refresh has to come after the
                            // write-back so that only the following blocks use the new keys.
                            intTimesForA = (int)intStart2;
                            while (!(intTimesForA > intStart2 + 127))
                            {
                                bytesCrytime2[intTimesForA - intStart2] = bytesCrypt[intTimesForA];
                                intTimesForA += 1;
                            }

                            //ここから CBC/AES多重暗号法用のコードです。
                            NewCBCData = NewCBCCal(bytesCrytime2, NewCBCData);
                            //ここまで CBC/AES用のコードです。

                        }
                        // ExStep and StepNum both go up by 128 for each full block.
                        ExStep = ExStep + 128;

                        StepNum = StepNum + 128;


                        intTimesFor = (int)(intTimesFor + 1);

                        // WholeCounter is increased after the refresh check, so a block triggers
                        // the refresh when the counter is a multiple of byteToCBCNuma at the time
                        // the block is processed.
                        WholeCounter++;
                    }


                    // Runs for any chunk whose length is not a multiple of 128, and each time the
                    // offsets into PassWays, PassCodes and ShuffleWayOriginal start again from
                    // zero. If CacheSize is a multiple of 128, only the final chunk can reach this
                    // point.
                    if (bytesCrypt.Length % 128 != 0)
                    {
                        int intStartX;
                        int intLengths;
                        // For a 300-byte chunk, intStartX = 256 and intLengths = 44.
                        intStartX = bytesCrypt.Length - (bytesCrypt.Length % 128);
                        intLengths = bytesCrypt.Length % 128;
                        // The remainder XOR is skipped when XORError is set, which matches
                        // SpecialNewEncrypt: it only XORs the remainder when the flag is clear.
                        if (boolToXORWaya && !HowToCrypt.XORError)
                        {
                            int intNum1;
                            intNum1 = (int)intStartX;
                            int intNum2;
                            intNum2 = 0;
                            // intStartX + (intLengths - intNum1) is the number of bytes left from
                            // intNum1. With 44 bytes, words start at 256, 264, 272, 280 and 288
                            // and use XORBinary[0] to XORBinary[4], and the loop stops with 4
                            // bytes left.
                            while (!(intStartX + (intLengths - intNum1) < 8))
                            {
                                intTimesFora = intNum1;
                                intTimesForUInt64a = intNum1 + 8;
                                bytesCrytime1 = XORCalBinarys(BitConverter.ToUInt64(bytesCrypt, intTimesFora), NewCBCData.XORBinary[intNum2]);
                                while (!(intTimesFora >= intTimesForUInt64a))
                                {
                                    bytesCrypt[intTimesFora] = bytesCrytime1[intTimesFora - intTimesForUInt64a + 8];
                                    intTimesFora += 1;
                                }

                                intNum1 += 8;
                                intNum2 += 1;
                            }
                        }

                        // The shuffle comes after the XOR and before the per-byte step, the
                        // reverse of the order used when encrypting.
                        if (boolToShuffleWaya)
                        {
                            byte[] bytesWaysC1;
                            bytesWaysC1 = new byte[intLengths];
                            byte[] bytesTargets1;
                            bytesTargets1 = new byte[intLengths];
                            intTimesFora = (int)intStartX;
                            while (!(intTimesFora > intStartX + intLengths - 1))
                            {
                                bytesTargets1[intTimesFora - intStartX] = bytesCrypt[intTimesFora];
                                intTimesFora += 1;
                            }

                            // The key is the first intLengths bytes of ShuffleWayOriginal after
                            // HowMuchCheckAny, built the same way as on the encrypt side so both
                            // shuffles use the same key.
                            intTimesFora = 0;
                            while (!(intTimesFora > intLengths - 1))
                            {
                                bytesWaysC1[intTimesFora] = NewCBCData.ShuffleWayOriginal[intTimesFora];
                                intTimesFora += 1;
                            }

                            bytesWaysC1 = HowMuchCheckAny(bytesWaysC1);
                            bytesTargets1 = BinaryShuffleAny(true, bytesWaysC1, bytesTargets1);
                            intTimesFora = (int)(intStartX);
                            while (!(intTimesFora > intStartX + intLengths - 1))
                            {
                                bytesCrypt[intTimesFora] = bytesTargets1[intTimesFora - intStartX];
                                intTimesFora += 1;
                            }
                        }

                        // StepNum and ExStep grow per remainder byte only inside this branch, so
                        // when boolToCalDoa is off the remainder bytes are not counted.
                        if (boolToCalDoa)
                        {
                            intTimesFora = (int)(intStartX);
                            while (!(intTimesFora > intStartX + intLengths - 1))
                            {
                                bytesCrypt[intTimesFora] = NewestCalBinary(true, NewCBCData.PassWays[intTimesFora - intStartX], NewCBCData.PassCodes[intTimesFora - intStartX], bytesCrypt[intTimesFora]);
                                StepNum = StepNum + 1;
                                ExStep++;
                                intTimesFora = (int)(intTimesFora + 1);
                            }
                        }
                    }

                    // The whole chunk, blocks and remainder together, is written in one call and
                    // in input order.
                    fstreamToSave.Write(bytesCrypt, 0, bytesCrypt.Length);

                    bytesCrypt = null;
                }
            }
            finally
            {
                // Closing in finally releases both files even when processing throws.
                // fstreamToSave is checked because it is still null if the exception happened
                // before it was created.
                fstreamTarget.Close();
                if (fstreamToSave != null)
                {
                    fstreamToSave.Close();
                }
            }
            fstreamTarget.Dispose();
            fstreamToSave.Dispose();
            // This line is reached only when no exception escaped, after both streams have been
            // closed and disposed.
            FinishFlag = true;

        }
        #endregion

    }
}
