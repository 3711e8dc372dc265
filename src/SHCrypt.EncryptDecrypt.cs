/*
 * Implements SHCrypt's own block ciphers, working in place on byte arrays. Encrypt and Decrypt use
 * 16-byte blocks: each byte passes through NewestCalBinary with its position's PassWay and
 * PassCode, the block is permuted by ShuffleWay, and after blocks 0, 15, 30 and so on CBCCal
 * rekeys CBCData from that block's plaintext. NewEncrypt does the same on 128-byte blocks with
 * NewCBCData, adds a 64-bit XOR, and rekeys through NewCBCCal every 80 blocks. Because rekeying
 * depends on plaintext, decryption must walk blocks in the same order from the same starting key.
 * ExStep counts processed bytes for progress.
 */
using System;
using System.Windows.Forms;

namespace SecretHolder
{
    public partial class SHCrypt
    {
        /// <summary>
        /// XORs two 64-bit words and returns the result's 8 bytes in BitConverter's machine byte
        /// order. A caller that read TargetBinarys with BitConverter.ToUInt64 therefore gets bytes
        /// back in their original positions, and XORing twice with the same PassCode restores the
        /// input.
        /// </summary>
        public byte[] XORCalBinarys(UInt64 TargetBinarys, UInt64 PassCode)
        {
            UInt64 Answer = TargetBinarys ^ PassCode;
            byte[] AnswersBinary = BitConverter.GetBytes(Answer);
            return AnswersBinary;
        }


        /// <summary>
        /// A reversible per-byte transform chosen by HowToCal: add or subtract PassCode, optionally
        /// swap nibbles, then optionally add or subtract PassCode again. EnOrDe true runs the
        /// inverse steps in reverse order. With HowToCal 4, PassCode 10 and byte 18, adding gives
        /// 28 (0x1C), the swap gives 0xC1 (193), and adding gives 203; decrypting 203 subtracts to
        /// 193, swaps back to 28 and subtracts to 18.
        /// </summary>
        public byte NewestCalBinary(bool EnOrDe, byte HowToCal, byte PassCode, byte CaledBinary)
        {
            byte ReturnData = CaledBinary;
            if (EnOrDe == false)
            {
                // (HowToCal - HowToCal % 6) / 6 equals HowToCal / 6, so values 0..5 add PassCode
                // and 6 or more subtract it. Adding 256 before the remainder keeps a subtraction
                // non-negative: 5 - 10 + 256 = 251.
                if ((HowToCal - HowToCal % 6) / 6 == 0)
                {
                    ReturnData = (byte)((ReturnData + PassCode) % 256);
                }
                else
                {
                    ReturnData = (byte)((ReturnData - PassCode + 256) % 256);
                }

                // HowToCal + 3 - HowToCal % 3 equals 3 * (HowToCal / 3 + 1), which is even when
                // HowToCal / 3 is odd. So 3..5 and 9..11 swap the high and low nibbles (0x1C
                // becomes 0xC1), and the swap is its own inverse.
                if ((HowToCal + 3 - HowToCal % 3) % 2 == 0)
                {
                    ReturnData = (byte)((ReturnData % 16 * 16) + ((ReturnData - ReturnData % 16) / 16));
                }

                // HowToCal % 3 picks the last step: 1 adds PassCode again, 2 subtracts it, and 0
                // leaves the byte alone. Over PassWay 0..11 this gives 2 x 2 x 3 = 12 distinct
                // combinations, one per value.
                if (HowToCal % 3 == 1)
                {
                    ReturnData = (byte)((ReturnData + PassCode) % 256);
                }
                else if (HowToCal % 3 == 2)
                {
                    ReturnData = (byte)((ReturnData - PassCode + 256) % 256);
                }


            }
            else
            {
                // Undoes the last step first, then the swap, then the first step, each with add
                // and subtract exchanged.
                if (HowToCal % 3 == 1)
                {
                    ReturnData = (byte)((ReturnData - PassCode + 256) % 256);
                }
                else if (HowToCal % 3 == 2)
                {
                    ReturnData = (byte)((ReturnData + PassCode) % 256);
                }


                if ((HowToCal + 3 - HowToCal % 3) % 2 == 0)
                {
                    ReturnData = (byte)((ReturnData % 16 * 16) + ((ReturnData - ReturnData % 16) / 16));
                }

                if ((HowToCal - HowToCal % 6) / 6 == 0)
                {
                    ReturnData = (byte)((ReturnData - PassCode + 256) % 256);
                }
                else
                {
                    ReturnData = (byte)((ReturnData + PassCode) % 256);
                }
            }


            return ReturnData;
        }


