/*
 * Transforms byte arrays in place, 128 bytes at a time. SpecialNewEncrypt applies three steps in
 * this order: a per-byte step (NewestCalBinary), a 128-byte shuffle (BinaryShuffle128) and an XOR
 * over 8-byte words (XORCalBinarys). NewDecrypt always runs the matching steps in reverse order,
 * with the direction flag set to true. Both methods take their keys from the shared NewCBCData
 * field and now and then replace it through NewCBCCal, which is given a plaintext block, so the
 * keys change as the data moves forward. Bytes after the last full block get a separate path whose
 * shuffle key is ShuffleWayOriginal cut to the remainder length, and both methods add their
 * progress to the ExStep field.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;

namespace SecretHolder
{
    public partial class SHCrypt
    {
        /// <summary>
        /// Undoes the block transform in place on TargetBinary, one 128-byte block at a time: an
        /// XOR with NewCBCData.XORBinary[0], then BinaryShuffle128, then NewestCalBinary, with true
        /// as the direction flag. NewCBCData is replaced while the method runs, so a call leaves
        /// the shared state moved on. An array shorter than 128 bytes skips the block loop and goes
        /// straight to the remainder path, and an empty array is left untouched.
        /// </summary>
        public void NewDecrypt(ref byte[] TargetBinary)
        {
            int i = 0;
            byte[] ReturnedBinary = new byte[128];
            // FixedBinary is reused for every block as the 128-byte input to NewCBCCal.
            byte[] FixedBinary = new byte[128];
            int j = 0;
            int k = 0;
            int x;

            #region "For 128"

            #region "Fixed Binary Encrypt"

            // The bound Length / 128 - 1 counts only full blocks. For example, 300 bytes gives i =
            // 0 and 1, covering bytes 0..255, and leaves 44 bytes for the remainder path.
            for (i = 0; i <= TargetBinary.Length / 128 - 1; i++)
            {
                // x is the offset of block i, and 8-byte word n of the block starts at x + n * 8.
                x = i * 128;

                // For the first word, j runs from x to k - 1, and j - k + 8 maps those positions
                // to indexes 0..7 of the array that XORCalBinarys returns, so the XORed bytes
                // replace the originals. BitConverter.ToUInt64 reads the eight bytes in the
                // machine's byte order.
                j = x + 0 * 8;
                k = j + 8;
                // Every word in this region is combined with the same key, XORBinary[0].
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 1 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 2 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 3 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 4 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 5 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 6 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 7 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 8 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 9 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 10 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 11 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 12 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 13 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 14 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];

                j = x + 15 * 8;
                k = x + 8;
                ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[0]);
                for (; j < k; j++)
                    TargetBinary[j] = ReturnedBinary[j - k + 8];
            #endregion

                #region "Shuffle 128"

                // A fresh 128-byte buffer is taken because ReturnedBinary still holds whatever
                // XORCalBinarys last returned.
                ReturnedBinary = new byte[128];
                x = i * 128;
                // The block is copied out so the shuffle can work on it as one array. The shuffle
                // has to come before the per-byte step, because encryption ran the per-byte step
                // first and the shuffle second.
                for (j = x; j <= x + 127; j++)
                    ReturnedBinary[j - x] = TargetBinary[j];
                // The true flag pairs with the false that SpecialNewEncrypt passes with the same
                // ShuffleWay128.
                ReturnedBinary = BinaryShuffle128(true, NewCBCData.ShuffleWay128, ReturnedBinary);
                // PassWays and PassCodes are indexed by position within the block (0..127), so
                // every block uses the same 128 per-position keys until NewCBCCal replaces them.
                for (j = x; j <= x + 127; j++)
                    TargetBinary[j] = NewestCalBinary(true, NewCBCData.PassWays[j - x], NewCBCData.PassCodes[j - x], ReturnedBinary[j - x]);

                #endregion

                // Runs on blocks 0, 80, 160 and so on. Block 0 always triggers it, so NewCBCData
                // has already changed before the second block is processed.
                if (i % 80 == 0)
                {
                    // The block is copied into FixedBinary after the per-byte step, so NewCBCCal
                    // is given the recovered plaintext, the same kind of input SpecialNewEncrypt
                    // gives it.
                    for (j = x; j <= x + 127; j++)
                        FixedBinary[j - x] = TargetBinary[j];
                    NewCBCData = NewCBCCal(FixedBinary, NewCBCData);
                }

                // ExStep is a running byte count shared with the rest of the class. It goes up by
                // 128 per block here and by one per byte in the remainder path.
                ExStep += 128;
                // Every 2000th block, that is every 256,000 bytes, hands control to the Windows
                // Forms message loop so the UI keeps responding. Other UI handlers can therefore
                // run while this method is only part way through the array.
                if ((i + 1) % 2000 == 0)
                    Application.DoEvents();
            }

            #endregion

            #region "128المینڌ"

            // Handles the bytes after the last full block, which the block loop never reaches.
            if (TargetBinary.Length % 128 != 0)
            {
                // DevMod is where the remainder starts and DevModCounter is its length; for 300
                // bytes, DevMod = 256 and DevModCounter = 44.
                int DevMod = TargetBinary.Length - TargetBinary.Length % 128;
                int DevModCounter = TargetBinary.Length % 128;
                byte[] ShuffleKeyed = new byte[DevModCounter];
                byte[] BinaryToInsert = new byte[DevModCounter];
                for (j = DevMod; j <= DevMod + DevModCounter - 1; j++)
                    BinaryToInsert[j - DevMod] = TargetBinary[j];
                // The remainder's shuffle key is the first DevModCounter bytes of
                // ShuffleWayOriginal, passed through HowMuchCheckAny. SpecialNewEncrypt builds its
                // key the same way, so both sides shuffle with the same key.
                for (j = 0; j <= DevModCounter - 1; j++)
                    ShuffleKeyed[j] = NewCBCData.ShuffleWayOriginal[j];
                ShuffleKeyed = HowMuchCheckAny(ShuffleKeyed);
                BinaryToInsert = BinaryShuffleAny(true, ShuffleKeyed, BinaryToInsert);
                for (j = DevMod; j <= DevMod + DevModCounter - 1; j++)
                    TargetBinary[j] = BinaryToInsert[j - DevMod];
                // The per-byte step uses PassWays and PassCodes at offsets 0..DevModCounter-1, the
                // same offsets SpecialNewEncrypt used for these bytes.
                for (j = DevMod; j <= DevMod + DevModCounter - 1; j++)
                {
                    TargetBinary[j] = NewestCalBinary(true, NewCBCData.PassWays[j - DevMod], NewCBCData.PassCodes[j - DevMod], TargetBinary[j]);
                    ExStep += 1;
                }

            }

            #endregion

        }

        /// <summary>
        /// Applies the forward transform in place for phase PhaseNumF0 and returns the NewCBCData
        /// state it leaves behind. The per-phase flags in EFH decide which of the per-byte step,
        /// the shuffle and the XOR run, and CBCNum sets how many blocks pass between key refreshes.
        /// StepNum is advanced by reference alongside ExStep. The shared WholeCounter goes up once
        /// per full block and is never reset here, so its count carries over from one call to the
        /// next.
        /// </summary>
        public NewHowToCrypt SpecialNewEncrypt(ref byte[] TargetBinary, EnFileHeaders EFH, int PhaseNumF0, ref long StepNum)
        {
            int i = 0;
            int j = 0;
            int k = 0;
            byte[] ReturnedBinary = new byte[128];
            byte[] FixedBinary = new byte[128];
            int x;


            // The four settings are read once from the arrays at PhaseNumF0, which must be a valid
            // index into each of them.
            byte byCBCNum = EFH.CBCNum[PhaseNumF0];
            bool bCalDo = EFH.CalDo[PhaseNumF0];
            bool bShuffleDo = EFH.ShuffleDo[PhaseNumF0];
            bool bXORDo = EFH.XORDo[PhaseNumF0];



            #region "For 128"

            for (i = 0; i <= TargetBinary.Length / 128 - 1; i++)
            {
                ReturnedBinary = new byte[128];
                x = i * 128;

                // FixedBinary keeps the input block exactly as it came in. The steps below
                // overwrite TargetBinary, and the NewCBCCal refresh at the end of the iteration
                // needs this plaintext.
                for (j = x; j <= x + 127; j++)
                    FixedBinary[j - x] = TargetBinary[j];
                // When bCalDo is off, the bytes pass through unchanged, so the shuffle below still
                // sees the whole block.
                for (j = x; j <= x + 127; j++)
                    ReturnedBinary[j - x] = bCalDo ? NewestCalBinary(false, NewCBCData.PassWays[j - x], NewCBCData.PassCodes[j - x], TargetBinary[j]) : TargetBinary[j];
                // false selects the forward direction; the decrypt paths pass true with the same
                // ShuffleWay128.
                if (bShuffleDo) ReturnedBinary = BinaryShuffle128(false, NewCBCData.ShuffleWay128, ReturnedBinary);
                // The block has to be copied back before the XOR, because the XOR reads its words
                // straight from TargetBinary.
                for (j = x; j <= x + 127; j++)
                    TargetBinary[j] = ReturnedBinary[j - x];

                #region "Fixed Binary Encrypt"
                // Word n of the 16 words is XORed with XORBinary[n], or every word uses
                // XORBinary[0] when EFH.XOR0Mode is set.
                if (bXORDo)
                {
                    // EFH.XORError chooses the Error Phase sequence instead of the Right Phase. It
                    // also switches off the remainder XOR further down.
                    if (EFH.XORError)
                    {

                        #region "Error Phase"

                        j = x + 0 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[0]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 1 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[1]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 2 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[2]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 3 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[3]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 4 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[4]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 5 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[5]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 6 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[6]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 7 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[7]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 8 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[8]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 9 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[9]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 10 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[10]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 11 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[11]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 12 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[12]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 13 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[13]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 14 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[14]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 15 * 8;
                        k = x + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[15]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        #endregion
                    }
                    else
                    {
                        #region "Right Phase"

                        // In the Right Phase each word runs from j to j + 8, so word n covers
                        // bytes x + 8n through x + 8n + 7.
                        j = x + 0 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[0]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        // Word 1 covers bytes x + 8 to x + 15 and uses XORBinary[1] unless
                        // XOR0Mode is set.
                        j = x + 1 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[1]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        // Word 2 covers bytes x + 16 to x + 23 and uses XORBinary[2], and the
                        // pattern carries on in the same way through word 15.
                        j = x + 2 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[2]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 3 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[3]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 4 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[4]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 5 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[5]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 6 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[6]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 7 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[7]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 8 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[8]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 9 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[9]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 10 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[10]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 11 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[11]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 12 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[12]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 13 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[13]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        j = x + 14 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[14]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        // The last word, bytes x + 120 to x + 127, ends exactly at the block
                        // boundary.
                        j = x + 15 * 8;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[15]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];

                        #endregion
                    }
                }
                #endregion

                // A byCBCNum of 0 turns the refresh off, and it is tested first so the modulo
                // never divides by zero. With byCBCNum = 4, the refresh runs when WholeCounter is
                // 0, 4, 8 and so on, counting on from any earlier calls.
                if (byCBCNum != 0 && WholeCounter % byCBCNum == 0)
                    NewCBCData = NewCBCCal(FixedBinary, NewCBCData);

                ExStep += 128;
                StepNum += 128;
                // WholeCounter is increased after the refresh check, so a block whose counter
                // value is a multiple of byCBCNum triggers the refresh itself.
                WholeCounter++;
            }

            #endregion

            #region "128المینڌ"

            // Handles the bytes after the last full block, which the block loop never touches.
            if (TargetBinary.Length % 128 != 0)
            {
                // For 300 bytes, DevMod = 256 and DevModCounter = 44.
                int DevMod = TargetBinary.Length - TargetBinary.Length % 128;
                int DevModCounter = TargetBinary.Length % 128;

                // The remainder goes through the same steps in the same order as full blocks:
                // per-byte step, then shuffle, then XOR.
                if (bCalDo)
                {
                    for (j = DevMod; j <= DevMod + DevModCounter - 1; j++)
                        TargetBinary[j] = NewestCalBinary(false, NewCBCData.PassWays[j - DevMod], NewCBCData.PassCodes[j - DevMod], TargetBinary[j]);
                }

                if (bShuffleDo)
                {
                    // The key is the first DevModCounter bytes of ShuffleWayOriginal after
                    // HowMuchCheckAny, so its length matches the remainder.
                    byte[] ShuffleKeyed = new byte[DevModCounter];
                    byte[] BinaryToInsert = new byte[DevModCounter];
                    for (j = DevMod; j <= DevMod + DevModCounter - 1; j++)
                        BinaryToInsert[j - DevMod] = TargetBinary[j];
                    for (j = 0; j <= DevModCounter - 1; j++)
                        ShuffleKeyed[j] = NewCBCData.ShuffleWayOriginal[j];
                    ShuffleKeyed = HowMuchCheckAny(ShuffleKeyed);
                    BinaryToInsert = BinaryShuffleAny(false, ShuffleKeyed, BinaryToInsert);
                    for (j = DevMod; j <= DevMod + DevModCounter - 1; j++)
                        TargetBinary[j] = BinaryToInsert[j - DevMod];
                }

                // Only whole 8-byte words are XORed. For a 44-byte remainder starting at 256, the
                // words at 256, 264, 272, 280 and 288 use XORBinary[0] to XORBinary[4], and bytes
                // 296..299 are left as they are.
                if (bXORDo && !EFH.XORError)
                {
                    int TempKey1 = DevMod;
                    int LoopCal = 0;

                    // The condition counts the remainder bytes still left from TempKey1. The loop
                    // stops once fewer than eight remain, which keeps ToUInt64 inside the array.
                    while (DevMod + DevModCounter - TempKey1 >= 8)
                    {
                        j = TempKey1 + 0;
                        k = j + 8;
                        ReturnedBinary = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, j), NewCBCData.XORBinary[LoopCal]);
                        for (; j < k; j++)
                            TargetBinary[j] = ReturnedBinary[j - k + 8];
                        TempKey1 += 8;
                        LoopCal += 1;
                    }
                }

            }

            #endregion

            // Returns the current NewCBCData, including any refreshes made during this call.
            return NewCBCData;

        }
    }
}
