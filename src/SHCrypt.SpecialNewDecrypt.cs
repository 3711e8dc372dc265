/*
 * Undoes up to three keyed transforms on a byte buffer in place, using the phase settings from a
 * file header and the chaining state held in NewCBCData. Whole 128-byte blocks run in a fixed
 * order: an optional XOR of sixteen 8-byte words, an optional reorder with BinaryShuffle128, then
 * an optional per-byte NewestCalBinary. A trailing partial block gets the same steps, scaled to
 * its length. After a block is written back, NewCBCCal may replace NewCBCData from that block's
 * bytes, so each block depends on the state left by the blocks before it.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace SecretHolder
{
    public partial class SHCrypt
    {
        /// <summary>
        /// Rewrites TargetBinary in place for header phase PhaseNumF0 and returns the NewCBCData
        /// field after any updates. NewCBCData and WholeCounter are instance fields that this
        /// method reads and changes. Calls over successive buffers must therefore come in the same
        /// order and start from the same state the data was produced with, or the chained state and
        /// every later block will differ. StepNum is advanced by the total length handled.
        /// </summary>
        public NewHowToCrypt SpecialNewDecrypt(ref byte[] TargetBinary, EnFileHeaders EFH, int PhaseNumF0, ref long StepNum)
        {
            int z = 0;
            // Scratch block that holds each XOR result, then the 128-byte working copy that is
            // shuffled before the per-byte step.
            byte[] originalbyte = new byte[128];
            // Copy of a finished block, handed to NewCBCCal when the chaining state is refreshed.
            byte[] cbchasherdata = new byte[128];
            int k = 0;
            int l = 0;
            int Sum;

            // All four phase switches come from the header arrays at the same index. A CBCNum of 0
            // means the chaining state is never refreshed in this call.
            byte CBCNum = EFH.CBCNum[PhaseNumF0];
            bool CalDo = EFH.CalDo[PhaseNumF0];
            bool ShuffleDo = EFH.ShuffleDo[PhaseNumF0];
            bool XORDo = EFH.XORDo[PhaseNumF0];

            // Runs once per whole 128-byte block. For a 300-byte buffer, 300 / 128 - 1 = 1, so z
            // is 0 and 1, covering bytes 0..255, and the 44 leftover bytes go to the tail section
            // below. A buffer shorter than 128 bytes skips this loop entirely.
            for (z = 0; z <= TargetBinary.Length / 128 - 1; z++)
            {
                // Byte offset of the current block within the buffer.
                Sum = z * 128;
                if (XORDo)
                {
                    // Taken when the header sets XORError; in that case the tail section later
                    // applies no XOR at all.
                    if (EFH.XORError)
                    {
                        // Each word reads 8 bytes at k as a UInt64 and XORs it with an XORBinary
                        // entry, while k..l bounds the bytes written back from the result.
                        k = Sum;
                        l = Sum + 8 - 1;
                        // With XOR0Mode set, every word uses XORBinary[0]; otherwise word i of the
                        // block uses XORBinary[i], so one block uses entries 0 to 15.
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[0]);
                        // The index k - l + 8 - 1 maps the write range onto the result bytes; for
                        // k = Sum..Sum+7 with l = Sum+7 it gives 0..7.
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];
                        k = Sum + 8;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[1]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 16;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[2]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 24;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[3]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 32;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[4]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 40;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[5]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 48;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[6]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 56;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[7]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 64;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[8]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 72;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[9]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 80;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[10]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 88;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[11]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 96;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[12]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 104;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[13]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 112;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[14]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 120;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[15]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        // Reset to a 128-byte array because the copy loop below fills indexes
                        // 0..127 of it.
                        originalbyte = new byte[128];
                    }
                    else
                    {
                        // Same sixteen-word XOR, but here each write range ends 8 bytes after its
                        // start, so bytes Sum..Sum+127 are all rewritten in turn.
                        k = Sum;
                        l = Sum + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[0]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];
                        k = Sum + 8;
                        l = Sum + 16 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[1]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 16;
                        l = Sum + 24 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[2]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 24;
                        l = Sum + 32 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[3]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 32;
                        l = Sum + 40 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[4]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 40;
                        l = Sum + 48 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[5]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 48;
                        l = Sum + 56 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[6]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 56;
                        l = Sum + 64 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[7]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 64;
                        l = Sum + 72 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[8]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 72;
                        l = Sum + 80 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[9]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 80;
                        l = Sum + 88 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[10]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 88;
                        l = Sum + 96 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[11]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 96;
                        l = Sum + 104 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[12]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 104;
                        l = Sum + 112 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[13]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 112;
                        l = Sum + 120 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[14]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        k = Sum + 120;
                        l = Sum + 128 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), EFH.XOR0Mode ? NewCBCData.XORBinary[0] : NewCBCData.XORBinary[15]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];

                        originalbyte = new byte[128];
                    }
                }
                // Copies the block, after any XOR, into the working array so it can be reordered
                // as one unit.
                Sum = z * 128;
                k = Sum;
                for (; k <= Sum + 127; k++)
                {
                    originalbyte[k - Sum] = TargetBinary[k];
                }
                // BinaryShuffle128 is called with the flag true and the 128-entry order
                // NewCBCData.ShuffleWay128, and its result replaces the working copy.
                if (ShuffleDo)
                {
                    originalbyte = BinaryShuffle128(true, NewCBCData.ShuffleWay128, originalbyte);
                }

                // Byte position i of every block uses its own PassWays[i] and PassCodes[i]. When
                // CalDo is false, the shuffled bytes are written back unchanged.
                k = Sum;
                for (; k <= Sum + 127; k++)
                {
                    TargetBinary[k] = CalDo ? NewestCalBinary(true, NewCBCData.PassWays[k - Sum], NewCBCData.PassCodes[k - Sum], originalbyte[k - Sum]) : originalbyte[k - Sum];
                }

                // The && keeps the modulo from running when CBCNum is 0. WholeCounter is a field
                // that keeps counting across calls, and it is tested before the increment below.
                // With CBCNum 4, the state is refreshed on blocks where the counter is 0, 4, 8 and
                // so on.
                if (CBCNum != 0 && WholeCounter % CBCNum == 0)
                {
                    // Takes the block as just written back, so this block was processed with the
                    // old state and only later blocks see the new one.
                    k = Sum;
                    for (; k <= Sum + 127; k++)
                    {
                        cbchasherdata[k - Sum] = TargetBinary[k];
                    }
                    // NewCBCCal also receives the previous state, and its result replaces
                    // NewCBCData. The XOR entries, shuffle order and per-byte codes of the
                    // following blocks then come from the new state.
                    NewCBCData = NewCBCCal(cbchasherdata, NewCBCData);

                }
                // ExStep and StepNum advance by one block; WholeCounter drives the refresh test
                // above.
                ExStep += 128;
                WholeCounter += 1;
                StepNum += 128;
                // Every 2000 blocks (256,000 bytes), pending window messages are processed so the
                // UI keeps responding during long buffers.
                if ((z + 1) % 2000 == 0)
                {
                    Application.DoEvents();
                }
            }
            // Handles a tail of 1 to 127 bytes that did not fill a block; no chaining refresh is
            // done for it.
            if (TargetBinary.Length % 128 != 0)
            {
                // For a 300-byte buffer, Remainder is 44 and Start is 256.
                int Start = TargetBinary.Length - TargetBinary.Length % 128;
                int Remainder = TargetBinary.Length % 128;
                // Only whole 8-byte words of the tail are XORed, and only when XORError is not
                // set. XOR0Mode is not consulted here.
                if (XORDo && !EFH.XORError)
                {
                    int CS = Start;
                    int j = 0;
                    // Continues while at least 8 bytes remain. With Remainder 44 it handles five
                    // words (CS 256, 264, 272, 280, 288, entries 0 to 4), and the last 4 bytes are
                    // left as they are.
                    while (Start + Remainder - CS >= 8)
                    {
                        k = CS;
                        l = CS + 8 - 1;
                        originalbyte = XORCalBinarys(BitConverter.ToUInt64(TargetBinary, k), NewCBCData.XORBinary[j]);
                        for (; k <= l; k++)
                            TargetBinary[k] = originalbyte[k - l + 8 - 1];
                        CS += 8;
                        j++;
                    }
                }

                // The tail cannot use the 128-entry order, so a shorter order is built for it.
                if (ShuffleDo)
                {
                    byte[] NewShuffleWay = new byte[Remainder];
                    byte[] OriginalData = new byte[Remainder];

                    k = Start;
                    for (; k <= Start + Remainder - 1; k++)
                    {
                        OriginalData[k - Start] = TargetBinary[k];
                    }

                    k = 0;
                    for (; k <= Remainder - 1; k++)
                    {
                        // Takes the first Remainder entries of ShuffleWayOriginal; the result of
                        // HowMuchCheckAny on them is the order passed to BinaryShuffleAny for the
                        // tail bytes.
                        NewShuffleWay[k] = NewCBCData.ShuffleWayOriginal[k];
                    }
                    NewShuffleWay = HowMuchCheckAny(NewShuffleWay);
                    OriginalData = BinaryShuffleAny(true, NewShuffleWay, OriginalData);

                    k = Start;
                    for (; k <= Start + Remainder - 1; k++)
                    {
                        TargetBinary[k] = OriginalData[k - Start];
                    }
                }
                // Per-byte step for the tail, using positions 0..Remainder-1 of PassWays and
                // PassCodes, just as a full block uses 0..127.
                if (CalDo)
                {
                    k = Start;
                    for (; k <= Start + Remainder - 1; k++)
                    {
                        TargetBinary[k] = NewestCalBinary(true, NewCBCData.PassWays[k - Start], NewCBCData.PassCodes[k - Start], TargetBinary[k]);
                        // Here ExStep grows by one per tail byte, and only when CalDo is set,
                        // while the block loop adds 128 whatever steps ran.
                        ExStep += 1;
                    }
                }
                // StepNum counts the tail whatever steps ran, so after the call it has grown by
                // the full buffer length.
                StepNum += TargetBinary.Length % 128;
            }
            // Returns the field itself, which reflects any NewCBCCal refreshes made during this
            // call.
            return NewCBCData;
        }
    }
}
