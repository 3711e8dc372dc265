/*
 * Derives cipher key material from a password string. The constructor chooses one of two
 * derivations by the NewType flag and stores the result in the matching key field. PasswordCheck
 * hashes the password with SHA-512 and slices the 64-byte digest into three parts: bytes 0–15 are
 * copied unchanged, bytes 16–31 are reduced to values 0–11, and bytes 32–47 become a permutation
 * of 1–16 by ranking them. The ranking helpers are shared, so any byte array can be turned into
 * the 1-based sort position of each element.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace SecretHolder
{
    public partial class SHCrypt
    {
        private const int CacheSize = 1048576;  //1MB分の領域
        private NewHowToCrypt NewCBCData;   //128バイト暗号の鍵
        private HowToCrypt CBCData;         //16バイト暗号の鍵
        private long WholeCounter = 0;      //処理した128バイトブロックの通し番号
        public long ExStep = 0;
        public bool FinishFlag = false;

        /// <summary>
        /// NewTypeがtrueなら128バイト暗号(NewEncrypt, Special～, Stream～)、falseなら16バイト暗号(Encrypt/Decrypt)の鍵を作ります。
        /// </summary>
        public SHCrypt(string PassStr, bool NewType)
        {
            // Only one key field is filled; the other stays null for this instance.
            if (NewType)
            {
                NewCBCData = NewestPasswordCheck(PassStr);
            }
            else
            {
                CBCData = PasswordCheck(PassStr);
            }
        }

        public HowToCrypt PasswordCheck(string PassStr)
        {
            SHA512Managed SHAI512M = new SHA512Managed();
            HowToCrypt ReturnClass = new HowToCrypt();
            // The password bytes come from the platform default encoding, so a different default
            // encoding gives a different digest and a different key for the same password.
            byte[] tempPassCode = SHAI512M.ComputeHash(Encoding.Default.GetBytes(PassStr)); //置 64
            ReturnClass.PassCode1 = tempPassCode[0];
            ReturnClass.PassCode2 = tempPassCode[1];
            ReturnClass.PassCode3 = tempPassCode[2];
            ReturnClass.PassCode4 = tempPassCode[3];
            ReturnClass.PassCode5 = tempPassCode[4];
            ReturnClass.PassCode6 = tempPassCode[5];
            ReturnClass.PassCode7 = tempPassCode[6];
            ReturnClass.PassCode8 = tempPassCode[7];
            ReturnClass.PassCode9 = tempPassCode[8];
            ReturnClass.PassCode10 = tempPassCode[9];
            ReturnClass.PassCode11 = tempPassCode[10];
            ReturnClass.PassCode12 = tempPassCode[11];
            ReturnClass.PassCode13 = tempPassCode[12];
            ReturnClass.PassCode14 = tempPassCode[13];
            ReturnClass.PassCode15 = tempPassCode[14];
            ReturnClass.PassCode16 = tempPassCode[15];
            // Each byte is reduced to the range 0–11; for example, a byte of 200 gives 200 % 12 =
            // 8.
            ReturnClass.PassWay1 = (byte)(tempPassCode[16] % 12);
            ReturnClass.PassWay2 = (byte)(tempPassCode[17] % 12);
            ReturnClass.PassWay3 = (byte)(tempPassCode[18] % 12);
            ReturnClass.PassWay4 = (byte)(tempPassCode[19] % 12);
            ReturnClass.PassWay5 = (byte)(tempPassCode[20] % 12);
            ReturnClass.PassWay6 = (byte)(tempPassCode[21] % 12);
            ReturnClass.PassWay7 = (byte)(tempPassCode[22] % 12);
            ReturnClass.PassWay8 = (byte)(tempPassCode[23] % 12);
            ReturnClass.PassWay9 = (byte)(tempPassCode[24] % 12);
            ReturnClass.PassWay10 = (byte)(tempPassCode[25] % 12);
            ReturnClass.PassWay11 = (byte)(tempPassCode[26] % 12);
            ReturnClass.PassWay12 = (byte)(tempPassCode[27] % 12);
            ReturnClass.PassWay13 = (byte)(tempPassCode[28] % 12);
            ReturnClass.PassWay14 = (byte)(tempPassCode[29] % 12);
            ReturnClass.PassWay15 = (byte)(tempPassCode[30] % 12);
            ReturnClass.PassWay16 = (byte)(tempPassCode[31] % 12);
            // Bytes 32–47 are replaced by their ranks among themselves. For example, if byte 32 is
            // the smallest of the sixteen, B1 becomes 1.
            ReturnClass.ShuffleWay = HowMuchCheckDirect(tempPassCode[32], tempPassCode[33], tempPassCode[34], tempPassCode[35], tempPassCode[36], tempPassCode[37], tempPassCode[38], tempPassCode[39], tempPassCode[40], tempPassCode[41], tempPassCode[42], tempPassCode[43], tempPassCode[44], tempPassCode[45], tempPassCode[46], tempPassCode[47]);
            return ReturnClass;
        }

        /// <summary>
        /// 値の小さい順の順位(1から)を、値の並びのまま返します。同じ値は前にある方を先とします。
        /// </summary>
        private static int[] HowMuchCheckRank(int[] Values)
        {
            // OrderBy is a stable sort, so equal values keep their index order and every position
            // gets a distinct rank. For example, {30, 10, 30} sorts to indices {1, 0, 2}.
            int[] Order = Enumerable.Range(0, Values.Length).OrderBy(a => Values[a]).ToArray();
            int[] Ranks = new int[Values.Length];
            for (int i = 0; i < Order.Length; i++)
            {
                // This inverts the sorted index list, so {1, 0, 2} gives ranks {2, 1, 3}.
                Ranks[Order[i]] = i + 1;
            }
            return Ranks;
        }

        /// <summary>
        /// Delegates directly; the input length is not checked against 128.
        /// </summary>
        public byte[] HowMuchCheck128(byte[] Binarys)
        {
            return HowMuchCheckAny(Binarys);
        }

        public byte[] HowMuchCheckAny(byte[] Binarys)
        {
            // Ranks are cast back to byte, so an array longer than 255 wraps: rank 256 becomes 0.
            // An empty array gives an empty result.
            return HowMuchCheckRank(Binarys.Select(a => (int)a).ToArray()).Select(a => (byte)a).ToArray();
        }

        public Binarys16 HowMuchCheckDirect(int Value1, int Value2, int Value3, int Value4, int Value5, int Value6, int Value7, int Value8, int Value9, int Value10, int Value11, int Value12, int Value13, int Value14, int Value15, int Value16)
        {
            // Sixteen values give ranks 1–16, which always fit in a byte.
            int[] Ranks = HowMuchCheckRank(new int[] { Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9, Value10, Value11, Value12, Value13, Value14, Value15, Value16 });
            Binarys16 ReturnBinarys = new Binarys16();
            ReturnBinarys.B1 = (byte)Ranks[0];
            ReturnBinarys.B2 = (byte)Ranks[1];
            ReturnBinarys.B3 = (byte)Ranks[2];
            ReturnBinarys.B4 = (byte)Ranks[3];
            ReturnBinarys.B5 = (byte)Ranks[4];
            ReturnBinarys.B6 = (byte)Ranks[5];
            ReturnBinarys.B7 = (byte)Ranks[6];
            ReturnBinarys.B8 = (byte)Ranks[7];
            ReturnBinarys.B9 = (byte)Ranks[8];
            ReturnBinarys.B10 = (byte)Ranks[9];
            ReturnBinarys.B11 = (byte)Ranks[10];
            ReturnBinarys.B12 = (byte)Ranks[11];
            ReturnBinarys.B13 = (byte)Ranks[12];
            ReturnBinarys.B14 = (byte)Ranks[13];
            ReturnBinarys.B15 = (byte)Ranks[14];
            ReturnBinarys.B16 = (byte)Ranks[15];
            return ReturnBinarys;
        }
    }
}