        /// <summary>
        /// Builds the next 128-byte key from a block of plaintext and the current key; decryption
        /// must pass the same plaintext block to reach the same key.
        /// </summary>
        public NewHowToCrypt NewCBCCal(byte[] OriginalB128, NewHowToCrypt OriginalHTC)
        {
            NewHowToCrypt ReturnHTC = new NewHowToCrypt();
            byte[] RandomBinary128 = new byte[128];
            int i;

            // Each position's three current key bytes are summed with byte wraparound (200 + 100 +
            // 10 = 310 becomes 54), and HowMuchCheck128 turns the 128 sums into the new
            // ShuffleWay128.
            for (i = 0; i <= 127; i++)
            {
                RandomBinary128[i] = (byte)(OriginalHTC.PassCodes[i] + OriginalHTC.PassWays[i] + OriginalHTC.ShuffleWay128[i]);
            }
            ReturnHTC.ShuffleWay128 = HowMuchCheck128(RandomBinary128);

            // PassCodes take the block bytes in order through XOR into the new key's own arrays,
            // while PassWays take them reversed, so PassWays[0] pairs with OriginalB128[127] and
            // PassWays[127] with OriginalB128[0].
            for (i = 0; i <= 127; i++)
            {
                ReturnHTC.PassCodes[i] = (byte)(ReturnHTC.PassCodes[i] ^ OriginalB128[i]);
            }

            for (i = 0; i <= 127; i++)
            {
                ReturnHTC.PassWays[i] = (byte)(ReturnHTC.PassWays[i] ^ OriginalB128[127 - i]);
            }

            return ReturnHTC;
        }


