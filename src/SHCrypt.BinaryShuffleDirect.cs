/*
 * Rearranges sixteen elements, passed as eight two-element Binarys2 values, into one new
 * Binarys16, using HowToShuffle as a table of sixteen position numbers from 1 to 16. The inputs
 * are always read in one fixed order: Binarys1.B1, Binarys1.B2, Binarys2.B1 and so on up to
 * Binarys8.B2. So input position k is Binarys((k+1)/2), using integer division, with B1 for odd k
 * and B2 for even k. With EnOrDe false, input position k is written into the output slot that
 * HowToShuffle.Bk names. With EnOrDe true, output slot k is read from the input position that
 * HowToShuffle.Bk names. When the table holds each of 1 to 16 exactly once, the two modes undo
 * each other, and the result depends only on the arguments because no state is kept between calls.
 */
using System;

namespace SecretHolder
{
    public partial class SHCrypt
    {
        //Shuffling Routine
        public Binarys16 BinaryShuffleDirect(Boolean EnOrDe, Binarys16 HowToShuffle, Binarys2 Binarys1, Binarys2 Binarys2, Binarys2 Binarys3, Binarys2 Binarys4, Binarys2 Binarys5, Binarys2 Binarys6, Binarys2 Binarys7, Binarys2 Binarys8)
        {
            // A slot gets a value only when some table entry selects it. In the false mode, a slot
            // that no entry names keeps whatever value a new Binarys16 starts with. In the true
            // mode, a slot whose own table entry lies outside 1 to 16 keeps that initial value
            // too. Out-of-range entries are not rejected or reported; each chain below simply
            // matches none of its sixteen constants and moves on.
            Binarys16 ShuffledBinarys = new Binarys16();
            // EnOrDe picks the direction. False scatters: each input position is pushed to the
            // slot its table entry names, so output[HowToShuffle.Bk] = input k. True gathers: each
            // output slot pulls from the position its table entry names, so output k =
            // input[HowToShuffle.Bk]. Example with HowToShuffle.B1 = 5: false puts Binarys1.B1
            // into slot B5, while true puts Binarys3.B1 into slot B1. The two mappings are inverse
            // permutations, so a round trip needs the same table with the flag flipped.
            if (EnOrDe == false)
            {
                //First Pair [First Binary Part]
                //Decide the Where to Goto 
                if (HowToShuffle.B1 == 1)
                {
                    // Input position 1 is Binarys1.B1, and HowToShuffle.B1 names the slot it goes
                    // to. Only one branch of the chain can match, so this element lands in at most
                    // one slot. If HowToShuffle.B1 is 0, above 16 or otherwise matches none of the
                    // constants, Binarys1.B1 is left out of the result altogether. Example:
                    // HowToShuffle.B1 = 1 keeps it in place in slot B1.
                    ShuffledBinarys.B1 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 2)
                {
                    ShuffledBinarys.B2 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 3)
                {
                    ShuffledBinarys.B3 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 4)
                {
                    ShuffledBinarys.B4 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 5)
                {
                    ShuffledBinarys.B5 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 6)
                {
                    ShuffledBinarys.B6 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 7)
                {
                    ShuffledBinarys.B7 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 8)
                {
                    ShuffledBinarys.B8 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 9)
                {
                    ShuffledBinarys.B9 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 10)
                {
                    // Table value 10 moves the first input element into the second half of the
                    // output. Nothing in this mode keeps an element near where it started, so any
                    // of the sixteen slots can receive it.
                    ShuffledBinarys.B10 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 11)
                {
                    ShuffledBinarys.B11 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 12)
                {
                    ShuffledBinarys.B12 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 13)
                {
                    ShuffledBinarys.B13 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 14)
                {
                    ShuffledBinarys.B14 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 15)
                {
                    ShuffledBinarys.B15 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 16)
                {
                    // Slot B16 is the last destination. Example: with every entry mapping to
                    // itself except B1 = 16 and B16 = 1, this line sends Binarys1.B1 to the end.
                    // The B16 block near the bottom then sends Binarys8.B2 to slot B1, so only the
                    // two outer elements swap.
                    ShuffledBinarys.B16 = Binarys1.B1;
                }

                //Second Pair [Second Binary Part]
                //Decide the Where to Goto Here
                if (HowToShuffle.B2 == 1)
                {
                    // Input position 2 is Binarys1.B2, the second half of the first pair, and
                    // HowToShuffle.B2 names its destination. These blocks run in input order. If
                    // HowToShuffle.B2 equals HowToShuffle.B1, this assignment overwrites the value
                    // the previous chain placed, and some other slot receives nothing. Example: B1
                    // = 3 and B2 = 3 leave slot B3 holding Binarys1.B2, with Binarys1.B1 lost.
                    ShuffledBinarys.B1 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 2)
                {
                    ShuffledBinarys.B2 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 3)
                {
                    ShuffledBinarys.B3 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 4)
                {
                    ShuffledBinarys.B4 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 5)
                {
                    ShuffledBinarys.B5 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 6)
                {
                    ShuffledBinarys.B6 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 7)
                {
                    ShuffledBinarys.B7 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 8)
                {
                    ShuffledBinarys.B8 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 9)
                {
                    ShuffledBinarys.B9 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 10)
                {
                    ShuffledBinarys.B10 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 11)
                {
                    ShuffledBinarys.B11 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 12)
                {
                    ShuffledBinarys.B12 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 13)
                {
                    ShuffledBinarys.B13 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 14)
                {
                    ShuffledBinarys.B14 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 15)
                {
                    ShuffledBinarys.B15 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 16)
                {
                    ShuffledBinarys.B16 = Binarys1.B2;
                }

                // Position 3, Binarys2.B1, is routed by HowToShuffle.B3. The pair and half come
                // from the rule position k → Binarys((k+1)/2), with B1 when k is odd: (3+1)/2 = 2
                // and 3 is odd, so this is Binarys2.B1. The true branch uses the same position
                // order when it looks up a source, and that shared order is what lets the two
                // modes cancel.
                if (HowToShuffle.B3 == 1)
                {
                    ShuffledBinarys.B1 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 2)
                {
                    ShuffledBinarys.B2 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 3)
                {
                    ShuffledBinarys.B3 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 4)
                {
                    ShuffledBinarys.B4 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 5)
                {
                    ShuffledBinarys.B5 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 6)
                {
                    ShuffledBinarys.B6 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 7)
                {
                    ShuffledBinarys.B7 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 8)
                {
                    ShuffledBinarys.B8 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 9)
                {
                    ShuffledBinarys.B9 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 10)
                {
                    ShuffledBinarys.B10 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 11)
                {
                    ShuffledBinarys.B11 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 12)
                {
                    ShuffledBinarys.B12 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 13)
                {
                    ShuffledBinarys.B13 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 14)
                {
                    ShuffledBinarys.B14 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 15)
                {
                    ShuffledBinarys.B15 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 16)
                {
                    ShuffledBinarys.B16 = Binarys2.B1;
                }

                // Position 4 is Binarys2.B2, with its destination in HowToShuffle.B4. Example with
                // the reversing table Bk = 17 − k: B4 = 13, so Binarys2.B2 goes to slot B13. With
                // the same table, the true branch would fill slot B4 from position 13, which is
                // Binarys7.B1.
                if (HowToShuffle.B4 == 1)
                {
                    ShuffledBinarys.B1 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 2)
                {
                    ShuffledBinarys.B2 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 3)
                {
                    ShuffledBinarys.B3 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 4)
                {
                    ShuffledBinarys.B4 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 5)
                {
                    ShuffledBinarys.B5 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 6)
                {
                    ShuffledBinarys.B6 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 7)
                {
                    ShuffledBinarys.B7 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 8)
                {
                    ShuffledBinarys.B8 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 9)
                {
                    ShuffledBinarys.B9 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 10)
                {
                    ShuffledBinarys.B10 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 11)
                {
                    ShuffledBinarys.B11 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 12)
                {
                    ShuffledBinarys.B12 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 13)
                {
                    ShuffledBinarys.B13 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 14)
                {
                    ShuffledBinarys.B14 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 15)
                {
                    ShuffledBinarys.B15 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 16)
                {
                    ShuffledBinarys.B16 = Binarys2.B2;
                }

                // Position 5, Binarys3.B1, goes to the slot HowToShuffle.B5 names. Example with a
                // table that swaps the halves of each pair (1↔2, 3↔4, …, 15↔16): B5 = 6, so this
                // element goes to slot B6. Pairs keep their order while their two halves trade
                // places.
                if (HowToShuffle.B5 == 1)
                {
                    ShuffledBinarys.B1 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 2)
                {
                    ShuffledBinarys.B2 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 3)
                {
                    ShuffledBinarys.B3 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 4)
                {
                    ShuffledBinarys.B4 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 5)
                {
                    ShuffledBinarys.B5 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 6)
                {
                    ShuffledBinarys.B6 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 7)
                {
                    ShuffledBinarys.B7 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 8)
                {
                    ShuffledBinarys.B8 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 9)
                {
                    ShuffledBinarys.B9 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 10)
                {
                    ShuffledBinarys.B10 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 11)
                {
                    ShuffledBinarys.B11 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 12)
                {
                    ShuffledBinarys.B12 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 13)
                {
                    ShuffledBinarys.B13 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 14)
                {
                    ShuffledBinarys.B14 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 15)
                {
                    ShuffledBinarys.B15 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 16)
                {
                    ShuffledBinarys.B16 = Binarys3.B1;
                }

                // Position 6, Binarys3.B2, is routed by HowToShuffle.B6. Each chain is a strict
                // if/else-if over sixteen different constants, so at most one assignment runs and
                // the order of the branches does not change the outcome. Dropping a branch would
                // make that table value skip the element without any error.
                if (HowToShuffle.B6 == 1)
                {
                    ShuffledBinarys.B1 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 2)
                {
                    ShuffledBinarys.B2 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 3)
                {
                    ShuffledBinarys.B3 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 4)
                {
                    ShuffledBinarys.B4 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 5)
                {
                    ShuffledBinarys.B5 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 6)
                {
                    ShuffledBinarys.B6 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 7)
                {
                    ShuffledBinarys.B7 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 8)
                {
                    ShuffledBinarys.B8 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 9)
                {
                    ShuffledBinarys.B9 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 10)
                {
                    ShuffledBinarys.B10 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 11)
                {
                    ShuffledBinarys.B11 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 12)
                {
                    ShuffledBinarys.B12 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 13)
                {
                    ShuffledBinarys.B13 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 14)
                {
                    ShuffledBinarys.B14 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 15)
                {
                    ShuffledBinarys.B15 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 16)
                {
                    ShuffledBinarys.B16 = Binarys3.B2;
                }

                // Position 7, Binarys4.B1, is routed by HowToShuffle.B7. Example with the
                // rotate-by-one table Bk = k mod 16 + 1: B7 = 8, so this element moves one slot
                // towards the back. Position 16 wraps around to slot B1 under the same table.
                if (HowToShuffle.B7 == 1)
                {
                    ShuffledBinarys.B1 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 2)
                {
                    ShuffledBinarys.B2 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 3)
                {
                    ShuffledBinarys.B3 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 4)
                {
                    ShuffledBinarys.B4 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 5)
                {
                    ShuffledBinarys.B5 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 6)
                {
                    ShuffledBinarys.B6 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 7)
                {
                    ShuffledBinarys.B7 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 8)
                {
                    ShuffledBinarys.B8 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 9)
                {
                    ShuffledBinarys.B9 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 10)
                {
                    ShuffledBinarys.B10 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 11)
                {
                    ShuffledBinarys.B11 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 12)
                {
                    ShuffledBinarys.B12 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 13)
                {
                    ShuffledBinarys.B13 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 14)
                {
                    ShuffledBinarys.B14 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 15)
                {
                    ShuffledBinarys.B15 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 16)
                {
                    ShuffledBinarys.B16 = Binarys4.B1;
                }

                // Position 8, Binarys4.B2, closes the first half of the input, with its
                // destination in HowToShuffle.B8. Nothing keeps the first eight positions within
                // the first eight slots. A table such as B7 = 2 and B8 = 15 splits the fourth pair
                // between two far-apart slots.
                if (HowToShuffle.B8 == 1)
                {
                    ShuffledBinarys.B1 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 2)
                {
                    ShuffledBinarys.B2 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 3)
                {
                    ShuffledBinarys.B3 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 4)
                {
                    ShuffledBinarys.B4 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 5)
                {
                    ShuffledBinarys.B5 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 6)
                {
                    ShuffledBinarys.B6 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 7)
                {
                    ShuffledBinarys.B7 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 8)
                {
                    ShuffledBinarys.B8 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 9)
                {
                    ShuffledBinarys.B9 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 10)
                {
                    ShuffledBinarys.B10 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 11)
                {
                    ShuffledBinarys.B11 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 12)
                {
                    ShuffledBinarys.B12 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 13)
                {
                    ShuffledBinarys.B13 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 14)
                {
                    ShuffledBinarys.B14 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 15)
                {
                    ShuffledBinarys.B15 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 16)
                {
                    ShuffledBinarys.B16 = Binarys4.B2;
                }

                // Position 9 starts the second half of the input with Binarys5.B1: (9+1)/2 = 5,
                // and 9 is odd, so the half is B1. Its destination is HowToShuffle.B9. Example:
                // the rotate-by-one table gives B9 = 10.
                if (HowToShuffle.B9 == 1)
                {
                    // A table value of 1 sends this element to the front slot. Any later chain
                    // whose table value is also 1 would replace it there.
                    ShuffledBinarys.B1 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 2)
                {
                    ShuffledBinarys.B2 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 3)
                {
                    ShuffledBinarys.B3 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 4)
                {
                    ShuffledBinarys.B4 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 5)
                {
                    ShuffledBinarys.B5 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 6)
                {
                    ShuffledBinarys.B6 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 7)
                {
                    ShuffledBinarys.B7 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 8)
                {
                    ShuffledBinarys.B8 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 9)
                {
                    ShuffledBinarys.B9 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 10)
                {
                    ShuffledBinarys.B10 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 11)
                {
                    ShuffledBinarys.B11 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 12)
                {
                    ShuffledBinarys.B12 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 13)
                {
                    ShuffledBinarys.B13 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 14)
                {
                    ShuffledBinarys.B14 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 15)
                {
                    ShuffledBinarys.B15 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 16)
                {
                    ShuffledBinarys.B16 = Binarys5.B1;
                }

                // Position 10, Binarys5.B2, is routed by HowToShuffle.B10. When two entries name
                // the same slot, the entry handled later wins. Example: with B3 = 10 and B10 = 10,
                // slot B10 ends up holding Binarys5.B2, because this chain runs after the one for
                // B3 and overwrites Binarys2.B1.
                if (HowToShuffle.B10 == 1)
                {
                    ShuffledBinarys.B1 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 2)
                {
                    ShuffledBinarys.B2 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 3)
                {
                    ShuffledBinarys.B3 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 4)
                {
                    ShuffledBinarys.B4 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 5)
                {
                    ShuffledBinarys.B5 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 6)
                {
                    ShuffledBinarys.B6 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 7)
                {
                    ShuffledBinarys.B7 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 8)
                {
                    ShuffledBinarys.B8 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 9)
                {
                    ShuffledBinarys.B9 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 10)
                {
                    ShuffledBinarys.B10 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 11)
                {
                    ShuffledBinarys.B11 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 12)
                {
                    ShuffledBinarys.B12 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 13)
                {
                    ShuffledBinarys.B13 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 14)
                {
                    ShuffledBinarys.B14 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 15)
                {
                    ShuffledBinarys.B15 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 16)
                {
                    ShuffledBinarys.B16 = Binarys5.B2;
                }

                // Position 11, Binarys6.B1, is routed by HowToShuffle.B11. Identity case: B11 = 11
                // writes it back to slot B11. With the table Bk = k for every k, this mode returns
                // the inputs unchanged and in order.
                if (HowToShuffle.B11 == 1)
                {
                    ShuffledBinarys.B1 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 2)
                {
                    ShuffledBinarys.B2 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 3)
                {
                    ShuffledBinarys.B3 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 4)
                {
                    ShuffledBinarys.B4 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 5)
                {
                    ShuffledBinarys.B5 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 6)
                {
                    ShuffledBinarys.B6 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 7)
                {
                    ShuffledBinarys.B7 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 8)
                {
                    ShuffledBinarys.B8 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 9)
                {
                    ShuffledBinarys.B9 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 10)
                {
                    ShuffledBinarys.B10 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 11)
                {
                    ShuffledBinarys.B11 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 12)
                {
                    ShuffledBinarys.B12 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 13)
                {
                    ShuffledBinarys.B13 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 14)
                {
                    ShuffledBinarys.B14 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 15)
                {
                    ShuffledBinarys.B15 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 16)
                {
                    ShuffledBinarys.B16 = Binarys6.B1;
                }

                // Position 12, Binarys6.B2, goes to the slot in HowToShuffle.B12. Example: the
                // reversing table Bk = 17 − k gives 5, so it lands in slot B5.
                if (HowToShuffle.B12 == 1)
                {
                    ShuffledBinarys.B1 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 2)
                {
                    ShuffledBinarys.B2 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 3)
                {
                    ShuffledBinarys.B3 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 4)
                {
                    ShuffledBinarys.B4 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 5)
                {
                    ShuffledBinarys.B5 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 6)
                {
                    ShuffledBinarys.B6 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 7)
                {
                    ShuffledBinarys.B7 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 8)
                {
                    ShuffledBinarys.B8 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 9)
                {
                    ShuffledBinarys.B9 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 10)
                {
                    ShuffledBinarys.B10 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 11)
                {
                    ShuffledBinarys.B11 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 12)
                {
                    ShuffledBinarys.B12 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 13)
                {
                    ShuffledBinarys.B13 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 14)
                {
                    ShuffledBinarys.B14 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 15)
                {
                    ShuffledBinarys.B15 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 16)
                {
                    ShuffledBinarys.B16 = Binarys6.B2;
                }

                // Position 13, Binarys7.B1, is routed by HowToShuffle.B13. Each chain reads
                // exactly one input element and writes at most one slot. The whole branch
                // therefore makes sixteen reads and up to sixteen writes whatever the table holds.
                if (HowToShuffle.B13 == 1)
                {
                    ShuffledBinarys.B1 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 2)
                {
                    ShuffledBinarys.B2 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 3)
                {
                    ShuffledBinarys.B3 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 4)
                {
                    ShuffledBinarys.B4 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 5)
                {
                    ShuffledBinarys.B5 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 6)
                {
                    ShuffledBinarys.B6 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 7)
                {
                    ShuffledBinarys.B7 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 8)
                {
                    ShuffledBinarys.B8 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 9)
                {
                    ShuffledBinarys.B9 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 10)
                {
                    ShuffledBinarys.B10 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 11)
                {
                    ShuffledBinarys.B11 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 12)
                {
                    ShuffledBinarys.B12 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 13)
                {
                    ShuffledBinarys.B13 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 14)
                {
                    ShuffledBinarys.B14 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 15)
                {
                    ShuffledBinarys.B15 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 16)
                {
                    ShuffledBinarys.B16 = Binarys7.B1;
                }

                // Position 14 is Binarys7.B2: (14+1)/2 = 7 with integer division, and 14 is even,
                // so the half is B2. Its destination is HowToShuffle.B14.
                if (HowToShuffle.B14 == 1)
                {
                    ShuffledBinarys.B1 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 2)
                {
                    ShuffledBinarys.B2 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 3)
                {
                    ShuffledBinarys.B3 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 4)
                {
                    ShuffledBinarys.B4 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 5)
                {
                    ShuffledBinarys.B5 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 6)
                {
                    ShuffledBinarys.B6 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 7)
                {
                    ShuffledBinarys.B7 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 8)
                {
                    ShuffledBinarys.B8 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 9)
                {
                    ShuffledBinarys.B9 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 10)
                {
                    ShuffledBinarys.B10 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 11)
                {
                    ShuffledBinarys.B11 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 12)
                {
                    ShuffledBinarys.B12 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 13)
                {
                    ShuffledBinarys.B13 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 14)
                {
                    ShuffledBinarys.B14 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 15)
                {
                    ShuffledBinarys.B15 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 16)
                {
                    ShuffledBinarys.B16 = Binarys7.B2;
                }

                // Position 15, Binarys8.B1, is routed by HowToShuffle.B15. Example with the
                // pair-swap table: B15 = 16 puts this element in slot B16, and the next chain puts
                // Binarys8.B2 in slot B15, so the last pair is reversed.
                if (HowToShuffle.B15 == 1)
                {
                    ShuffledBinarys.B1 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 2)
                {
                    ShuffledBinarys.B2 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 3)
                {
                    ShuffledBinarys.B3 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 4)
                {
                    ShuffledBinarys.B4 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 5)
                {
                    ShuffledBinarys.B5 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 6)
                {
                    ShuffledBinarys.B6 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 7)
                {
                    ShuffledBinarys.B7 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 8)
                {
                    ShuffledBinarys.B8 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 9)
                {
                    ShuffledBinarys.B9 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 10)
                {
                    ShuffledBinarys.B10 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 11)
                {
                    ShuffledBinarys.B11 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 12)
                {
                    ShuffledBinarys.B12 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 13)
                {
                    ShuffledBinarys.B13 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 14)
                {
                    ShuffledBinarys.B14 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 15)
                {
                    ShuffledBinarys.B15 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 16)
                {
                    ShuffledBinarys.B16 = Binarys8.B1;
                }

                // Position 16, Binarys8.B2, is the last input and is routed by HowToShuffle.B16.
                // Because this chain runs last in the false mode, its write replaces any earlier
                // element that the table sent to the same slot.
                if (HowToShuffle.B16 == 1)
                {
                    ShuffledBinarys.B1 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 2)
                {
                    ShuffledBinarys.B2 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 3)
                {
                    ShuffledBinarys.B3 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 4)
                {
                    ShuffledBinarys.B4 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 5)
                {
                    ShuffledBinarys.B5 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 6)
                {
                    ShuffledBinarys.B6 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 7)
                {
                    ShuffledBinarys.B7 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 8)
                {
                    ShuffledBinarys.B8 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 9)
                {
                    ShuffledBinarys.B9 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 10)
                {
                    ShuffledBinarys.B10 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 11)
                {
                    ShuffledBinarys.B11 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 12)
                {
                    ShuffledBinarys.B12 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 13)
                {
                    ShuffledBinarys.B13 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 14)
                {
                    ShuffledBinarys.B14 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 15)
                {
                    ShuffledBinarys.B15 = Binarys8.B2;
                }
                else if (HowToShuffle.B16 == 16)
                {
                    // After this chain, every slot named by at least one entry holds the element
                    // from the latest position whose entry named it. Every other slot still holds
                    // its initial value.
                    ShuffledBinarys.B16 = Binarys8.B2;
                }
            }
            else
            {
                //First Pair [First Binary Part]
                //Decide the Where to Goto 
                if (HowToShuffle.B1 == 1)
                {
                    // From here on, each chain fills one output slot instead of placing one input.
                    // Slot B1 takes the input position that HowToShuffle.B1 names, using the same
                    // position order as the false branch, so value 1 means Binarys1.B1. Example:
                    // HowToShuffle.B1 = 5 fills slot B1 from Binarys3.B1.
                    ShuffledBinarys.B1 = Binarys1.B1;
                }
                else if (HowToShuffle.B1 == 2)
                {
                    ShuffledBinarys.B1 = Binarys1.B2;
                }
                else if (HowToShuffle.B1 == 3)
                {
                    ShuffledBinarys.B1 = Binarys2.B1;
                }
                else if (HowToShuffle.B1 == 4)
                {
                    ShuffledBinarys.B1 = Binarys2.B2;
                }
                else if (HowToShuffle.B1 == 5)
                {
                    ShuffledBinarys.B1 = Binarys3.B1;
                }
                else if (HowToShuffle.B1 == 6)
                {
                    ShuffledBinarys.B1 = Binarys3.B2;
                }
                else if (HowToShuffle.B1 == 7)
                {
                    ShuffledBinarys.B1 = Binarys4.B1;
                }
                else if (HowToShuffle.B1 == 8)
                {
                    ShuffledBinarys.B1 = Binarys4.B2;
                }
                else if (HowToShuffle.B1 == 9)
                {
                    // Value 9 selects position 9, the first half of the fifth pair, Binarys5.B1.
                    // Every odd value v selects Binarys((v+1)/2).B1 in this way.
                    ShuffledBinarys.B1 = Binarys5.B1;
                }
                else if (HowToShuffle.B1 == 10)
                {
                    ShuffledBinarys.B1 = Binarys5.B2;
                }
                else if (HowToShuffle.B1 == 11)
                {
                    ShuffledBinarys.B1 = Binarys6.B1;
                }
                else if (HowToShuffle.B1 == 12)
                {
                    ShuffledBinarys.B1 = Binarys6.B2;
                }
                else if (HowToShuffle.B1 == 13)
                {
                    ShuffledBinarys.B1 = Binarys7.B1;
                }
                else if (HowToShuffle.B1 == 14)
                {
                    ShuffledBinarys.B1 = Binarys7.B2;
                }
                else if (HowToShuffle.B1 == 15)
                {
                    ShuffledBinarys.B1 = Binarys8.B1;
                }
                else if (HowToShuffle.B1 == 16)
                {
                    // Value 16 selects the last position, Binarys8.B2. No value goes beyond it, so
                    // an entry above 16 or below 1 leaves slot B1 at its initial value.
                    ShuffledBinarys.B1 = Binarys8.B2;
                }

                //Second Pair [Second Binary Part]
                //Decide the Where to Goto Here
                if (HowToShuffle.B2 == 1)
                {
                    // Slot B2 takes the position HowToShuffle.B2 names. In this mode each slot is
                    // written at most once, so duplicate table values never overwrite anything.
                    // Instead, one input element is copied into several slots and other elements
                    // are not used at all. Example: B1 = 7 and B2 = 7 put Binarys4.B1 into both
                    // slot B1 and slot B2.
                    ShuffledBinarys.B2 = Binarys1.B1;
                }
                else if (HowToShuffle.B2 == 2)
                {
                    ShuffledBinarys.B2 = Binarys1.B2;
                }
                else if (HowToShuffle.B2 == 3)
                {
                    ShuffledBinarys.B2 = Binarys2.B1;
                }
                else if (HowToShuffle.B2 == 4)
                {
                    ShuffledBinarys.B2 = Binarys2.B2;
                }
                else if (HowToShuffle.B2 == 5)
                {
                    ShuffledBinarys.B2 = Binarys3.B1;
                }
                else if (HowToShuffle.B2 == 6)
                {
                    ShuffledBinarys.B2 = Binarys3.B2;
                }
                else if (HowToShuffle.B2 == 7)
                {
                    ShuffledBinarys.B2 = Binarys4.B1;
                }
                else if (HowToShuffle.B2 == 8)
                {
                    ShuffledBinarys.B2 = Binarys4.B2;
                }
                else if (HowToShuffle.B2 == 9)
                {
                    ShuffledBinarys.B2 = Binarys5.B1;
                }
                else if (HowToShuffle.B2 == 10)
                {
                    ShuffledBinarys.B2 = Binarys5.B2;
                }
                else if (HowToShuffle.B2 == 11)
                {
                    ShuffledBinarys.B2 = Binarys6.B1;
                }
                else if (HowToShuffle.B2 == 12)
                {
                    ShuffledBinarys.B2 = Binarys6.B2;
                }
                else if (HowToShuffle.B2 == 13)
                {
                    ShuffledBinarys.B2 = Binarys7.B1;
                }
                else if (HowToShuffle.B2 == 14)
                {
                    ShuffledBinarys.B2 = Binarys7.B2;
                }
                else if (HowToShuffle.B2 == 15)
                {
                    ShuffledBinarys.B2 = Binarys8.B1;
                }
                else if (HowToShuffle.B2 == 16)
                {
                    ShuffledBinarys.B2 = Binarys8.B2;
                }

                // Slot B3 takes the position HowToShuffle.B3 names. Round-trip example: with table
                // B3 = 10, the false mode placed input position 3 in slot 10. Once that output is
                // split back into pairs in slot order, slot 10 becomes Binarys5.B2. Here slot B3
                // reads position 10, which is Binarys5.B2, so the element returns to where it
                // started.
                if (HowToShuffle.B3 == 1)
                {
                    ShuffledBinarys.B3 = Binarys1.B1;
                }
                else if (HowToShuffle.B3 == 2)
                {
                    ShuffledBinarys.B3 = Binarys1.B2;
                }
                else if (HowToShuffle.B3 == 3)
                {
                    ShuffledBinarys.B3 = Binarys2.B1;
                }
                else if (HowToShuffle.B3 == 4)
                {
                    ShuffledBinarys.B3 = Binarys2.B2;
                }
                else if (HowToShuffle.B3 == 5)
                {
                    ShuffledBinarys.B3 = Binarys3.B1;
                }
                else if (HowToShuffle.B3 == 6)
                {
                    ShuffledBinarys.B3 = Binarys3.B2;
                }
                else if (HowToShuffle.B3 == 7)
                {
                    ShuffledBinarys.B3 = Binarys4.B1;
                }
                else if (HowToShuffle.B3 == 8)
                {
                    ShuffledBinarys.B3 = Binarys4.B2;
                }
                else if (HowToShuffle.B3 == 9)
                {
                    ShuffledBinarys.B3 = Binarys5.B1;
                }
                else if (HowToShuffle.B3 == 10)
                {
                    ShuffledBinarys.B3 = Binarys5.B2;
                }
                else if (HowToShuffle.B3 == 11)
                {
                    ShuffledBinarys.B3 = Binarys6.B1;
                }
                else if (HowToShuffle.B3 == 12)
                {
                    ShuffledBinarys.B3 = Binarys6.B2;
                }
                else if (HowToShuffle.B3 == 13)
                {
                    ShuffledBinarys.B3 = Binarys7.B1;
                }
                else if (HowToShuffle.B3 == 14)
                {
                    ShuffledBinarys.B3 = Binarys7.B2;
                }
                else if (HowToShuffle.B3 == 15)
                {
                    ShuffledBinarys.B3 = Binarys8.B1;
                }
                else if (HowToShuffle.B3 == 16)
                {
                    ShuffledBinarys.B3 = Binarys8.B2;
                }

                // Slot B4 takes the position HowToShuffle.B4 names. Example with the reversing
                // table Bk = 17 − k: the value is 13, so the slot receives Binarys7.B1. That table
                // is its own inverse, so both modes give the same result with it.
                if (HowToShuffle.B4 == 1)
                {
                    ShuffledBinarys.B4 = Binarys1.B1;
                }
                else if (HowToShuffle.B4 == 2)
                {
                    ShuffledBinarys.B4 = Binarys1.B2;
                }
                else if (HowToShuffle.B4 == 3)
                {
                    ShuffledBinarys.B4 = Binarys2.B1;
                }
                else if (HowToShuffle.B4 == 4)
                {
                    ShuffledBinarys.B4 = Binarys2.B2;
                }
                else if (HowToShuffle.B4 == 5)
                {
                    ShuffledBinarys.B4 = Binarys3.B1;
                }
                else if (HowToShuffle.B4 == 6)
                {
                    ShuffledBinarys.B4 = Binarys3.B2;
                }
                else if (HowToShuffle.B4 == 7)
                {
                    ShuffledBinarys.B4 = Binarys4.B1;
                }
                else if (HowToShuffle.B4 == 8)
                {
                    ShuffledBinarys.B4 = Binarys4.B2;
                }
                else if (HowToShuffle.B4 == 9)
                {
                    ShuffledBinarys.B4 = Binarys5.B1;
                }
                else if (HowToShuffle.B4 == 10)
                {
                    ShuffledBinarys.B4 = Binarys5.B2;
                }
                else if (HowToShuffle.B4 == 11)
                {
                    ShuffledBinarys.B4 = Binarys6.B1;
                }
                else if (HowToShuffle.B4 == 12)
                {
                    ShuffledBinarys.B4 = Binarys6.B2;
                }
                else if (HowToShuffle.B4 == 13)
                {
                    ShuffledBinarys.B4 = Binarys7.B1;
                }
                else if (HowToShuffle.B4 == 14)
                {
                    ShuffledBinarys.B4 = Binarys7.B2;
                }
                else if (HowToShuffle.B4 == 15)
                {
                    ShuffledBinarys.B4 = Binarys8.B1;
                }
                else if (HowToShuffle.B4 == 16)
                {
                    ShuffledBinarys.B4 = Binarys8.B2;
                }

                // Slot B5 takes the position HowToShuffle.B5 names. In this branch the chains do
                // not depend on each other: each writes its own slot and reads only arguments.
                // Their order therefore has no effect, unlike the false branch, where a later
                // chain can overwrite an earlier one.
                if (HowToShuffle.B5 == 1)
                {
                    ShuffledBinarys.B5 = Binarys1.B1;
                }
                else if (HowToShuffle.B5 == 2)
                {
                    ShuffledBinarys.B5 = Binarys1.B2;
                }
                else if (HowToShuffle.B5 == 3)
                {
                    ShuffledBinarys.B5 = Binarys2.B1;
                }
                else if (HowToShuffle.B5 == 4)
                {
                    ShuffledBinarys.B5 = Binarys2.B2;
                }
                else if (HowToShuffle.B5 == 5)
                {
                    ShuffledBinarys.B5 = Binarys3.B1;
                }
                else if (HowToShuffle.B5 == 6)
                {
                    ShuffledBinarys.B5 = Binarys3.B2;
                }
                else if (HowToShuffle.B5 == 7)
                {
                    ShuffledBinarys.B5 = Binarys4.B1;
                }
                else if (HowToShuffle.B5 == 8)
                {
                    ShuffledBinarys.B5 = Binarys4.B2;
                }
                else if (HowToShuffle.B5 == 9)
                {
                    ShuffledBinarys.B5 = Binarys5.B1;
                }
                else if (HowToShuffle.B5 == 10)
                {
                    ShuffledBinarys.B5 = Binarys5.B2;
                }
                else if (HowToShuffle.B5 == 11)
                {
                    ShuffledBinarys.B5 = Binarys6.B1;
                }
                else if (HowToShuffle.B5 == 12)
                {
                    ShuffledBinarys.B5 = Binarys6.B2;
                }
                else if (HowToShuffle.B5 == 13)
                {
                    ShuffledBinarys.B5 = Binarys7.B1;
                }
                else if (HowToShuffle.B5 == 14)
                {
                    ShuffledBinarys.B5 = Binarys7.B2;
                }
                else if (HowToShuffle.B5 == 15)
                {
                    ShuffledBinarys.B5 = Binarys8.B1;
                }
                else if (HowToShuffle.B5 == 16)
                {
                    ShuffledBinarys.B5 = Binarys8.B2;
                }

                // Slot B6 takes the position HowToShuffle.B6 names. Example with the pair-swap
                // table: B6 = 5, so the slot receives Binarys3.B1. This matches the false branch,
                // which sends Binarys3.B2 to slot 5 under the same table.
                if (HowToShuffle.B6 == 1)
                {
                    ShuffledBinarys.B6 = Binarys1.B1;
                }
                else if (HowToShuffle.B6 == 2)
                {
                    ShuffledBinarys.B6 = Binarys1.B2;
                }
                else if (HowToShuffle.B6 == 3)
                {
                    ShuffledBinarys.B6 = Binarys2.B1;
                }
                else if (HowToShuffle.B6 == 4)
                {
                    ShuffledBinarys.B6 = Binarys2.B2;
                }
                else if (HowToShuffle.B6 == 5)
                {
                    ShuffledBinarys.B6 = Binarys3.B1;
                }
                else if (HowToShuffle.B6 == 6)
                {
                    ShuffledBinarys.B6 = Binarys3.B2;
                }
                else if (HowToShuffle.B6 == 7)
                {
                    ShuffledBinarys.B6 = Binarys4.B1;
                }
                else if (HowToShuffle.B6 == 8)
                {
                    ShuffledBinarys.B6 = Binarys4.B2;
                }
                else if (HowToShuffle.B6 == 9)
                {
                    ShuffledBinarys.B6 = Binarys5.B1;
                }
                else if (HowToShuffle.B6 == 10)
                {
                    ShuffledBinarys.B6 = Binarys5.B2;
                }
                else if (HowToShuffle.B6 == 11)
                {
                    ShuffledBinarys.B6 = Binarys6.B1;
                }
                else if (HowToShuffle.B6 == 12)
                {
                    ShuffledBinarys.B6 = Binarys6.B2;
                }
                else if (HowToShuffle.B6 == 13)
                {
                    ShuffledBinarys.B6 = Binarys7.B1;
                }
                else if (HowToShuffle.B6 == 14)
                {
                    ShuffledBinarys.B6 = Binarys7.B2;
                }
                else if (HowToShuffle.B6 == 15)
                {
                    ShuffledBinarys.B6 = Binarys8.B1;
                }
                else if (HowToShuffle.B6 == 16)
                {
                    ShuffledBinarys.B6 = Binarys8.B2;
                }

                // Slot B7 takes the position HowToShuffle.B7 names. Example with the rotate-by-one
                // table Bk = k mod 16 + 1: the value is 8, so the slot receives Binarys4.B2. This
                // mode moves every element one slot towards the front, the opposite of the false
                // branch, which moves them one slot towards the back.
                if (HowToShuffle.B7 == 1)
                {
                    ShuffledBinarys.B7 = Binarys1.B1;
                }
                else if (HowToShuffle.B7 == 2)
                {
                    ShuffledBinarys.B7 = Binarys1.B2;
                }
                else if (HowToShuffle.B7 == 3)
                {
                    ShuffledBinarys.B7 = Binarys2.B1;
                }
                else if (HowToShuffle.B7 == 4)
                {
                    ShuffledBinarys.B7 = Binarys2.B2;
                }
                else if (HowToShuffle.B7 == 5)
                {
                    ShuffledBinarys.B7 = Binarys3.B1;
                }
                else if (HowToShuffle.B7 == 6)
                {
                    ShuffledBinarys.B7 = Binarys3.B2;
                }
                else if (HowToShuffle.B7 == 7)
                {
                    ShuffledBinarys.B7 = Binarys4.B1;
                }
                else if (HowToShuffle.B7 == 8)
                {
                    ShuffledBinarys.B7 = Binarys4.B2;
                }
                else if (HowToShuffle.B7 == 9)
                {
                    ShuffledBinarys.B7 = Binarys5.B1;
                }
                else if (HowToShuffle.B7 == 10)
                {
                    ShuffledBinarys.B7 = Binarys5.B2;
                }
                else if (HowToShuffle.B7 == 11)
                {
                    ShuffledBinarys.B7 = Binarys6.B1;
                }
                else if (HowToShuffle.B7 == 12)
                {
                    ShuffledBinarys.B7 = Binarys6.B2;
                }
                else if (HowToShuffle.B7 == 13)
                {
                    ShuffledBinarys.B7 = Binarys7.B1;
                }
                else if (HowToShuffle.B7 == 14)
                {
                    ShuffledBinarys.B7 = Binarys7.B2;
                }
                else if (HowToShuffle.B7 == 15)
                {
                    ShuffledBinarys.B7 = Binarys8.B1;
                }
                else if (HowToShuffle.B7 == 16)
                {
                    ShuffledBinarys.B7 = Binarys8.B2;
                }

                // Slot B8 takes the position HowToShuffle.B8 names and completes the first half of
                // the output. Its source may come from any of the eight pairs.
                if (HowToShuffle.B8 == 1)
                {
                    ShuffledBinarys.B8 = Binarys1.B1;
                }
                else if (HowToShuffle.B8 == 2)
                {
                    ShuffledBinarys.B8 = Binarys1.B2;
                }
                else if (HowToShuffle.B8 == 3)
                {
                    ShuffledBinarys.B8 = Binarys2.B1;
                }
                else if (HowToShuffle.B8 == 4)
                {
                    ShuffledBinarys.B8 = Binarys2.B2;
                }
                else if (HowToShuffle.B8 == 5)
                {
                    ShuffledBinarys.B8 = Binarys3.B1;
                }
                else if (HowToShuffle.B8 == 6)
                {
                    ShuffledBinarys.B8 = Binarys3.B2;
                }
                else if (HowToShuffle.B8 == 7)
                {
                    ShuffledBinarys.B8 = Binarys4.B1;
                }
                else if (HowToShuffle.B8 == 8)
                {
                    ShuffledBinarys.B8 = Binarys4.B2;
                }
                else if (HowToShuffle.B8 == 9)
                {
                    ShuffledBinarys.B8 = Binarys5.B1;
                }
                else if (HowToShuffle.B8 == 10)
                {
                    ShuffledBinarys.B8 = Binarys5.B2;
                }
                else if (HowToShuffle.B8 == 11)
                {
                    ShuffledBinarys.B8 = Binarys6.B1;
                }
                else if (HowToShuffle.B8 == 12)
                {
                    ShuffledBinarys.B8 = Binarys6.B2;
                }
                else if (HowToShuffle.B8 == 13)
                {
                    ShuffledBinarys.B8 = Binarys7.B1;
                }
                else if (HowToShuffle.B8 == 14)
                {
                    ShuffledBinarys.B8 = Binarys7.B2;
                }
                else if (HowToShuffle.B8 == 15)
                {
                    ShuffledBinarys.B8 = Binarys8.B1;
                }
                else if (HowToShuffle.B8 == 16)
                {
                    ShuffledBinarys.B8 = Binarys8.B2;
                }

                // Slot B9 takes the position HowToShuffle.B9 names. Identity example: a value of 9
                // gives Binarys5.B1, so with Bk = k for every k both modes return the inputs in
                // their original order.
                if (HowToShuffle.B9 == 1)
                {
                    ShuffledBinarys.B9 = Binarys1.B1;
                }
                else if (HowToShuffle.B9 == 2)
                {
                    ShuffledBinarys.B9 = Binarys1.B2;
                }
                else if (HowToShuffle.B9 == 3)
                {
                    ShuffledBinarys.B9 = Binarys2.B1;
                }
                else if (HowToShuffle.B9 == 4)
                {
                    ShuffledBinarys.B9 = Binarys2.B2;
                }
                else if (HowToShuffle.B9 == 5)
                {
                    ShuffledBinarys.B9 = Binarys3.B1;
                }
                else if (HowToShuffle.B9 == 6)
                {
                    ShuffledBinarys.B9 = Binarys3.B2;
                }
                else if (HowToShuffle.B9 == 7)
                {
                    ShuffledBinarys.B9 = Binarys4.B1;
                }
                else if (HowToShuffle.B9 == 8)
                {
                    ShuffledBinarys.B9 = Binarys4.B2;
                }
                else if (HowToShuffle.B9 == 9)
                {
                    ShuffledBinarys.B9 = Binarys5.B1;
                }
                else if (HowToShuffle.B9 == 10)
                {
                    ShuffledBinarys.B9 = Binarys5.B2;
                }
                else if (HowToShuffle.B9 == 11)
                {
                    ShuffledBinarys.B9 = Binarys6.B1;
                }
                else if (HowToShuffle.B9 == 12)
                {
                    ShuffledBinarys.B9 = Binarys6.B2;
                }
                else if (HowToShuffle.B9 == 13)
                {
                    ShuffledBinarys.B9 = Binarys7.B1;
                }
                else if (HowToShuffle.B9 == 14)
                {
                    ShuffledBinarys.B9 = Binarys7.B2;
                }
                else if (HowToShuffle.B9 == 15)
                {
                    ShuffledBinarys.B9 = Binarys8.B1;
                }
                else if (HowToShuffle.B9 == 16)
                {
                    ShuffledBinarys.B9 = Binarys8.B2;
                }

                // Slot B10 takes the position HowToShuffle.B10 names. Values 9 and 10 choose the
                // two halves of Binarys5, and values 11 and 12 choose the two halves of Binarys6.
                if (HowToShuffle.B10 == 1)
                {
                    ShuffledBinarys.B10 = Binarys1.B1;
                }
                else if (HowToShuffle.B10 == 2)
                {
                    ShuffledBinarys.B10 = Binarys1.B2;
                }
                else if (HowToShuffle.B10 == 3)
                {
                    ShuffledBinarys.B10 = Binarys2.B1;
                }
                else if (HowToShuffle.B10 == 4)
                {
                    ShuffledBinarys.B10 = Binarys2.B2;
                }
                else if (HowToShuffle.B10 == 5)
                {
                    ShuffledBinarys.B10 = Binarys3.B1;
                }
                else if (HowToShuffle.B10 == 6)
                {
                    ShuffledBinarys.B10 = Binarys3.B2;
                }
                else if (HowToShuffle.B10 == 7)
                {
                    ShuffledBinarys.B10 = Binarys4.B1;
                }
                else if (HowToShuffle.B10 == 8)
                {
                    ShuffledBinarys.B10 = Binarys4.B2;
                }
                else if (HowToShuffle.B10 == 9)
                {
                    ShuffledBinarys.B10 = Binarys5.B1;
                }
                else if (HowToShuffle.B10 == 10)
                {
                    ShuffledBinarys.B10 = Binarys5.B2;
                }
                else if (HowToShuffle.B10 == 11)
                {
                    ShuffledBinarys.B10 = Binarys6.B1;
                }
                else if (HowToShuffle.B10 == 12)
                {
                    ShuffledBinarys.B10 = Binarys6.B2;
                }
                else if (HowToShuffle.B10 == 13)
                {
                    ShuffledBinarys.B10 = Binarys7.B1;
                }
                else if (HowToShuffle.B10 == 14)
                {
                    ShuffledBinarys.B10 = Binarys7.B2;
                }
                else if (HowToShuffle.B10 == 15)
                {
                    ShuffledBinarys.B10 = Binarys8.B1;
                }
                else if (HowToShuffle.B10 == 16)
                {
                    ShuffledBinarys.B10 = Binarys8.B2;
                }

                // Slot B11 takes the position HowToShuffle.B11 names. Example: B11 = 2 fills it
                // from Binarys1.B2, pulling an element from the first pair into the second half of
                // the output.
                if (HowToShuffle.B11 == 1)
                {
                    ShuffledBinarys.B11 = Binarys1.B1;
                }
                else if (HowToShuffle.B11 == 2)
                {
                    ShuffledBinarys.B11 = Binarys1.B2;
                }
                else if (HowToShuffle.B11 == 3)
                {
                    ShuffledBinarys.B11 = Binarys2.B1;
                }
                else if (HowToShuffle.B11 == 4)
                {
                    ShuffledBinarys.B11 = Binarys2.B2;
                }
                else if (HowToShuffle.B11 == 5)
                {
                    ShuffledBinarys.B11 = Binarys3.B1;
                }
                else if (HowToShuffle.B11 == 6)
                {
                    ShuffledBinarys.B11 = Binarys3.B2;
                }
                else if (HowToShuffle.B11 == 7)
                {
                    ShuffledBinarys.B11 = Binarys4.B1;
                }
                else if (HowToShuffle.B11 == 8)
                {
                    ShuffledBinarys.B11 = Binarys4.B2;
                }
                else if (HowToShuffle.B11 == 9)
                {
                    ShuffledBinarys.B11 = Binarys5.B1;
                }
                else if (HowToShuffle.B11 == 10)
                {
                    ShuffledBinarys.B11 = Binarys5.B2;
                }
                else if (HowToShuffle.B11 == 11)
                {
                    ShuffledBinarys.B11 = Binarys6.B1;
                }
                else if (HowToShuffle.B11 == 12)
                {
                    ShuffledBinarys.B11 = Binarys6.B2;
                }
                else if (HowToShuffle.B11 == 13)
                {
                    ShuffledBinarys.B11 = Binarys7.B1;
                }
                else if (HowToShuffle.B11 == 14)
                {
                    ShuffledBinarys.B11 = Binarys7.B2;
                }
                else if (HowToShuffle.B11 == 15)
                {
                    ShuffledBinarys.B11 = Binarys8.B1;
                }
                else if (HowToShuffle.B11 == 16)
                {
                    ShuffledBinarys.B11 = Binarys8.B2;
                }

                // Slot B12 takes the position HowToShuffle.B12 names. Example with the reversing
                // table: the value is 5, so the slot receives Binarys3.B1.
                if (HowToShuffle.B12 == 1)
                {
                    ShuffledBinarys.B12 = Binarys1.B1;
                }
                else if (HowToShuffle.B12 == 2)
                {
                    ShuffledBinarys.B12 = Binarys1.B2;
                }
                else if (HowToShuffle.B12 == 3)
                {
                    ShuffledBinarys.B12 = Binarys2.B1;
                }
                else if (HowToShuffle.B12 == 4)
                {
                    ShuffledBinarys.B12 = Binarys2.B2;
                }
                else if (HowToShuffle.B12 == 5)
                {
                    ShuffledBinarys.B12 = Binarys3.B1;
                }
                else if (HowToShuffle.B12 == 6)
                {
                    ShuffledBinarys.B12 = Binarys3.B2;
                }
                else if (HowToShuffle.B12 == 7)
                {
                    ShuffledBinarys.B12 = Binarys4.B1;
                }
                else if (HowToShuffle.B12 == 8)
                {
                    ShuffledBinarys.B12 = Binarys4.B2;
                }
                else if (HowToShuffle.B12 == 9)
                {
                    ShuffledBinarys.B12 = Binarys5.B1;
                }
                else if (HowToShuffle.B12 == 10)
                {
                    ShuffledBinarys.B12 = Binarys5.B2;
                }
                else if (HowToShuffle.B12 == 11)
                {
                    ShuffledBinarys.B12 = Binarys6.B1;
                }
                else if (HowToShuffle.B12 == 12)
                {
                    ShuffledBinarys.B12 = Binarys6.B2;
                }
                else if (HowToShuffle.B12 == 13)
                {
                    ShuffledBinarys.B12 = Binarys7.B1;
                }
                else if (HowToShuffle.B12 == 14)
                {
                    ShuffledBinarys.B12 = Binarys7.B2;
                }
                else if (HowToShuffle.B12 == 15)
                {
                    ShuffledBinarys.B12 = Binarys8.B1;
                }
                else if (HowToShuffle.B12 == 16)
                {
                    ShuffledBinarys.B12 = Binarys8.B2;
                }

                // Slot B13 takes the position HowToShuffle.B13 names. Example with the
                // rotate-by-one table: the value is 14, so the slot receives Binarys7.B2.
                if (HowToShuffle.B13 == 1)
                {
                    ShuffledBinarys.B13 = Binarys1.B1;
                }
                else if (HowToShuffle.B13 == 2)
                {
                    ShuffledBinarys.B13 = Binarys1.B2;
                }
                else if (HowToShuffle.B13 == 3)
                {
                    ShuffledBinarys.B13 = Binarys2.B1;
                }
                else if (HowToShuffle.B13 == 4)
                {
                    ShuffledBinarys.B13 = Binarys2.B2;
                }
                else if (HowToShuffle.B13 == 5)
                {
                    ShuffledBinarys.B13 = Binarys3.B1;
                }
                else if (HowToShuffle.B13 == 6)
                {
                    ShuffledBinarys.B13 = Binarys3.B2;
                }
                else if (HowToShuffle.B13 == 7)
                {
                    ShuffledBinarys.B13 = Binarys4.B1;
                }
                else if (HowToShuffle.B13 == 8)
                {
                    ShuffledBinarys.B13 = Binarys4.B2;
                }
                else if (HowToShuffle.B13 == 9)
                {
                    ShuffledBinarys.B13 = Binarys5.B1;
                }
                else if (HowToShuffle.B13 == 10)
                {
                    ShuffledBinarys.B13 = Binarys5.B2;
                }
                else if (HowToShuffle.B13 == 11)
                {
                    ShuffledBinarys.B13 = Binarys6.B1;
                }
                else if (HowToShuffle.B13 == 12)
                {
                    ShuffledBinarys.B13 = Binarys6.B2;
                }
                else if (HowToShuffle.B13 == 13)
                {
                    ShuffledBinarys.B13 = Binarys7.B1;
                }
                else if (HowToShuffle.B13 == 14)
                {
                    ShuffledBinarys.B13 = Binarys7.B2;
                }
                else if (HowToShuffle.B13 == 15)
                {
                    ShuffledBinarys.B13 = Binarys8.B1;
                }
                else if (HowToShuffle.B13 == 16)
                {
                    ShuffledBinarys.B13 = Binarys8.B2;
                }

                // Slot B14 takes the position HowToShuffle.B14 names. If this entry is out of
                // range, only this one slot keeps its initial value; the other fifteen slots are
                // unaffected.
                if (HowToShuffle.B14 == 1)
                {
                    ShuffledBinarys.B14 = Binarys1.B1;
                }
                else if (HowToShuffle.B14 == 2)
                {
                    ShuffledBinarys.B14 = Binarys1.B2;
                }
                else if (HowToShuffle.B14 == 3)
                {
                    ShuffledBinarys.B14 = Binarys2.B1;
                }
                else if (HowToShuffle.B14 == 4)
                {
                    ShuffledBinarys.B14 = Binarys2.B2;
                }
                else if (HowToShuffle.B14 == 5)
                {
                    ShuffledBinarys.B14 = Binarys3.B1;
                }
                else if (HowToShuffle.B14 == 6)
                {
                    ShuffledBinarys.B14 = Binarys3.B2;
                }
                else if (HowToShuffle.B14 == 7)
                {
                    ShuffledBinarys.B14 = Binarys4.B1;
                }
                else if (HowToShuffle.B14 == 8)
                {
                    ShuffledBinarys.B14 = Binarys4.B2;
                }
                else if (HowToShuffle.B14 == 9)
                {
                    ShuffledBinarys.B14 = Binarys5.B1;
                }
                else if (HowToShuffle.B14 == 10)
                {
                    ShuffledBinarys.B14 = Binarys5.B2;
                }
                else if (HowToShuffle.B14 == 11)
                {
                    ShuffledBinarys.B14 = Binarys6.B1;
                }
                else if (HowToShuffle.B14 == 12)
                {
                    ShuffledBinarys.B14 = Binarys6.B2;
                }
                else if (HowToShuffle.B14 == 13)
                {
                    ShuffledBinarys.B14 = Binarys7.B1;
                }
                else if (HowToShuffle.B14 == 14)
                {
                    ShuffledBinarys.B14 = Binarys7.B2;
                }
                else if (HowToShuffle.B14 == 15)
                {
                    ShuffledBinarys.B14 = Binarys8.B1;
                }
                else if (HowToShuffle.B14 == 16)
                {
                    ShuffledBinarys.B14 = Binarys8.B2;
                }

                // Slot B15 takes the position HowToShuffle.B15 names. Example with the pair-swap
                // table: the value is 16, so the slot receives Binarys8.B2.
                if (HowToShuffle.B15 == 1)
                {
                    ShuffledBinarys.B15 = Binarys1.B1;
                }
                else if (HowToShuffle.B15 == 2)
                {
                    ShuffledBinarys.B15 = Binarys1.B2;
                }
                else if (HowToShuffle.B15 == 3)
                {
                    ShuffledBinarys.B15 = Binarys2.B1;
                }
                else if (HowToShuffle.B15 == 4)
                {
                    ShuffledBinarys.B15 = Binarys2.B2;
                }
                else if (HowToShuffle.B15 == 5)
                {
                    ShuffledBinarys.B15 = Binarys3.B1;
                }
                else if (HowToShuffle.B15 == 6)
                {
                    ShuffledBinarys.B15 = Binarys3.B2;
                }
                else if (HowToShuffle.B15 == 7)
                {
                    ShuffledBinarys.B15 = Binarys4.B1;
                }
                else if (HowToShuffle.B15 == 8)
                {
                    ShuffledBinarys.B15 = Binarys4.B2;
                }
                else if (HowToShuffle.B15 == 9)
                {
                    ShuffledBinarys.B15 = Binarys5.B1;
                }
                else if (HowToShuffle.B15 == 10)
                {
                    ShuffledBinarys.B15 = Binarys5.B2;
                }
                else if (HowToShuffle.B15 == 11)
                {
                    ShuffledBinarys.B15 = Binarys6.B1;
                }
                else if (HowToShuffle.B15 == 12)
                {
                    ShuffledBinarys.B15 = Binarys6.B2;
                }
                else if (HowToShuffle.B15 == 13)
                {
                    ShuffledBinarys.B15 = Binarys7.B1;
                }
                else if (HowToShuffle.B15 == 14)
                {
                    ShuffledBinarys.B15 = Binarys7.B2;
                }
                else if (HowToShuffle.B15 == 15)
                {
                    ShuffledBinarys.B15 = Binarys8.B1;
                }
                else if (HowToShuffle.B15 == 16)
                {
                    ShuffledBinarys.B15 = Binarys8.B2;
                }

                // Slot B16 takes the position HowToShuffle.B16 names. Example with the
                // rotate-by-one table: the value is 1, so the slot receives Binarys1.B1 and the
                // front element wraps around to the end.
                if (HowToShuffle.B16 == 1)
                {
                    ShuffledBinarys.B16 = Binarys1.B1;
                }
                else if (HowToShuffle.B16 == 2)
                {
                    ShuffledBinarys.B16 = Binarys1.B2;
                }
                else if (HowToShuffle.B16 == 3)
                {
                    ShuffledBinarys.B16 = Binarys2.B1;
                }
                else if (HowToShuffle.B16 == 4)
                {
                    ShuffledBinarys.B16 = Binarys2.B2;
                }
                else if (HowToShuffle.B16 == 5)
                {
                    ShuffledBinarys.B16 = Binarys3.B1;
                }
                else if (HowToShuffle.B16 == 6)
                {
                    ShuffledBinarys.B16 = Binarys3.B2;
                }
                else if (HowToShuffle.B16 == 7)
                {
                    ShuffledBinarys.B16 = Binarys4.B1;
                }
                else if (HowToShuffle.B16 == 8)
                {
                    ShuffledBinarys.B16 = Binarys4.B2;
                }
                else if (HowToShuffle.B16 == 9)
                {
                    ShuffledBinarys.B16 = Binarys5.B1;
                }
                else if (HowToShuffle.B16 == 10)
                {
                    ShuffledBinarys.B16 = Binarys5.B2;
                }
                else if (HowToShuffle.B16 == 11)
                {
                    ShuffledBinarys.B16 = Binarys6.B1;
                }
                else if (HowToShuffle.B16 == 12)
                {
                    ShuffledBinarys.B16 = Binarys6.B2;
                }
                else if (HowToShuffle.B16 == 13)
                {
                    ShuffledBinarys.B16 = Binarys7.B1;
                }
                else if (HowToShuffle.B16 == 14)
                {
                    ShuffledBinarys.B16 = Binarys7.B2;
                }
                else if (HowToShuffle.B16 == 15)
                {
                    ShuffledBinarys.B16 = Binarys8.B1;
                }
                else if (HowToShuffle.B16 == 16)
                {
                    // Value 16 fills the last slot from the last input position, the identity case
                    // for this slot.
                    ShuffledBinarys.B16 = Binarys8.B2;
                }
            }

            // The result holds the sixteen slots in order from B1 to B16. To reverse the call,
            // pass slots 2k−1 and 2k back as the k-th pair, with the same table and the opposite
            // EnOrDe. When the table is a permutation of 1 to 16, this reproduces the original
            // inputs.
            return ShuffledBinarys;
        }
    }
}
