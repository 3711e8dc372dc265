/*
 * Rearranges sixteen byte values according to a table of sixteen positions held in a Binarys16,
 * and returns the result as a new Binarys16. BinaryShuffle takes three things from the caller: a
 * direction flag, the position table and the sixteen bytes. With EnOrDe false, each input is
 * scattered to the output slot that its table entry names. With EnOrDe true, each output slot
 * gathers the input that its table entry names. When the table holds each of 1 to 16 exactly once,
 * a call with false followed by a call with true (same table) restores the original order, and so
 * does the reverse order of calls.
 */
using System.Security.Cryptography;


namespace SecretHolder
{
    public partial class SHCrypt
    {
        /// <summary>
        /// Each table field HowToShuffle.Bn is expected to hold a position from 1 to 16. Any other
        /// value matches no branch: in the false branch its byte is dropped, and in the true branch
        /// its output slot is left as created. The sixteen bytes arrive as separate value
        /// parameters and are only read, so the caller's values are never changed. HowToShuffle is
        /// also only read, never written.
        /// </summary>
        public Binarys16 BinaryShuffle(bool EnOrDe, Binarys16 HowToShuffle, byte Binary1, byte Binary2, byte Binary3, byte Binary4, byte Binary5, byte Binary6, byte Binary7, byte Binary8, byte Binary9, byte Binary10, byte Binary11, byte Binary12, byte Binary13, byte Binary14, byte Binary15, byte Binary16)
        {
            // Every field this method does not assign keeps whatever new Binarys16() gives it. So
            // an output slot that no table entry reaches comes back with that starting value
            // rather than with input data.
            Binarys16 BinaryShuffled = new Binarys16();
            // False selects the scatter form, and true selects the gather form. For a permutation
            // table the two forms are inverses. Example with B1 = 3, B2 = 1, B3 = 2 and the rest
            // mapped to themselves: inputs (a, b, c) scatter to (b, c, a). Gathering (b, c, a)
            // with the same table gives field1 = input3 = a, field2 = input1 = b, field3 = input2
            // = c, which is (a, b, c) again.
            if (EnOrDe == false)
            {
                // Scatter step for the first input. The else-if chain tests HowToShuffle.B1
                // against 1 through 16 and stops at the first match, so Binary1 is written to
                // exactly one field: the one whose number equals the table value. For example, B1
                // = 7 stores Binary1 in BinaryShuffled.B7. A value of 0 or above 16 finds no
                // branch, and Binary1 then does not appear in the result at all.
                if (HowToShuffle.B1 == 1) { BinaryShuffled.B1 = Binary1; }
                else if (HowToShuffle.B1 == 2) { BinaryShuffled.B2 = Binary1; }
                else if (HowToShuffle.B1 == 3) { BinaryShuffled.B3 = Binary1; }
                else if (HowToShuffle.B1 == 4) { BinaryShuffled.B4 = Binary1; }
                else if (HowToShuffle.B1 == 5) { BinaryShuffled.B5 = Binary1; }
                else if (HowToShuffle.B1 == 6) { BinaryShuffled.B6 = Binary1; }
                else if (HowToShuffle.B1 == 7) { BinaryShuffled.B7 = Binary1; }
                else if (HowToShuffle.B1 == 8) { BinaryShuffled.B8 = Binary1; }
                else if (HowToShuffle.B1 == 9) { BinaryShuffled.B9 = Binary1; }
                else if (HowToShuffle.B1 == 10) { BinaryShuffled.B10 = Binary1; }
                else if (HowToShuffle.B1 == 11) { BinaryShuffled.B11 = Binary1; }
                else if (HowToShuffle.B1 == 12) { BinaryShuffled.B12 = Binary1; }
                else if (HowToShuffle.B1 == 13) { BinaryShuffled.B13 = Binary1; }
                else if (HowToShuffle.B1 == 14) { BinaryShuffled.B14 = Binary1; }
                else if (HowToShuffle.B1 == 15) { BinaryShuffled.B15 = Binary1; }
                else if (HowToShuffle.B1 == 16) { BinaryShuffled.B16 = Binary1; }

                // Binary2 is placed the same way, by HowToShuffle.B2. These blocks run in order
                // from Binary1 to Binary16, so a later block that names an already written field
                // replaces the earlier value. With B1 = 5 and B2 = 5, BinaryShuffled.B5 ends up
                // holding Binary2, Binary1 is lost, and some other field is never written.
                if (HowToShuffle.B2 == 1) { BinaryShuffled.B1 = Binary2; }
                else if (HowToShuffle.B2 == 2) { BinaryShuffled.B2 = Binary2; }
                else if (HowToShuffle.B2 == 3) { BinaryShuffled.B3 = Binary2; }
                else if (HowToShuffle.B2 == 4) { BinaryShuffled.B4 = Binary2; }
                else if (HowToShuffle.B2 == 5) { BinaryShuffled.B5 = Binary2; }
                else if (HowToShuffle.B2 == 6) { BinaryShuffled.B6 = Binary2; }
                else if (HowToShuffle.B2 == 7) { BinaryShuffled.B7 = Binary2; }
                else if (HowToShuffle.B2 == 8) { BinaryShuffled.B8 = Binary2; }
                else if (HowToShuffle.B2 == 9) { BinaryShuffled.B9 = Binary2; }
                else if (HowToShuffle.B2 == 10) { BinaryShuffled.B10 = Binary2; }
                else if (HowToShuffle.B2 == 11) { BinaryShuffled.B11 = Binary2; }
                else if (HowToShuffle.B2 == 12) { BinaryShuffled.B12 = Binary2; }
                else if (HowToShuffle.B2 == 13) { BinaryShuffled.B13 = Binary2; }
                else if (HowToShuffle.B2 == 14) { BinaryShuffled.B14 = Binary2; }
                else if (HowToShuffle.B2 == 15) { BinaryShuffled.B15 = Binary2; }
                else if (HowToShuffle.B2 == 16) { BinaryShuffled.B16 = Binary2; }

                // Binary3 goes where HowToShuffle.B3 points. In this branch the table reads as
                // "input n goes to field Bn", so each table entry belongs to an input, not to an
                // output. Indexing the table by output instead would turn this branch into the
                // gather branch below.
                if (HowToShuffle.B3 == 1) { BinaryShuffled.B1 = Binary3; }
                else if (HowToShuffle.B3 == 2) { BinaryShuffled.B2 = Binary3; }
                else if (HowToShuffle.B3 == 3) { BinaryShuffled.B3 = Binary3; }
                else if (HowToShuffle.B3 == 4) { BinaryShuffled.B4 = Binary3; }
                else if (HowToShuffle.B3 == 5) { BinaryShuffled.B5 = Binary3; }
                else if (HowToShuffle.B3 == 6) { BinaryShuffled.B6 = Binary3; }
                else if (HowToShuffle.B3 == 7) { BinaryShuffled.B7 = Binary3; }
                else if (HowToShuffle.B3 == 8) { BinaryShuffled.B8 = Binary3; }
                else if (HowToShuffle.B3 == 9) { BinaryShuffled.B9 = Binary3; }
                else if (HowToShuffle.B3 == 10) { BinaryShuffled.B10 = Binary3; }
                else if (HowToShuffle.B3 == 11) { BinaryShuffled.B11 = Binary3; }
                else if (HowToShuffle.B3 == 12) { BinaryShuffled.B12 = Binary3; }
                else if (HowToShuffle.B3 == 13) { BinaryShuffled.B13 = Binary3; }
                else if (HowToShuffle.B3 == 14) { BinaryShuffled.B14 = Binary3; }
                else if (HowToShuffle.B3 == 15) { BinaryShuffled.B15 = Binary3; }
                else if (HowToShuffle.B3 == 16) { BinaryShuffled.B16 = Binary3; }

                // Binary4 is placed by HowToShuffle.B4. Each block writes at most one output field
                // and reads only its own parameter. Block order therefore affects the result only
                // where two table entries name the same field.
                if (HowToShuffle.B4 == 1) { BinaryShuffled.B1 = Binary4; }
                else if (HowToShuffle.B4 == 2) { BinaryShuffled.B2 = Binary4; }
                else if (HowToShuffle.B4 == 3) { BinaryShuffled.B3 = Binary4; }
                else if (HowToShuffle.B4 == 4) { BinaryShuffled.B4 = Binary4; }
                else if (HowToShuffle.B4 == 5) { BinaryShuffled.B5 = Binary4; }
                else if (HowToShuffle.B4 == 6) { BinaryShuffled.B6 = Binary4; }
                else if (HowToShuffle.B4 == 7) { BinaryShuffled.B7 = Binary4; }
                else if (HowToShuffle.B4 == 8) { BinaryShuffled.B8 = Binary4; }
                else if (HowToShuffle.B4 == 9) { BinaryShuffled.B9 = Binary4; }
                else if (HowToShuffle.B4 == 10) { BinaryShuffled.B10 = Binary4; }
                else if (HowToShuffle.B4 == 11) { BinaryShuffled.B11 = Binary4; }
                else if (HowToShuffle.B4 == 12) { BinaryShuffled.B12 = Binary4; }
                else if (HowToShuffle.B4 == 13) { BinaryShuffled.B13 = Binary4; }
                else if (HowToShuffle.B4 == 14) { BinaryShuffled.B14 = Binary4; }
                else if (HowToShuffle.B4 == 15) { BinaryShuffled.B15 = Binary4; }
                else if (HowToShuffle.B4 == 16) { BinaryShuffled.B16 = Binary4; }

                // Binary5 is placed by HowToShuffle.B5. With the identity table, where Bn = n for
                // every n, each byte lands in the field of its own number, and the result keeps
                // the input order unchanged.
                if (HowToShuffle.B5 == 1) { BinaryShuffled.B1 = Binary5; }
                else if (HowToShuffle.B5 == 2) { BinaryShuffled.B2 = Binary5; }
                else if (HowToShuffle.B5 == 3) { BinaryShuffled.B3 = Binary5; }
                else if (HowToShuffle.B5 == 4) { BinaryShuffled.B4 = Binary5; }
                else if (HowToShuffle.B5 == 5) { BinaryShuffled.B5 = Binary5; }
                else if (HowToShuffle.B5 == 6) { BinaryShuffled.B6 = Binary5; }
                else if (HowToShuffle.B5 == 7) { BinaryShuffled.B7 = Binary5; }
                else if (HowToShuffle.B5 == 8) { BinaryShuffled.B8 = Binary5; }
                else if (HowToShuffle.B5 == 9) { BinaryShuffled.B9 = Binary5; }
                else if (HowToShuffle.B5 == 10) { BinaryShuffled.B10 = Binary5; }
                else if (HowToShuffle.B5 == 11) { BinaryShuffled.B11 = Binary5; }
                else if (HowToShuffle.B5 == 12) { BinaryShuffled.B12 = Binary5; }
                else if (HowToShuffle.B5 == 13) { BinaryShuffled.B13 = Binary5; }
                else if (HowToShuffle.B5 == 14) { BinaryShuffled.B14 = Binary5; }
                else if (HowToShuffle.B5 == 15) { BinaryShuffled.B15 = Binary5; }
                else if (HowToShuffle.B5 == 16) { BinaryShuffled.B16 = Binary5; }

                // Binary6 is placed by HowToShuffle.B6. When the table is a full permutation of 1
                // to 16, every output field receives exactly one input. No field then keeps its
                // starting value, and no input is dropped.
                if (HowToShuffle.B6 == 1) { BinaryShuffled.B1 = Binary6; }
                else if (HowToShuffle.B6 == 2) { BinaryShuffled.B2 = Binary6; }
                else if (HowToShuffle.B6 == 3) { BinaryShuffled.B3 = Binary6; }
                else if (HowToShuffle.B6 == 4) { BinaryShuffled.B4 = Binary6; }
                else if (HowToShuffle.B6 == 5) { BinaryShuffled.B5 = Binary6; }
                else if (HowToShuffle.B6 == 6) { BinaryShuffled.B6 = Binary6; }
                else if (HowToShuffle.B6 == 7) { BinaryShuffled.B7 = Binary6; }
                else if (HowToShuffle.B6 == 8) { BinaryShuffled.B8 = Binary6; }
                else if (HowToShuffle.B6 == 9) { BinaryShuffled.B9 = Binary6; }
                else if (HowToShuffle.B6 == 10) { BinaryShuffled.B10 = Binary6; }
                else if (HowToShuffle.B6 == 11) { BinaryShuffled.B11 = Binary6; }
                else if (HowToShuffle.B6 == 12) { BinaryShuffled.B12 = Binary6; }
                else if (HowToShuffle.B6 == 13) { BinaryShuffled.B13 = Binary6; }
                else if (HowToShuffle.B6 == 14) { BinaryShuffled.B14 = Binary6; }
                else if (HowToShuffle.B6 == 15) { BinaryShuffled.B15 = Binary6; }
                else if (HowToShuffle.B6 == 16) { BinaryShuffled.B16 = Binary6; }

                // Binary7 is placed by HowToShuffle.B7. The table value is only compared against
                // the constants 1 to 16, so an entry outside that range simply matches nothing and
                // raises no error. The byte is silently left out of the result.
                if (HowToShuffle.B7 == 1) { BinaryShuffled.B1 = Binary7; }
                else if (HowToShuffle.B7 == 2) { BinaryShuffled.B2 = Binary7; }
                else if (HowToShuffle.B7 == 3) { BinaryShuffled.B3 = Binary7; }
                else if (HowToShuffle.B7 == 4) { BinaryShuffled.B4 = Binary7; }
                else if (HowToShuffle.B7 == 5) { BinaryShuffled.B5 = Binary7; }
                else if (HowToShuffle.B7 == 6) { BinaryShuffled.B6 = Binary7; }
                else if (HowToShuffle.B7 == 7) { BinaryShuffled.B7 = Binary7; }
                else if (HowToShuffle.B7 == 8) { BinaryShuffled.B8 = Binary7; }
                else if (HowToShuffle.B7 == 9) { BinaryShuffled.B9 = Binary7; }
                else if (HowToShuffle.B7 == 10) { BinaryShuffled.B10 = Binary7; }
                else if (HowToShuffle.B7 == 11) { BinaryShuffled.B11 = Binary7; }
                else if (HowToShuffle.B7 == 12) { BinaryShuffled.B12 = Binary7; }
                else if (HowToShuffle.B7 == 13) { BinaryShuffled.B13 = Binary7; }
                else if (HowToShuffle.B7 == 14) { BinaryShuffled.B14 = Binary7; }
                else if (HowToShuffle.B7 == 15) { BinaryShuffled.B15 = Binary7; }
                else if (HowToShuffle.B7 == 16) { BinaryShuffled.B16 = Binary7; }

                // Binary8 is placed by HowToShuffle.B8. For example, B8 = 1 moves Binary8 to the
                // front of the result, into BinaryShuffled.B1, where a later block could still
                // overwrite it if another entry also holds 1.
                if (HowToShuffle.B8 == 1) { BinaryShuffled.B1 = Binary8; }
                else if (HowToShuffle.B8 == 2) { BinaryShuffled.B2 = Binary8; }
                else if (HowToShuffle.B8 == 3) { BinaryShuffled.B3 = Binary8; }
                else if (HowToShuffle.B8 == 4) { BinaryShuffled.B4 = Binary8; }
                else if (HowToShuffle.B8 == 5) { BinaryShuffled.B5 = Binary8; }
                else if (HowToShuffle.B8 == 6) { BinaryShuffled.B6 = Binary8; }
                else if (HowToShuffle.B8 == 7) { BinaryShuffled.B7 = Binary8; }
                else if (HowToShuffle.B8 == 8) { BinaryShuffled.B8 = Binary8; }
                else if (HowToShuffle.B8 == 9) { BinaryShuffled.B9 = Binary8; }
                else if (HowToShuffle.B8 == 10) { BinaryShuffled.B10 = Binary8; }
                else if (HowToShuffle.B8 == 11) { BinaryShuffled.B11 = Binary8; }
                else if (HowToShuffle.B8 == 12) { BinaryShuffled.B12 = Binary8; }
                else if (HowToShuffle.B8 == 13) { BinaryShuffled.B13 = Binary8; }
                else if (HowToShuffle.B8 == 14) { BinaryShuffled.B14 = Binary8; }
                else if (HowToShuffle.B8 == 15) { BinaryShuffled.B15 = Binary8; }
                else if (HowToShuffle.B8 == 16) { BinaryShuffled.B16 = Binary8; }

                // Binary9 is placed by HowToShuffle.B9. Any change to the cases here must be
                // mirrored in the gather branch below, where B9 names which input fills field B9.
                // Otherwise a round trip with the same table no longer restores the input.
                if (HowToShuffle.B9 == 1) { BinaryShuffled.B1 = Binary9; }
                else if (HowToShuffle.B9 == 2) { BinaryShuffled.B2 = Binary9; }
                else if (HowToShuffle.B9 == 3) { BinaryShuffled.B3 = Binary9; }
                else if (HowToShuffle.B9 == 4) { BinaryShuffled.B4 = Binary9; }
                else if (HowToShuffle.B9 == 5) { BinaryShuffled.B5 = Binary9; }
                else if (HowToShuffle.B9 == 6) { BinaryShuffled.B6 = Binary9; }
                else if (HowToShuffle.B9 == 7) { BinaryShuffled.B7 = Binary9; }
                else if (HowToShuffle.B9 == 8) { BinaryShuffled.B8 = Binary9; }
                else if (HowToShuffle.B9 == 9) { BinaryShuffled.B9 = Binary9; }
                else if (HowToShuffle.B9 == 10) { BinaryShuffled.B10 = Binary9; }
                else if (HowToShuffle.B9 == 11) { BinaryShuffled.B11 = Binary9; }
                else if (HowToShuffle.B9 == 12) { BinaryShuffled.B12 = Binary9; }
                else if (HowToShuffle.B9 == 13) { BinaryShuffled.B13 = Binary9; }
                else if (HowToShuffle.B9 == 14) { BinaryShuffled.B14 = Binary9; }
                else if (HowToShuffle.B9 == 15) { BinaryShuffled.B15 = Binary9; }
                else if (HowToShuffle.B9 == 16) { BinaryShuffled.B16 = Binary9; }

                // Binary10 is placed by HowToShuffle.B10. Two inputs swap when their entries point
                // at each other: B10 = 11 and B11 = 10 put Binary10 into field B11 and Binary11
                // into field B10.
                if (HowToShuffle.B10 == 1) { BinaryShuffled.B1 = Binary10; }
                else if (HowToShuffle.B10 == 2) { BinaryShuffled.B2 = Binary10; }
                else if (HowToShuffle.B10 == 3) { BinaryShuffled.B3 = Binary10; }
                else if (HowToShuffle.B10 == 4) { BinaryShuffled.B4 = Binary10; }
                else if (HowToShuffle.B10 == 5) { BinaryShuffled.B5 = Binary10; }
                else if (HowToShuffle.B10 == 6) { BinaryShuffled.B6 = Binary10; }
                else if (HowToShuffle.B10 == 7) { BinaryShuffled.B7 = Binary10; }
                else if (HowToShuffle.B10 == 8) { BinaryShuffled.B8 = Binary10; }
                else if (HowToShuffle.B10 == 9) { BinaryShuffled.B9 = Binary10; }
                else if (HowToShuffle.B10 == 10) { BinaryShuffled.B10 = Binary10; }
                else if (HowToShuffle.B10 == 11) { BinaryShuffled.B11 = Binary10; }
                else if (HowToShuffle.B10 == 12) { BinaryShuffled.B12 = Binary10; }
                else if (HowToShuffle.B10 == 13) { BinaryShuffled.B13 = Binary10; }
                else if (HowToShuffle.B10 == 14) { BinaryShuffled.B14 = Binary10; }
                else if (HowToShuffle.B10 == 15) { BinaryShuffled.B15 = Binary10; }
                else if (HowToShuffle.B10 == 16) { BinaryShuffled.B16 = Binary10; }

                // Binary11 is placed by HowToShuffle.B11, which completes the swap above when B11
                // = 10. Neither write disturbs the other, because each goes to a different field.
                if (HowToShuffle.B11 == 1) { BinaryShuffled.B1 = Binary11; }
                else if (HowToShuffle.B11 == 2) { BinaryShuffled.B2 = Binary11; }
                else if (HowToShuffle.B11 == 3) { BinaryShuffled.B3 = Binary11; }
                else if (HowToShuffle.B11 == 4) { BinaryShuffled.B4 = Binary11; }
                else if (HowToShuffle.B11 == 5) { BinaryShuffled.B5 = Binary11; }
                else if (HowToShuffle.B11 == 6) { BinaryShuffled.B6 = Binary11; }
                else if (HowToShuffle.B11 == 7) { BinaryShuffled.B7 = Binary11; }
                else if (HowToShuffle.B11 == 8) { BinaryShuffled.B8 = Binary11; }
                else if (HowToShuffle.B11 == 9) { BinaryShuffled.B9 = Binary11; }
                else if (HowToShuffle.B11 == 10) { BinaryShuffled.B10 = Binary11; }
                else if (HowToShuffle.B11 == 11) { BinaryShuffled.B11 = Binary11; }
                else if (HowToShuffle.B11 == 12) { BinaryShuffled.B12 = Binary11; }
                else if (HowToShuffle.B11 == 13) { BinaryShuffled.B13 = Binary11; }
                else if (HowToShuffle.B11 == 14) { BinaryShuffled.B14 = Binary11; }
                else if (HowToShuffle.B11 == 15) { BinaryShuffled.B15 = Binary11; }
                else if (HowToShuffle.B11 == 16) { BinaryShuffled.B16 = Binary11; }

                // Binary12 is placed by HowToShuffle.B12. This branch computes field[Bn] = input
                // n, so its inverse is field n = input[Bn], which is exactly what the gather
                // branch computes.
                if (HowToShuffle.B12 == 1) { BinaryShuffled.B1 = Binary12; }
                else if (HowToShuffle.B12 == 2) { BinaryShuffled.B2 = Binary12; }
                else if (HowToShuffle.B12 == 3) { BinaryShuffled.B3 = Binary12; }
                else if (HowToShuffle.B12 == 4) { BinaryShuffled.B4 = Binary12; }
                else if (HowToShuffle.B12 == 5) { BinaryShuffled.B5 = Binary12; }
                else if (HowToShuffle.B12 == 6) { BinaryShuffled.B6 = Binary12; }
                else if (HowToShuffle.B12 == 7) { BinaryShuffled.B7 = Binary12; }
                else if (HowToShuffle.B12 == 8) { BinaryShuffled.B8 = Binary12; }
                else if (HowToShuffle.B12 == 9) { BinaryShuffled.B9 = Binary12; }
                else if (HowToShuffle.B12 == 10) { BinaryShuffled.B10 = Binary12; }
                else if (HowToShuffle.B12 == 11) { BinaryShuffled.B11 = Binary12; }
                else if (HowToShuffle.B12 == 12) { BinaryShuffled.B12 = Binary12; }
                else if (HowToShuffle.B12 == 13) { BinaryShuffled.B13 = Binary12; }
                else if (HowToShuffle.B12 == 14) { BinaryShuffled.B14 = Binary12; }
                else if (HowToShuffle.B12 == 15) { BinaryShuffled.B15 = Binary12; }
                else if (HowToShuffle.B12 == 16) { BinaryShuffled.B16 = Binary12; }

                // Binary13 is placed by HowToShuffle.B13. The field written is chosen by the table
                // value, not by the block, so any of the sixteen blocks may write any field. The
                // result can only be read after all sixteen blocks have run.
                if (HowToShuffle.B13 == 1) { BinaryShuffled.B1 = Binary13; }
                else if (HowToShuffle.B13 == 2) { BinaryShuffled.B2 = Binary13; }
                else if (HowToShuffle.B13 == 3) { BinaryShuffled.B3 = Binary13; }
                else if (HowToShuffle.B13 == 4) { BinaryShuffled.B4 = Binary13; }
                else if (HowToShuffle.B13 == 5) { BinaryShuffled.B5 = Binary13; }
                else if (HowToShuffle.B13 == 6) { BinaryShuffled.B6 = Binary13; }
                else if (HowToShuffle.B13 == 7) { BinaryShuffled.B7 = Binary13; }
                else if (HowToShuffle.B13 == 8) { BinaryShuffled.B8 = Binary13; }
                else if (HowToShuffle.B13 == 9) { BinaryShuffled.B9 = Binary13; }
                else if (HowToShuffle.B13 == 10) { BinaryShuffled.B10 = Binary13; }
                else if (HowToShuffle.B13 == 11) { BinaryShuffled.B11 = Binary13; }
                else if (HowToShuffle.B13 == 12) { BinaryShuffled.B12 = Binary13; }
                else if (HowToShuffle.B13 == 13) { BinaryShuffled.B13 = Binary13; }
                else if (HowToShuffle.B13 == 14) { BinaryShuffled.B14 = Binary13; }
                else if (HowToShuffle.B13 == 15) { BinaryShuffled.B15 = Binary13; }
                else if (HowToShuffle.B13 == 16) { BinaryShuffled.B16 = Binary13; }

                // Binary14 is placed by HowToShuffle.B14. For example, B14 = 14 leaves Binary14 in
                // place at field B14, as in the identity table.
                if (HowToShuffle.B14 == 1) { BinaryShuffled.B1 = Binary14; }
                else if (HowToShuffle.B14 == 2) { BinaryShuffled.B2 = Binary14; }
                else if (HowToShuffle.B14 == 3) { BinaryShuffled.B3 = Binary14; }
                else if (HowToShuffle.B14 == 4) { BinaryShuffled.B4 = Binary14; }
                else if (HowToShuffle.B14 == 5) { BinaryShuffled.B5 = Binary14; }
                else if (HowToShuffle.B14 == 6) { BinaryShuffled.B6 = Binary14; }
                else if (HowToShuffle.B14 == 7) { BinaryShuffled.B7 = Binary14; }
                else if (HowToShuffle.B14 == 8) { BinaryShuffled.B8 = Binary14; }
                else if (HowToShuffle.B14 == 9) { BinaryShuffled.B9 = Binary14; }
                else if (HowToShuffle.B14 == 10) { BinaryShuffled.B10 = Binary14; }
                else if (HowToShuffle.B14 == 11) { BinaryShuffled.B11 = Binary14; }
                else if (HowToShuffle.B14 == 12) { BinaryShuffled.B12 = Binary14; }
                else if (HowToShuffle.B14 == 13) { BinaryShuffled.B13 = Binary14; }
                else if (HowToShuffle.B14 == 14) { BinaryShuffled.B14 = Binary14; }
                else if (HowToShuffle.B14 == 15) { BinaryShuffled.B15 = Binary14; }
                else if (HowToShuffle.B14 == 16) { BinaryShuffled.B16 = Binary14; }

                // Binary15 is placed by HowToShuffle.B15. Only each entry's own value is tested.
                // Nothing checks whether the table is a permutation, so repeated or missing
                // positions pass through without notice.
                if (HowToShuffle.B15 == 1) { BinaryShuffled.B1 = Binary15; }
                else if (HowToShuffle.B15 == 2) { BinaryShuffled.B2 = Binary15; }
                else if (HowToShuffle.B15 == 3) { BinaryShuffled.B3 = Binary15; }
                else if (HowToShuffle.B15 == 4) { BinaryShuffled.B4 = Binary15; }
                else if (HowToShuffle.B15 == 5) { BinaryShuffled.B5 = Binary15; }
                else if (HowToShuffle.B15 == 6) { BinaryShuffled.B6 = Binary15; }
                else if (HowToShuffle.B15 == 7) { BinaryShuffled.B7 = Binary15; }
                else if (HowToShuffle.B15 == 8) { BinaryShuffled.B8 = Binary15; }
                else if (HowToShuffle.B15 == 9) { BinaryShuffled.B9 = Binary15; }
                else if (HowToShuffle.B15 == 10) { BinaryShuffled.B10 = Binary15; }
                else if (HowToShuffle.B15 == 11) { BinaryShuffled.B11 = Binary15; }
                else if (HowToShuffle.B15 == 12) { BinaryShuffled.B12 = Binary15; }
                else if (HowToShuffle.B15 == 13) { BinaryShuffled.B13 = Binary15; }
                else if (HowToShuffle.B15 == 14) { BinaryShuffled.B14 = Binary15; }
                else if (HowToShuffle.B15 == 15) { BinaryShuffled.B15 = Binary15; }
                else if (HowToShuffle.B15 == 16) { BinaryShuffled.B16 = Binary15; }

                // Binary16 is placed by HowToShuffle.B16. This is the last scatter step, so its
                // write wins any collision with an earlier entry. For example, B1 = 16 and B16 =
                // 16 leave Binary16, not Binary1, in BinaryShuffled.B16.
                if (HowToShuffle.B16 == 1) { BinaryShuffled.B1 = Binary16; }
                else if (HowToShuffle.B16 == 2) { BinaryShuffled.B2 = Binary16; }
                else if (HowToShuffle.B16 == 3) { BinaryShuffled.B3 = Binary16; }
                else if (HowToShuffle.B16 == 4) { BinaryShuffled.B4 = Binary16; }
                else if (HowToShuffle.B16 == 5) { BinaryShuffled.B5 = Binary16; }
                else if (HowToShuffle.B16 == 6) { BinaryShuffled.B6 = Binary16; }
                else if (HowToShuffle.B16 == 7) { BinaryShuffled.B7 = Binary16; }
                else if (HowToShuffle.B16 == 8) { BinaryShuffled.B8 = Binary16; }
                else if (HowToShuffle.B16 == 9) { BinaryShuffled.B9 = Binary16; }
                else if (HowToShuffle.B16 == 10) { BinaryShuffled.B10 = Binary16; }
                else if (HowToShuffle.B16 == 11) { BinaryShuffled.B11 = Binary16; }
                else if (HowToShuffle.B16 == 12) { BinaryShuffled.B12 = Binary16; }
                else if (HowToShuffle.B16 == 13) { BinaryShuffled.B13 = Binary16; }
                else if (HowToShuffle.B16 == 14) { BinaryShuffled.B14 = Binary16; }
                else if (HowToShuffle.B16 == 15) { BinaryShuffled.B15 = Binary16; }
                else if (HowToShuffle.B16 == 16) { BinaryShuffled.B16 = Binary16; }
            }
            else
            {
                // Gather step for the first output field: BinaryShuffled.B1 takes the input whose
                // number HowToShuffle.B1 holds, so B1 = 4 copies Binary4 into the front field.
                // Here each table entry belongs to an output, not to an input. A value outside 1
                // to 16 leaves B1 at its starting value.
                if (HowToShuffle.B1 == 1) { BinaryShuffled.B1 = Binary1; }
                else if (HowToShuffle.B1 == 2) { BinaryShuffled.B1 = Binary2; }
                else if (HowToShuffle.B1 == 3) { BinaryShuffled.B1 = Binary3; }
                else if (HowToShuffle.B1 == 4) { BinaryShuffled.B1 = Binary4; }
                else if (HowToShuffle.B1 == 5) { BinaryShuffled.B1 = Binary5; }
                else if (HowToShuffle.B1 == 6) { BinaryShuffled.B1 = Binary6; }
                else if (HowToShuffle.B1 == 7) { BinaryShuffled.B1 = Binary7; }
                else if (HowToShuffle.B1 == 8) { BinaryShuffled.B1 = Binary8; }
                else if (HowToShuffle.B1 == 9) { BinaryShuffled.B1 = Binary9; }
                else if (HowToShuffle.B1 == 10) { BinaryShuffled.B1 = Binary10; }
                else if (HowToShuffle.B1 == 11) { BinaryShuffled.B1 = Binary11; }
                else if (HowToShuffle.B1 == 12) { BinaryShuffled.B1 = Binary12; }
                else if (HowToShuffle.B1 == 13) { BinaryShuffled.B1 = Binary13; }
                else if (HowToShuffle.B1 == 14) { BinaryShuffled.B1 = Binary14; }
                else if (HowToShuffle.B1 == 15) { BinaryShuffled.B1 = Binary15; }
                else if (HowToShuffle.B1 == 16) { BinaryShuffled.B1 = Binary16; }

                // Field B2 takes the input named by HowToShuffle.B2. Each gather block writes only
                // its own field and reads only the parameters, never the result. Unlike the
                // scatter branch, the blocks here would give the same outcome in any order.
                if (HowToShuffle.B2 == 1) { BinaryShuffled.B2 = Binary1; }
                else if (HowToShuffle.B2 == 2) { BinaryShuffled.B2 = Binary2; }
                else if (HowToShuffle.B2 == 3) { BinaryShuffled.B2 = Binary3; }
                else if (HowToShuffle.B2 == 4) { BinaryShuffled.B2 = Binary4; }
                else if (HowToShuffle.B2 == 5) { BinaryShuffled.B2 = Binary5; }
                else if (HowToShuffle.B2 == 6) { BinaryShuffled.B2 = Binary6; }
                else if (HowToShuffle.B2 == 7) { BinaryShuffled.B2 = Binary7; }
                else if (HowToShuffle.B2 == 8) { BinaryShuffled.B2 = Binary8; }
                else if (HowToShuffle.B2 == 9) { BinaryShuffled.B2 = Binary9; }
                else if (HowToShuffle.B2 == 10) { BinaryShuffled.B2 = Binary10; }
                else if (HowToShuffle.B2 == 11) { BinaryShuffled.B2 = Binary11; }
                else if (HowToShuffle.B2 == 12) { BinaryShuffled.B2 = Binary12; }
                else if (HowToShuffle.B2 == 13) { BinaryShuffled.B2 = Binary13; }
                else if (HowToShuffle.B2 == 14) { BinaryShuffled.B2 = Binary14; }
                else if (HowToShuffle.B2 == 15) { BinaryShuffled.B2 = Binary15; }
                else if (HowToShuffle.B2 == 16) { BinaryShuffled.B2 = Binary16; }

                // Field B3 takes the input named by HowToShuffle.B3. Duplicate table values copy
                // the same input into several fields. For example, B2 = 7 and B3 = 7 put Binary7
                // in both fields, and any input that no entry names is absent from the result.
                if (HowToShuffle.B3 == 1) { BinaryShuffled.B3 = Binary1; }
                else if (HowToShuffle.B3 == 2) { BinaryShuffled.B3 = Binary2; }
                else if (HowToShuffle.B3 == 3) { BinaryShuffled.B3 = Binary3; }
                else if (HowToShuffle.B3 == 4) { BinaryShuffled.B3 = Binary4; }
                else if (HowToShuffle.B3 == 5) { BinaryShuffled.B3 = Binary5; }
                else if (HowToShuffle.B3 == 6) { BinaryShuffled.B3 = Binary6; }
                else if (HowToShuffle.B3 == 7) { BinaryShuffled.B3 = Binary7; }
                else if (HowToShuffle.B3 == 8) { BinaryShuffled.B3 = Binary8; }
                else if (HowToShuffle.B3 == 9) { BinaryShuffled.B3 = Binary9; }
                else if (HowToShuffle.B3 == 10) { BinaryShuffled.B3 = Binary10; }
                else if (HowToShuffle.B3 == 11) { BinaryShuffled.B3 = Binary11; }
                else if (HowToShuffle.B3 == 12) { BinaryShuffled.B3 = Binary12; }
                else if (HowToShuffle.B3 == 13) { BinaryShuffled.B3 = Binary13; }
                else if (HowToShuffle.B3 == 14) { BinaryShuffled.B3 = Binary14; }
                else if (HowToShuffle.B3 == 15) { BinaryShuffled.B3 = Binary15; }
                else if (HowToShuffle.B3 == 16) { BinaryShuffled.B3 = Binary16; }

                // Field B4 takes the input named by HowToShuffle.B4. When this runs on a scatter
                // result made with the same table, the field at position B4 holds the original
                // fourth input, so this step copies that byte back into field B4.
                if (HowToShuffle.B4 == 1) { BinaryShuffled.B4 = Binary1; }
                else if (HowToShuffle.B4 == 2) { BinaryShuffled.B4 = Binary2; }
                else if (HowToShuffle.B4 == 3) { BinaryShuffled.B4 = Binary3; }
                else if (HowToShuffle.B4 == 4) { BinaryShuffled.B4 = Binary4; }
                else if (HowToShuffle.B4 == 5) { BinaryShuffled.B4 = Binary5; }
                else if (HowToShuffle.B4 == 6) { BinaryShuffled.B4 = Binary6; }
                else if (HowToShuffle.B4 == 7) { BinaryShuffled.B4 = Binary7; }
                else if (HowToShuffle.B4 == 8) { BinaryShuffled.B4 = Binary8; }
                else if (HowToShuffle.B4 == 9) { BinaryShuffled.B4 = Binary9; }
                else if (HowToShuffle.B4 == 10) { BinaryShuffled.B4 = Binary10; }
                else if (HowToShuffle.B4 == 11) { BinaryShuffled.B4 = Binary11; }
                else if (HowToShuffle.B4 == 12) { BinaryShuffled.B4 = Binary12; }
                else if (HowToShuffle.B4 == 13) { BinaryShuffled.B4 = Binary13; }
                else if (HowToShuffle.B4 == 14) { BinaryShuffled.B4 = Binary14; }
                else if (HowToShuffle.B4 == 15) { BinaryShuffled.B4 = Binary15; }
                else if (HowToShuffle.B4 == 16) { BinaryShuffled.B4 = Binary16; }

                // Field B5 takes the input named by HowToShuffle.B5. For example, B5 = 16 copies
                // the last input, Binary16, into the fifth field.
                if (HowToShuffle.B5 == 1) { BinaryShuffled.B5 = Binary1; }
                else if (HowToShuffle.B5 == 2) { BinaryShuffled.B5 = Binary2; }
                else if (HowToShuffle.B5 == 3) { BinaryShuffled.B5 = Binary3; }
                else if (HowToShuffle.B5 == 4) { BinaryShuffled.B5 = Binary4; }
                else if (HowToShuffle.B5 == 5) { BinaryShuffled.B5 = Binary5; }
                else if (HowToShuffle.B5 == 6) { BinaryShuffled.B5 = Binary6; }
                else if (HowToShuffle.B5 == 7) { BinaryShuffled.B5 = Binary7; }
                else if (HowToShuffle.B5 == 8) { BinaryShuffled.B5 = Binary8; }
                else if (HowToShuffle.B5 == 9) { BinaryShuffled.B5 = Binary9; }
                else if (HowToShuffle.B5 == 10) { BinaryShuffled.B5 = Binary10; }
                else if (HowToShuffle.B5 == 11) { BinaryShuffled.B5 = Binary11; }
                else if (HowToShuffle.B5 == 12) { BinaryShuffled.B5 = Binary12; }
                else if (HowToShuffle.B5 == 13) { BinaryShuffled.B5 = Binary13; }
                else if (HowToShuffle.B5 == 14) { BinaryShuffled.B5 = Binary14; }
                else if (HowToShuffle.B5 == 15) { BinaryShuffled.B5 = Binary15; }
                else if (HowToShuffle.B5 == 16) { BinaryShuffled.B5 = Binary16; }

                // Field B6 takes the input named by HowToShuffle.B6. With the identity table each
                // field copies its own input, giving the same unchanged order as the scatter
                // branch.
                if (HowToShuffle.B6 == 1) { BinaryShuffled.B6 = Binary1; }
                else if (HowToShuffle.B6 == 2) { BinaryShuffled.B6 = Binary2; }
                else if (HowToShuffle.B6 == 3) { BinaryShuffled.B6 = Binary3; }
                else if (HowToShuffle.B6 == 4) { BinaryShuffled.B6 = Binary4; }
                else if (HowToShuffle.B6 == 5) { BinaryShuffled.B6 = Binary5; }
                else if (HowToShuffle.B6 == 6) { BinaryShuffled.B6 = Binary6; }
                else if (HowToShuffle.B6 == 7) { BinaryShuffled.B6 = Binary7; }
                else if (HowToShuffle.B6 == 8) { BinaryShuffled.B6 = Binary8; }
                else if (HowToShuffle.B6 == 9) { BinaryShuffled.B6 = Binary9; }
                else if (HowToShuffle.B6 == 10) { BinaryShuffled.B6 = Binary10; }
                else if (HowToShuffle.B6 == 11) { BinaryShuffled.B6 = Binary11; }
                else if (HowToShuffle.B6 == 12) { BinaryShuffled.B6 = Binary12; }
                else if (HowToShuffle.B6 == 13) { BinaryShuffled.B6 = Binary13; }
                else if (HowToShuffle.B6 == 14) { BinaryShuffled.B6 = Binary14; }
                else if (HowToShuffle.B6 == 15) { BinaryShuffled.B6 = Binary15; }
                else if (HowToShuffle.B6 == 16) { BinaryShuffled.B6 = Binary16; }

                // Field B7 takes the input named by HowToShuffle.B7. Gathering first and then
                // scattering with the same permutation table also restores the input. The gather
                // sets field n to input Bn, and the scatter then sends field n back to position
                // Bn.
                if (HowToShuffle.B7 == 1) { BinaryShuffled.B7 = Binary1; }
                else if (HowToShuffle.B7 == 2) { BinaryShuffled.B7 = Binary2; }
                else if (HowToShuffle.B7 == 3) { BinaryShuffled.B7 = Binary3; }
                else if (HowToShuffle.B7 == 4) { BinaryShuffled.B7 = Binary4; }
                else if (HowToShuffle.B7 == 5) { BinaryShuffled.B7 = Binary5; }
                else if (HowToShuffle.B7 == 6) { BinaryShuffled.B7 = Binary6; }
                else if (HowToShuffle.B7 == 7) { BinaryShuffled.B7 = Binary7; }
                else if (HowToShuffle.B7 == 8) { BinaryShuffled.B7 = Binary8; }
                else if (HowToShuffle.B7 == 9) { BinaryShuffled.B7 = Binary9; }
                else if (HowToShuffle.B7 == 10) { BinaryShuffled.B7 = Binary10; }
                else if (HowToShuffle.B7 == 11) { BinaryShuffled.B7 = Binary11; }
                else if (HowToShuffle.B7 == 12) { BinaryShuffled.B7 = Binary12; }
                else if (HowToShuffle.B7 == 13) { BinaryShuffled.B7 = Binary13; }
                else if (HowToShuffle.B7 == 14) { BinaryShuffled.B7 = Binary14; }
                else if (HowToShuffle.B7 == 15) { BinaryShuffled.B7 = Binary15; }
                else if (HowToShuffle.B7 == 16) { BinaryShuffled.B7 = Binary16; }

                // Field B8 takes the input named by HowToShuffle.B8. For a swap table with B8 = 9
                // and B9 = 8, both branches give the same result, since a swap is its own inverse.
                if (HowToShuffle.B8 == 1) { BinaryShuffled.B8 = Binary1; }
                else if (HowToShuffle.B8 == 2) { BinaryShuffled.B8 = Binary2; }
                else if (HowToShuffle.B8 == 3) { BinaryShuffled.B8 = Binary3; }
                else if (HowToShuffle.B8 == 4) { BinaryShuffled.B8 = Binary4; }
                else if (HowToShuffle.B8 == 5) { BinaryShuffled.B8 = Binary5; }
                else if (HowToShuffle.B8 == 6) { BinaryShuffled.B8 = Binary6; }
                else if (HowToShuffle.B8 == 7) { BinaryShuffled.B8 = Binary7; }
                else if (HowToShuffle.B8 == 8) { BinaryShuffled.B8 = Binary8; }
                else if (HowToShuffle.B8 == 9) { BinaryShuffled.B8 = Binary9; }
                else if (HowToShuffle.B8 == 10) { BinaryShuffled.B8 = Binary10; }
                else if (HowToShuffle.B8 == 11) { BinaryShuffled.B8 = Binary11; }
                else if (HowToShuffle.B8 == 12) { BinaryShuffled.B8 = Binary12; }
                else if (HowToShuffle.B8 == 13) { BinaryShuffled.B8 = Binary13; }
                else if (HowToShuffle.B8 == 14) { BinaryShuffled.B8 = Binary14; }
                else if (HowToShuffle.B8 == 15) { BinaryShuffled.B8 = Binary15; }
                else if (HowToShuffle.B8 == 16) { BinaryShuffled.B8 = Binary16; }

                // Field B9 takes the input named by HowToShuffle.B9. With B9 = 8 this is the other
                // half of the swap above: Binary8 lands in field B9 while Binary9 lands in field
                // B8.
                if (HowToShuffle.B9 == 1) { BinaryShuffled.B9 = Binary1; }
                else if (HowToShuffle.B9 == 2) { BinaryShuffled.B9 = Binary2; }
                else if (HowToShuffle.B9 == 3) { BinaryShuffled.B9 = Binary3; }
                else if (HowToShuffle.B9 == 4) { BinaryShuffled.B9 = Binary4; }
                else if (HowToShuffle.B9 == 5) { BinaryShuffled.B9 = Binary5; }
                else if (HowToShuffle.B9 == 6) { BinaryShuffled.B9 = Binary6; }
                else if (HowToShuffle.B9 == 7) { BinaryShuffled.B9 = Binary7; }
                else if (HowToShuffle.B9 == 8) { BinaryShuffled.B9 = Binary8; }
                else if (HowToShuffle.B9 == 9) { BinaryShuffled.B9 = Binary9; }
                else if (HowToShuffle.B9 == 10) { BinaryShuffled.B9 = Binary10; }
                else if (HowToShuffle.B9 == 11) { BinaryShuffled.B9 = Binary11; }
                else if (HowToShuffle.B9 == 12) { BinaryShuffled.B9 = Binary12; }
                else if (HowToShuffle.B9 == 13) { BinaryShuffled.B9 = Binary13; }
                else if (HowToShuffle.B9 == 14) { BinaryShuffled.B9 = Binary14; }
                else if (HowToShuffle.B9 == 15) { BinaryShuffled.B9 = Binary15; }
                else if (HowToShuffle.B9 == 16) { BinaryShuffled.B9 = Binary16; }

                // Field B10 takes the input named by HowToShuffle.B10. For a three-way cycle the
                // two branches differ. With B10 = 11, B11 = 12, B12 = 10, gathering fills fields
                // 10 to 12 with (input11, input12, input10). Scattering sends input10 to 11,
                // input11 to 12 and input12 to 10, giving (input12, input10, input11).
                if (HowToShuffle.B10 == 1) { BinaryShuffled.B10 = Binary1; }
                else if (HowToShuffle.B10 == 2) { BinaryShuffled.B10 = Binary2; }
                else if (HowToShuffle.B10 == 3) { BinaryShuffled.B10 = Binary3; }
                else if (HowToShuffle.B10 == 4) { BinaryShuffled.B10 = Binary4; }
                else if (HowToShuffle.B10 == 5) { BinaryShuffled.B10 = Binary5; }
                else if (HowToShuffle.B10 == 6) { BinaryShuffled.B10 = Binary6; }
                else if (HowToShuffle.B10 == 7) { BinaryShuffled.B10 = Binary7; }
                else if (HowToShuffle.B10 == 8) { BinaryShuffled.B10 = Binary8; }
                else if (HowToShuffle.B10 == 9) { BinaryShuffled.B10 = Binary9; }
                else if (HowToShuffle.B10 == 10) { BinaryShuffled.B10 = Binary10; }
                else if (HowToShuffle.B10 == 11) { BinaryShuffled.B10 = Binary11; }
                else if (HowToShuffle.B10 == 12) { BinaryShuffled.B10 = Binary12; }
                else if (HowToShuffle.B10 == 13) { BinaryShuffled.B10 = Binary13; }
                else if (HowToShuffle.B10 == 14) { BinaryShuffled.B10 = Binary14; }
                else if (HowToShuffle.B10 == 15) { BinaryShuffled.B10 = Binary15; }
                else if (HowToShuffle.B10 == 16) { BinaryShuffled.B10 = Binary16; }

                // Field B11 takes the input named by HowToShuffle.B11. No check ensures the table
                // is a permutation. A caller who needs this branch to undo a scatter must pass the
                // same table, with each position appearing once.
                if (HowToShuffle.B11 == 1) { BinaryShuffled.B11 = Binary1; }
                else if (HowToShuffle.B11 == 2) { BinaryShuffled.B11 = Binary2; }
                else if (HowToShuffle.B11 == 3) { BinaryShuffled.B11 = Binary3; }
                else if (HowToShuffle.B11 == 4) { BinaryShuffled.B11 = Binary4; }
                else if (HowToShuffle.B11 == 5) { BinaryShuffled.B11 = Binary5; }
                else if (HowToShuffle.B11 == 6) { BinaryShuffled.B11 = Binary6; }
                else if (HowToShuffle.B11 == 7) { BinaryShuffled.B11 = Binary7; }
                else if (HowToShuffle.B11 == 8) { BinaryShuffled.B11 = Binary8; }
                else if (HowToShuffle.B11 == 9) { BinaryShuffled.B11 = Binary9; }
                else if (HowToShuffle.B11 == 10) { BinaryShuffled.B11 = Binary10; }
                else if (HowToShuffle.B11 == 11) { BinaryShuffled.B11 = Binary11; }
                else if (HowToShuffle.B11 == 12) { BinaryShuffled.B11 = Binary12; }
                else if (HowToShuffle.B11 == 13) { BinaryShuffled.B11 = Binary13; }
                else if (HowToShuffle.B11 == 14) { BinaryShuffled.B11 = Binary14; }
                else if (HowToShuffle.B11 == 15) { BinaryShuffled.B11 = Binary15; }
                else if (HowToShuffle.B11 == 16) { BinaryShuffled.B11 = Binary16; }

                // Field B12 takes the input named by HowToShuffle.B12. The chain stops at the
                // first match, so at most one assignment runs for this field on each call.
                if (HowToShuffle.B12 == 1) { BinaryShuffled.B12 = Binary1; }
                else if (HowToShuffle.B12 == 2) { BinaryShuffled.B12 = Binary2; }
                else if (HowToShuffle.B12 == 3) { BinaryShuffled.B12 = Binary3; }
                else if (HowToShuffle.B12 == 4) { BinaryShuffled.B12 = Binary4; }
                else if (HowToShuffle.B12 == 5) { BinaryShuffled.B12 = Binary5; }
                else if (HowToShuffle.B12 == 6) { BinaryShuffled.B12 = Binary6; }
                else if (HowToShuffle.B12 == 7) { BinaryShuffled.B12 = Binary7; }
                else if (HowToShuffle.B12 == 8) { BinaryShuffled.B12 = Binary8; }
                else if (HowToShuffle.B12 == 9) { BinaryShuffled.B12 = Binary9; }
                else if (HowToShuffle.B12 == 10) { BinaryShuffled.B12 = Binary10; }
                else if (HowToShuffle.B12 == 11) { BinaryShuffled.B12 = Binary11; }
                else if (HowToShuffle.B12 == 12) { BinaryShuffled.B12 = Binary12; }
                else if (HowToShuffle.B12 == 13) { BinaryShuffled.B12 = Binary13; }
                else if (HowToShuffle.B12 == 14) { BinaryShuffled.B12 = Binary14; }
                else if (HowToShuffle.B12 == 15) { BinaryShuffled.B12 = Binary15; }
                else if (HowToShuffle.B12 == 16) { BinaryShuffled.B12 = Binary16; }

                // Field B13 takes the input named by HowToShuffle.B13. For example, B13 = 1 copies
                // Binary1 into field B13, and Binary1 may also appear in other fields if other
                // entries hold 1.
                if (HowToShuffle.B13 == 1) { BinaryShuffled.B13 = Binary1; }
                else if (HowToShuffle.B13 == 2) { BinaryShuffled.B13 = Binary2; }
                else if (HowToShuffle.B13 == 3) { BinaryShuffled.B13 = Binary3; }
                else if (HowToShuffle.B13 == 4) { BinaryShuffled.B13 = Binary4; }
                else if (HowToShuffle.B13 == 5) { BinaryShuffled.B13 = Binary5; }
                else if (HowToShuffle.B13 == 6) { BinaryShuffled.B13 = Binary6; }
                else if (HowToShuffle.B13 == 7) { BinaryShuffled.B13 = Binary7; }
                else if (HowToShuffle.B13 == 8) { BinaryShuffled.B13 = Binary8; }
                else if (HowToShuffle.B13 == 9) { BinaryShuffled.B13 = Binary9; }
                else if (HowToShuffle.B13 == 10) { BinaryShuffled.B13 = Binary10; }
                else if (HowToShuffle.B13 == 11) { BinaryShuffled.B13 = Binary11; }
                else if (HowToShuffle.B13 == 12) { BinaryShuffled.B13 = Binary12; }
                else if (HowToShuffle.B13 == 13) { BinaryShuffled.B13 = Binary13; }
                else if (HowToShuffle.B13 == 14) { BinaryShuffled.B13 = Binary14; }
                else if (HowToShuffle.B13 == 15) { BinaryShuffled.B13 = Binary15; }
                else if (HowToShuffle.B13 == 16) { BinaryShuffled.B13 = Binary16; }

                // Field B14 takes the input named by HowToShuffle.B14. A table value of 0 matches
                // no branch, so field B14 keeps its starting value and no input fills it.
                if (HowToShuffle.B14 == 1) { BinaryShuffled.B14 = Binary1; }
                else if (HowToShuffle.B14 == 2) { BinaryShuffled.B14 = Binary2; }
                else if (HowToShuffle.B14 == 3) { BinaryShuffled.B14 = Binary3; }
                else if (HowToShuffle.B14 == 4) { BinaryShuffled.B14 = Binary4; }
                else if (HowToShuffle.B14 == 5) { BinaryShuffled.B14 = Binary5; }
                else if (HowToShuffle.B14 == 6) { BinaryShuffled.B14 = Binary6; }
                else if (HowToShuffle.B14 == 7) { BinaryShuffled.B14 = Binary7; }
                else if (HowToShuffle.B14 == 8) { BinaryShuffled.B14 = Binary8; }
                else if (HowToShuffle.B14 == 9) { BinaryShuffled.B14 = Binary9; }
                else if (HowToShuffle.B14 == 10) { BinaryShuffled.B14 = Binary10; }
                else if (HowToShuffle.B14 == 11) { BinaryShuffled.B14 = Binary11; }
                else if (HowToShuffle.B14 == 12) { BinaryShuffled.B14 = Binary12; }
                else if (HowToShuffle.B14 == 13) { BinaryShuffled.B14 = Binary13; }
                else if (HowToShuffle.B14 == 14) { BinaryShuffled.B14 = Binary14; }
                else if (HowToShuffle.B14 == 15) { BinaryShuffled.B14 = Binary15; }
                else if (HowToShuffle.B14 == 16) { BinaryShuffled.B14 = Binary16; }

                // Field B15 takes the input named by HowToShuffle.B15. The inputs are plain byte
                // parameters, so copying one into several fields never changes the other fields or
                // the caller's values.
                if (HowToShuffle.B15 == 1) { BinaryShuffled.B15 = Binary1; }
                else if (HowToShuffle.B15 == 2) { BinaryShuffled.B15 = Binary2; }
                else if (HowToShuffle.B15 == 3) { BinaryShuffled.B15 = Binary3; }
                else if (HowToShuffle.B15 == 4) { BinaryShuffled.B15 = Binary4; }
                else if (HowToShuffle.B15 == 5) { BinaryShuffled.B15 = Binary5; }
                else if (HowToShuffle.B15 == 6) { BinaryShuffled.B15 = Binary6; }
                else if (HowToShuffle.B15 == 7) { BinaryShuffled.B15 = Binary7; }
                else if (HowToShuffle.B15 == 8) { BinaryShuffled.B15 = Binary8; }
                else if (HowToShuffle.B15 == 9) { BinaryShuffled.B15 = Binary9; }
                else if (HowToShuffle.B15 == 10) { BinaryShuffled.B15 = Binary10; }
                else if (HowToShuffle.B15 == 11) { BinaryShuffled.B15 = Binary11; }
                else if (HowToShuffle.B15 == 12) { BinaryShuffled.B15 = Binary12; }
                else if (HowToShuffle.B15 == 13) { BinaryShuffled.B15 = Binary13; }
                else if (HowToShuffle.B15 == 14) { BinaryShuffled.B15 = Binary14; }
                else if (HowToShuffle.B15 == 15) { BinaryShuffled.B15 = Binary15; }
                else if (HowToShuffle.B15 == 16) { BinaryShuffled.B15 = Binary16; }

                // Field B16 takes the input named by HowToShuffle.B16. This is the last gather
                // step; after it, every field whose table entry lies in 1 to 16 holds its chosen
                // input.
                if (HowToShuffle.B16 == 1) { BinaryShuffled.B16 = Binary1; }
                else if (HowToShuffle.B16 == 2) { BinaryShuffled.B16 = Binary2; }
                else if (HowToShuffle.B16 == 3) { BinaryShuffled.B16 = Binary3; }
                else if (HowToShuffle.B16 == 4) { BinaryShuffled.B16 = Binary4; }
                else if (HowToShuffle.B16 == 5) { BinaryShuffled.B16 = Binary5; }
                else if (HowToShuffle.B16 == 6) { BinaryShuffled.B16 = Binary6; }
                else if (HowToShuffle.B16 == 7) { BinaryShuffled.B16 = Binary7; }
                else if (HowToShuffle.B16 == 8) { BinaryShuffled.B16 = Binary8; }
                else if (HowToShuffle.B16 == 9) { BinaryShuffled.B16 = Binary9; }
                else if (HowToShuffle.B16 == 10) { BinaryShuffled.B16 = Binary10; }
                else if (HowToShuffle.B16 == 11) { BinaryShuffled.B16 = Binary11; }
                else if (HowToShuffle.B16 == 12) { BinaryShuffled.B16 = Binary12; }
                else if (HowToShuffle.B16 == 13) { BinaryShuffled.B16 = Binary13; }
                else if (HowToShuffle.B16 == 14) { BinaryShuffled.B16 = Binary14; }
                else if (HowToShuffle.B16 == 15) { BinaryShuffled.B16 = Binary15; }
                else if (HowToShuffle.B16 == 16) { BinaryShuffled.B16 = Binary16; }
            }

            // Returns the object created at the start, with its fields filled by whichever branch
            // ran. Fields that no table entry reached still hold their starting values, and a
            // caller cannot tell those apart from real data that happens to have the same value.
            return BinaryShuffled;
        }
    }
}