        /// <summary>
        /// Rekeys the 16-byte cipher from a 16-byte block. The block's SHA-384 hash gives 48 bytes:
        /// bytes 0..15 feed the new shuffle table, 16..31 shift the PassCodes, and 32..47 shift the
        /// PassWays.
        /// </summary>
        public HowToCrypt CBCCal(byte[] OriginalB16, HowToCrypt OriginalHTC)
        {
            HowToCrypt ReturnHTC = new HowToCrypt();
            var SHA384M = new System.Security.Cryptography.SHA384Managed();
            byte[] RandomBinary384 = SHA384M.ComputeHash(OriginalB16);

            // Each argument is the int sum of four bytes for position i, at most 4 x 255 = 1020;
            // HowMuchCheckDirect turns the 16 sums into the new ShuffleWay.
            ReturnHTC.ShuffleWay = HowMuchCheckDirect((OriginalHTC.PassCode1 + OriginalHTC.PassWay1 + OriginalHTC.ShuffleWay.B1 + RandomBinary384[0]), (OriginalHTC.PassCode2 + OriginalHTC.PassWay2 + OriginalHTC.ShuffleWay.B2 + RandomBinary384[1]), (OriginalHTC.PassCode3 + OriginalHTC.PassWay3 + OriginalHTC.ShuffleWay.B3 + RandomBinary384[2]), (OriginalHTC.PassCode4 + OriginalHTC.PassWay4 + OriginalHTC.ShuffleWay.B4 + RandomBinary384[3]), (OriginalHTC.PassCode5 + OriginalHTC.PassWay5 + OriginalHTC.ShuffleWay.B5 + RandomBinary384[4]), (OriginalHTC.PassCode6 + OriginalHTC.PassWay6 + OriginalHTC.ShuffleWay.B6 + RandomBinary384[5]), (OriginalHTC.PassCode7 + OriginalHTC.PassWay7 + OriginalHTC.ShuffleWay.B7 + RandomBinary384[6]), (OriginalHTC.PassCode8 + OriginalHTC.PassWay8 + OriginalHTC.ShuffleWay.B8 + RandomBinary384[7]), (OriginalHTC.PassCode9 + OriginalHTC.PassWay9 + OriginalHTC.ShuffleWay.B9 + RandomBinary384[8]), (OriginalHTC.PassCode10 + OriginalHTC.PassWay10 + OriginalHTC.ShuffleWay.B10 + RandomBinary384[9]), (OriginalHTC.PassCode11 + OriginalHTC.PassWay11 + OriginalHTC.ShuffleWay.B11 + RandomBinary384[10]), (OriginalHTC.PassCode12 + OriginalHTC.PassWay12 + OriginalHTC.ShuffleWay.B12 + RandomBinary384[11]), (OriginalHTC.PassCode13 + OriginalHTC.PassWay13 + OriginalHTC.ShuffleWay.B13 + RandomBinary384[12]), (OriginalHTC.PassCode14 + OriginalHTC.PassWay14 + OriginalHTC.ShuffleWay.B14 + RandomBinary384[13]), (OriginalHTC.PassCode15 + OriginalHTC.PassWay15 + OriginalHTC.ShuffleWay.B15 + RandomBinary384[14]), (OriginalHTC.PassCode16 + OriginalHTC.PassWay16 + OriginalHTC.ShuffleWay.B16 + RandomBinary384[15]));

            // PassCodes wrap modulo 256, so 250 + 10 = 260 becomes 4.
            ReturnHTC.PassCode1 = (byte)((OriginalHTC.PassCode1 + RandomBinary384[16]) % 256);
            ReturnHTC.PassCode2 = (byte)((OriginalHTC.PassCode2 + RandomBinary384[17]) % 256);
            ReturnHTC.PassCode3 = (byte)((OriginalHTC.PassCode3 + RandomBinary384[18]) % 256);
            ReturnHTC.PassCode4 = (byte)((OriginalHTC.PassCode4 + RandomBinary384[19]) % 256);
            ReturnHTC.PassCode5 = (byte)((OriginalHTC.PassCode5 + RandomBinary384[20]) % 256);
            ReturnHTC.PassCode6 = (byte)((OriginalHTC.PassCode6 + RandomBinary384[21]) % 256);
            ReturnHTC.PassCode7 = (byte)((OriginalHTC.PassCode7 + RandomBinary384[22]) % 256);
            ReturnHTC.PassCode8 = (byte)((OriginalHTC.PassCode8 + RandomBinary384[23]) % 256);
            ReturnHTC.PassCode9 = (byte)((OriginalHTC.PassCode9 + RandomBinary384[24]) % 256);
            ReturnHTC.PassCode10 = (byte)((OriginalHTC.PassCode10 + RandomBinary384[25]) % 256);
            ReturnHTC.PassCode11 = (byte)((OriginalHTC.PassCode11 + RandomBinary384[26]) % 256);
            ReturnHTC.PassCode12 = (byte)((OriginalHTC.PassCode12 + RandomBinary384[27]) % 256);
            ReturnHTC.PassCode13 = (byte)((OriginalHTC.PassCode13 + RandomBinary384[28]) % 256);
            ReturnHTC.PassCode14 = (byte)((OriginalHTC.PassCode14 + RandomBinary384[29]) % 256);
            ReturnHTC.PassCode15 = (byte)((OriginalHTC.PassCode15 + RandomBinary384[30]) % 256);
            ReturnHTC.PassCode16 = (byte)((OriginalHTC.PassCode16 + RandomBinary384[31]) % 256);

            // PassWays are reduced modulo 12, so after the first rekey they lie in 0..11 whatever
            // the starting values (7 + 200 = 207 becomes 3). That keeps NewestCalBinary within its
            // 12 distinct step combinations.
            ReturnHTC.PassWay1 = (byte)((OriginalHTC.PassWay1 + RandomBinary384[32]) % 12);
            ReturnHTC.PassWay2 = (byte)((OriginalHTC.PassWay2 + RandomBinary384[33]) % 12);
            ReturnHTC.PassWay3 = (byte)((OriginalHTC.PassWay3 + RandomBinary384[34]) % 12);
            ReturnHTC.PassWay4 = (byte)((OriginalHTC.PassWay4 + RandomBinary384[35]) % 12);
            ReturnHTC.PassWay5 = (byte)((OriginalHTC.PassWay5 + RandomBinary384[36]) % 12);
            ReturnHTC.PassWay6 = (byte)((OriginalHTC.PassWay6 + RandomBinary384[37]) % 12);
            ReturnHTC.PassWay7 = (byte)((OriginalHTC.PassWay7 + RandomBinary384[38]) % 12);
            ReturnHTC.PassWay8 = (byte)((OriginalHTC.PassWay8 + RandomBinary384[39]) % 12);
            ReturnHTC.PassWay9 = (byte)((OriginalHTC.PassWay9 + RandomBinary384[40]) % 12);
            ReturnHTC.PassWay10 = (byte)((OriginalHTC.PassWay10 + RandomBinary384[41]) % 12);
            ReturnHTC.PassWay11 = (byte)((OriginalHTC.PassWay11 + RandomBinary384[42]) % 12);
            ReturnHTC.PassWay12 = (byte)((OriginalHTC.PassWay12 + RandomBinary384[43]) % 12);
            ReturnHTC.PassWay13 = (byte)((OriginalHTC.PassWay13 + RandomBinary384[44]) % 12);
            ReturnHTC.PassWay14 = (byte)((OriginalHTC.PassWay14 + RandomBinary384[45]) % 12);
            ReturnHTC.PassWay15 = (byte)((OriginalHTC.PassWay15 + RandomBinary384[46]) % 12);
            ReturnHTC.PassWay16 = (byte)((OriginalHTC.PassWay16 + RandomBinary384[47]) % 12);

            return ReturnHTC;
        }


        /// <summary>
        /// Encrypts TargetBinary in place, block by block, while advancing CBCData; Decrypt started
        /// from the same CBCData undoes it.
        /// </summary>
        public void Encrypt(ref byte[] TargetBinary)
        {
            int Count = 0;
            Binarys16 CalBinary = new Binarys16();
            byte[] Binary16 = new byte[16];

            // Runs over full blocks only, since Length / 16 - 1 is the last full block index. For
            // 37 bytes, blocks 0 and 1 cover bytes 0..31 and the rest goes to the tail step; an
            // array under 16 bytes skips the loop.
            while (Count <= TargetBinary.Length / 16 - 1)
            {
                // Binary16 keeps this block's plaintext so the rekey below can still use it after
                // TargetBinary has been overwritten.
                Binary16[0] = TargetBinary[Count * 16 + 0];
                Binary16[1] = TargetBinary[Count * 16 + 1];
                Binary16[2] = TargetBinary[Count * 16 + 2];
                Binary16[3] = TargetBinary[Count * 16 + 3];
                Binary16[4] = TargetBinary[Count * 16 + 4];
                Binary16[5] = TargetBinary[Count * 16 + 5];
                Binary16[6] = TargetBinary[Count * 16 + 6];
                Binary16[7] = TargetBinary[Count * 16 + 7];
                Binary16[8] = TargetBinary[Count * 16 + 8];
                Binary16[9] = TargetBinary[Count * 16 + 9];
                Binary16[10] = TargetBinary[Count * 16 + 10];
                Binary16[11] = TargetBinary[Count * 16 + 11];
                Binary16[12] = TargetBinary[Count * 16 + 12];
                Binary16[13] = TargetBinary[Count * 16 + 13];
                Binary16[14] = TargetBinary[Count * 16 + 14];
                Binary16[15] = TargetBinary[Count * 16 + 15];



                // Each byte first gets its own position's key pair, then BinaryShuffle with EnOrDe
                // false permutes the 16 results. Decrypt reverses both by shuffling with true
                // before applying the per-byte inverse.
                CalBinary = BinaryShuffle(false,
                    CBCData.ShuffleWay,
                    NewestCalBinary(false, CBCData.PassWay1, CBCData.PassCode1, Binary16[0]),
                    NewestCalBinary(false, CBCData.PassWay2, CBCData.PassCode2, Binary16[1]),
                    NewestCalBinary(false, CBCData.PassWay3, CBCData.PassCode3, Binary16[2]),
                    NewestCalBinary(false, CBCData.PassWay4, CBCData.PassCode4, Binary16[3]),
                    NewestCalBinary(false, CBCData.PassWay5, CBCData.PassCode5, Binary16[4]),
                    NewestCalBinary(false, CBCData.PassWay6, CBCData.PassCode6, Binary16[5]),
                    NewestCalBinary(false, CBCData.PassWay7, CBCData.PassCode7, Binary16[6]),
                    NewestCalBinary(false, CBCData.PassWay8, CBCData.PassCode8, Binary16[7]),
                    NewestCalBinary(false, CBCData.PassWay9, CBCData.PassCode9, Binary16[8]),
                    NewestCalBinary(false, CBCData.PassWay10, CBCData.PassCode10, Binary16[9]),
                    NewestCalBinary(false, CBCData.PassWay11, CBCData.PassCode11, Binary16[10]),
                    NewestCalBinary(false, CBCData.PassWay12, CBCData.PassCode12, Binary16[11]),
                    NewestCalBinary(false, CBCData.PassWay13, CBCData.PassCode13, Binary16[12]),
                    NewestCalBinary(false, CBCData.PassWay14, CBCData.PassCode14, Binary16[13]),
                    NewestCalBinary(false, CBCData.PassWay15, CBCData.PassCode15, Binary16[14]),
                    NewestCalBinary(false, CBCData.PassWay16, CBCData.PassCode16, Binary16[15])
                    );


                // The shuffled block replaces the plaintext in the same 16 positions.
                TargetBinary[Count * 16 + 0] = CalBinary.B1;
                TargetBinary[Count * 16 + 1] = CalBinary.B2;
                TargetBinary[Count * 16 + 2] = CalBinary.B3;
                TargetBinary[Count * 16 + 3] = CalBinary.B4;
                TargetBinary[Count * 16 + 4] = CalBinary.B5;
                TargetBinary[Count * 16 + 5] = CalBinary.B6;
                TargetBinary[Count * 16 + 6] = CalBinary.B7;
                TargetBinary[Count * 16 + 7] = CalBinary.B8;
                TargetBinary[Count * 16 + 8] = CalBinary.B9;
                TargetBinary[Count * 16 + 9] = CalBinary.B10;
                TargetBinary[Count * 16 + 10] = CalBinary.B11;
                TargetBinary[Count * 16 + 11] = CalBinary.B12;
                TargetBinary[Count * 16 + 12] = CalBinary.B13;
                TargetBinary[Count * 16 + 13] = CalBinary.B14;
                TargetBinary[Count * 16 + 14] = CalBinary.B15;
                TargetBinary[Count * 16 + 15] = CalBinary.B16;

                // Rekeys after blocks 0, 15, 30 and so on from that block's plaintext, so block 1
                // already uses the key derived from block 0. Decrypt recovers the same plaintext
                // and rekeys at the same counts, which keeps both keys in step; changing the
                // interval on one side alone breaks decryption.
                if (Count % 15 == 0)
                {
                    CBCData = CBCCal(Binary16, CBCData);
                }
                ExStep += 16;
                Count++;
                // Every 25000 blocks, i.e. every 400,000 bytes, the message loop runs so a window
                // on this thread stays responsive.
                if (Count % 25000 == 0)
                {
                    Application.DoEvents();
                }
            }

            // True when Length is not a multiple of 16, e.g. 37 / 16 = 2.3125 leaves a fraction.
            if ((double)TargetBinary.Length / 16 - Math.Truncate((double)TargetBinary.Length / 16) != 0)
            {
                // Tail bytes after the last full block get only the per-byte transform with key
                // slots 1, 2 and onward, with no shuffle and no rekey.
                if (Count * 16 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 0] = NewestCalBinary(false, CBCData.PassWay1, CBCData.PassCode1, TargetBinary[Count * 16 + 0]);
                    ExStep++;
                }
                if (Count * 16 + 1 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 1] = NewestCalBinary(false, CBCData.PassWay2, CBCData.PassCode2, TargetBinary[Count * 16 + 1]);
                    ExStep++;
                }
                if (Count * 16 + 2 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 2] = NewestCalBinary(false, CBCData.PassWay3, CBCData.PassCode3, TargetBinary[Count * 16 + 2]);
                    ExStep++;
                }
                if (Count * 16 + 3 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 3] = NewestCalBinary(false, CBCData.PassWay4, CBCData.PassCode4, TargetBinary[Count * 16 + 3]);
                    ExStep++;
                }
                if (Count * 16 + 4 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 4] = NewestCalBinary(false, CBCData.PassWay5, CBCData.PassCode5, TargetBinary[Count * 16 + 4]);
                    ExStep++;
                }
                if (Count * 16 + 5 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 5] = NewestCalBinary(false, CBCData.PassWay6, CBCData.PassCode6, TargetBinary[Count * 16 + 5]);
                    ExStep++;
                }
                if (Count * 16 + 6 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 6] = NewestCalBinary(false, CBCData.PassWay7, CBCData.PassCode7, TargetBinary[Count * 16 + 6]);
                    ExStep++;
                }
                if (Count * 16 + 7 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 7] = NewestCalBinary(false, CBCData.PassWay8, CBCData.PassCode8, TargetBinary[Count * 16 + 7]);
                    ExStep++;
                }
                if (Count * 16 + 8 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 8] = NewestCalBinary(false, CBCData.PassWay9, CBCData.PassCode9, TargetBinary[Count * 16 + 8]);
                    ExStep++;
                }
                if (Count * 16 + 9 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 9] = NewestCalBinary(false, CBCData.PassWay10, CBCData.PassCode10, TargetBinary[Count * 16 + 9]);
                    ExStep++;
                }
                if (Count * 16 + 10 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 10] = NewestCalBinary(false, CBCData.PassWay11, CBCData.PassCode11, TargetBinary[Count * 16 + 10]);
                    ExStep++;
                }
                if (Count * 16 + 11 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 11] = NewestCalBinary(false, CBCData.PassWay12, CBCData.PassCode12, TargetBinary[Count * 16 + 11]);
                    ExStep++;
                }
                if (Count * 16 + 12 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 12] = NewestCalBinary(false, CBCData.PassWay13, CBCData.PassCode13, TargetBinary[Count * 16 + 12]);
                    ExStep++;
                }
                if (Count * 16 + 13 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 13] = NewestCalBinary(false, CBCData.PassWay14, CBCData.PassCode14, TargetBinary[Count * 16 + 13]);
                    ExStep++;
                }
                if (Count * 16 + 14 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 14] = NewestCalBinary(false, CBCData.PassWay15, CBCData.PassCode15, TargetBinary[Count * 16 + 14]);
                    ExStep++;
                }
            }
        }


        /// <summary>
        /// Inverse of Encrypt, in place, starting from the CBCData that Encrypt started from and
        /// advancing it in the same way.
        /// </summary>
        public void Decrypt(ref byte[] TargetBinary)
        {
            long Count = 0;
            Binarys16 CalBinary = new Binarys16();

            while (Count <= TargetBinary.Length / 16 - 1)
            {
                // The shuffle is undone first, because Encrypt shuffled last.
                CalBinary = BinaryShuffle(true,
                    CBCData.ShuffleWay,
                    TargetBinary[Count * 16 + 0],
                    TargetBinary[Count * 16 + 1],
                    TargetBinary[Count * 16 + 2],
                    TargetBinary[Count * 16 + 3],
                    TargetBinary[Count * 16 + 4],
                    TargetBinary[Count * 16 + 5],
                    TargetBinary[Count * 16 + 6],
                    TargetBinary[Count * 16 + 7],
                    TargetBinary[Count * 16 + 8],
                    TargetBinary[Count * 16 + 9],
                    TargetBinary[Count * 16 + 10],
                    TargetBinary[Count * 16 + 11],
                    TargetBinary[Count * 16 + 12],
                    TargetBinary[Count * 16 + 13],
                    TargetBinary[Count * 16 + 14],
                    TargetBinary[Count * 16 + 15]
                    );


                // Applies the per-byte inverse with the key pair that position used in Encrypt;
                // the result is the plaintext.
                TargetBinary[Count * 16] = NewestCalBinary(true, CBCData.PassWay1, CBCData.PassCode1, CalBinary.B1);
                TargetBinary[Count * 16 + 1] = NewestCalBinary(true, CBCData.PassWay2, CBCData.PassCode2, CalBinary.B2);
                TargetBinary[Count * 16 + 2] = NewestCalBinary(true, CBCData.PassWay3, CBCData.PassCode3, CalBinary.B3);
                TargetBinary[Count * 16 + 3] = NewestCalBinary(true, CBCData.PassWay4, CBCData.PassCode4, CalBinary.B4);
                TargetBinary[Count * 16 + 4] = NewestCalBinary(true, CBCData.PassWay5, CBCData.PassCode5, CalBinary.B5);
                TargetBinary[Count * 16 + 5] = NewestCalBinary(true, CBCData.PassWay6, CBCData.PassCode6, CalBinary.B6);
                TargetBinary[Count * 16 + 6] = NewestCalBinary(true, CBCData.PassWay7, CBCData.PassCode7, CalBinary.B7);
                TargetBinary[Count * 16 + 7] = NewestCalBinary(true, CBCData.PassWay8, CBCData.PassCode8, CalBinary.B8);
                TargetBinary[Count * 16 + 8] = NewestCalBinary(true, CBCData.PassWay9, CBCData.PassCode9, CalBinary.B9);
                TargetBinary[Count * 16 + 9] = NewestCalBinary(true, CBCData.PassWay10, CBCData.PassCode10, CalBinary.B10);
                TargetBinary[Count * 16 + 10] = NewestCalBinary(true, CBCData.PassWay11, CBCData.PassCode11, CalBinary.B11);
                TargetBinary[Count * 16 + 11] = NewestCalBinary(true, CBCData.PassWay12, CBCData.PassCode12, CalBinary.B12);
                TargetBinary[Count * 16 + 12] = NewestCalBinary(true, CBCData.PassWay13, CBCData.PassCode13, CalBinary.B13);
                TargetBinary[Count * 16 + 13] = NewestCalBinary(true, CBCData.PassWay14, CBCData.PassCode14, CalBinary.B14);
                TargetBinary[Count * 16 + 14] = NewestCalBinary(true, CBCData.PassWay15, CBCData.PassCode15, CalBinary.B15);
                TargetBinary[Count * 16 + 15] = NewestCalBinary(true, CBCData.PassWay16, CBCData.PassCode16, CalBinary.B16);

                // Rekeys from the just-recovered plaintext at the same counts as Encrypt (0, 15,
                // 30, ...), so the next block is decrypted with the key Encrypt used for it.
                if (Count % 15 == 0)
                {
                    byte[] CBCKey = new byte[16];
                    CBCKey[0] = TargetBinary[Count * 16 + 0];
                    CBCKey[1] = TargetBinary[Count * 16 + 1];
                    CBCKey[2] = TargetBinary[Count * 16 + 2];
                    CBCKey[3] = TargetBinary[Count * 16 + 3];
                    CBCKey[4] = TargetBinary[Count * 16 + 4];
                    CBCKey[5] = TargetBinary[Count * 16 + 5];
                    CBCKey[6] = TargetBinary[Count * 16 + 6];
                    CBCKey[7] = TargetBinary[Count * 16 + 7];
                    CBCKey[8] = TargetBinary[Count * 16 + 8];
                    CBCKey[9] = TargetBinary[Count * 16 + 9];
                    CBCKey[10] = TargetBinary[Count * 16 + 10];
                    CBCKey[11] = TargetBinary[Count * 16 + 11];
                    CBCKey[12] = TargetBinary[Count * 16 + 12];
                    CBCKey[13] = TargetBinary[Count * 16 + 13];
                    CBCKey[14] = TargetBinary[Count * 16 + 14];
                    CBCKey[15] = TargetBinary[Count * 16 + 15];
                    CBCData = CBCCal(CBCKey, CBCData);
                }

                ExStep += 16;

                Count++;

                // Same 25000-block message pump as Encrypt.
                if (Count % 25000 == 0)
                {
                    Application.DoEvents();
                }
            }

            // Tail bytes mirror Encrypt's tail, getting only the per-byte inverse with no shuffle.
            if ((double)TargetBinary.Length / 16 - Math.Truncate((double)TargetBinary.Length / 16) != 0)
            {
                if (Count * 16 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 0] = NewestCalBinary(true, CBCData.PassWay1, CBCData.PassCode1, TargetBinary[Count * 16 + 0]);
                    ExStep++;
                }
                if (Count * 16 + 1 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 1] = NewestCalBinary(true, CBCData.PassWay2, CBCData.PassCode2, TargetBinary[Count * 16 + 1]);
                    ExStep++;
                }
                if (Count * 16 + 2 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 2] = NewestCalBinary(true, CBCData.PassWay3, CBCData.PassCode3, TargetBinary[Count * 16 + 2]);
                    ExStep++;
                }
                if (Count * 16 + 3 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 3] = NewestCalBinary(true, CBCData.PassWay4, CBCData.PassCode4, TargetBinary[Count * 16 + 3]);
                    ExStep++;
                }
                if (Count * 16 + 4 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 4] = NewestCalBinary(true, CBCData.PassWay5, CBCData.PassCode5, TargetBinary[Count * 16 + 4]);
                    ExStep++;
                }
                if (Count * 16 + 5 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 5] = NewestCalBinary(true, CBCData.PassWay6, CBCData.PassCode6, TargetBinary[Count * 16 + 5]);
                    ExStep++;
                }
                if (Count * 16 + 6 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 6] = NewestCalBinary(true, CBCData.PassWay7, CBCData.PassCode7, TargetBinary[Count * 16 + 6]);
                    ExStep++;
                }
                if (Count * 16 + 7 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 7] = NewestCalBinary(true, CBCData.PassWay8, CBCData.PassCode8, TargetBinary[Count * 16 + 7]);
                    ExStep++;
                }
                if (Count * 16 + 8 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 8] = NewestCalBinary(true, CBCData.PassWay9, CBCData.PassCode9, TargetBinary[Count * 16 + 8]);
                    ExStep++;
                }
                if (Count * 16 + 9 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 9] = NewestCalBinary(true, CBCData.PassWay10, CBCData.PassCode10, TargetBinary[Count * 16 + 9]);
                    ExStep++;
                }
                if (Count * 16 + 10 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 10] = NewestCalBinary(true, CBCData.PassWay11, CBCData.PassCode11, TargetBinary[Count * 16 + 10]);
                    ExStep++;
                }
                if (Count * 16 + 11 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 11] = NewestCalBinary(true, CBCData.PassWay12, CBCData.PassCode12, TargetBinary[Count * 16 + 11]);
                    ExStep++;
                }
                if (Count * 16 + 12 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 12] = NewestCalBinary(true, CBCData.PassWay13, CBCData.PassCode13, TargetBinary[Count * 16 + 12]);
                    ExStep++;
                }
                if (Count * 16 + 13 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 13] = NewestCalBinary(true, CBCData.PassWay14, CBCData.PassCode14, TargetBinary[Count * 16 + 13]);
                    ExStep++;
                }
                if (Count * 16 + 14 < TargetBinary.Length - 1)
                {
                    TargetBinary[Count * 16 + 14] = NewestCalBinary(true, CBCData.PassWay15, CBCData.PassCode15, TargetBinary[Count * 16 + 14]);
                    ExStep++;
                }
            }
        }


        /// <summary>
        /// Encrypts in place with the 128-byte key NewCBCData: a per-byte transform, a 128-byte
        /// shuffle and a 64-bit XOR, with a rekey every 80 blocks. A shorter tail gets the per-byte
        /// transform and a shuffle sized to its length.
        /// </summary>
        public void NewEncrypt(ref byte[] TargetBinary)
        {
            int y;
            int z;
            int Count = 0;
            byte[] Binary128 = new byte[128];
            byte[] TargetBinary128 = new byte[128];
            // Covers full 128-byte blocks only; 300 bytes give blocks 0 and 1 (bytes 0..255) and a
            // 44-byte tail.
            while (Count <= TargetBinary.Length / 128 - 1)
            {
                y = 0;
                // A fresh 128-byte buffer is needed each round because XORCalBinarys below
                // replaces Binary128 with an 8-byte array, which the per-byte loop could not index
                // past position 7.
                Binary128 = new byte[128];
                // TargetBinary128 keeps this block's plaintext for NewCBCCal.
                for (y = (Count * 128); y <= (Count * 128) + 127; y++)
                {
                    TargetBinary128[y - (Count * 128)] = TargetBinary[y];
                }

                // Position j inside the block uses PassWays[j] and PassCodes[j]; block 1, for
                // example, maps bytes 128..255 to slots 0..127.
                for (y = Count * 128; y <= (Count * 128) + 127; y++)
                {
                    Binary128[y - (Count * 128)] = NewestCalBinary(false, NewCBCData.PassWays[y - (Count * 128)], NewCBCData.PassCodes[y - (Count * 128)], TargetBinary[y]);
                }
                // Scatters the transformed bytes by ShuffleWay128 (EnOrDe false).
                Binary128 = BinaryShuffle128(false, NewCBCData.ShuffleWay128, Binary128);
                for (y = Count * 128; y <= (Count * 128) + 127; y++)
                {
                    TargetBinary[y] = Binary128[y - (Count * 128)];
                }
                // The block's first 8 bytes are read as one 64-bit word, XORed with XORBinary[0],
                // and written back in the same byte order; Binary128[y - z + 8] is the byte at
                // offset y minus the block start.
                y = (Count * 128);
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 8;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 16;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 24;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 32;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 40;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 48;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 56;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 64;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 72;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 80;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 88;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 96;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 104;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }

                y = (Count * 128) + 112;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                y = (Count * 128) + 120;
                z = (Count * 128) + 8;
                Binary128 = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, y), NewCBCData.XORBinary[0]);
                while (y < z)
                {
                    TargetBinary[y] = Binary128[y - z + 8];
                    y++;
                }
                // Rekeys after blocks 0, 80, 160 and so on, i.e. every 10,240 bytes, from the
                // saved plaintext, so block 1 already uses the key derived from block 0.
                if (Count % 80 == 0)
                {
                    NewCBCData = NewCBCCal(TargetBinary128, NewCBCData);
                }
                ExStep += 128;
                Count++;
                // Every 2000 blocks (256,000 bytes), the message loop runs.
                if (Count % 2000 == 0)
                {
                    Application.DoEvents();
                }
            }
            // For 300 bytes, x = 256 and LastBinaryLength = 44, so bytes 256..299 use key slots
            // 0..43.
            if (TargetBinary.Length % 128 != 0)
            {
                int x = TargetBinary.Length - TargetBinary.Length % 128;
                int LastBinaryLength = TargetBinary.Length % 128;
                for (y = x; y <= x + LastBinaryLength - 1; y++)
                {
                    TargetBinary[y] = NewestCalBinary(false, NewCBCData.PassWays[y - x], NewCBCData.PassCodes[y - x], TargetBinary[y]);
                }
                byte[] LastShuffleWay = new byte[LastBinaryLength];
                byte[] LastShuffleBinary = new byte[LastBinaryLength];
                for (y = x; y <= x + LastBinaryLength - 1; y++)
                {
                    LastShuffleBinary[y - x] = TargetBinary[y];
                }
                // The tail shuffle table comes from the first LastBinaryLength entries of
                // ShuffleWayOriginal through HowMuchCheckAny. BinaryShuffleAny then needs it to
                // hold positions 1..LastBinaryLength, since it indexes HowToShuffle[b] - 1.
                for (y = 0; y <= LastBinaryLength - 1; y++)
                {
                    LastShuffleWay[y] = NewCBCData.ShuffleWayOriginal[y];
                }
                LastShuffleWay = HowMuchCheckAny(LastShuffleWay);
                LastShuffleBinary = BinaryShuffleAny(false, LastShuffleWay, LastShuffleBinary);
                for (y = x; y <= x + LastBinaryLength - 1; y++)
                {
                    TargetBinary[y] = LastShuffleBinary[y - x];
                }
            }
        }
    }
}
