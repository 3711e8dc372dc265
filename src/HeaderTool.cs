/*
 * Writes and reads the header that sits in front of an encrypted file's data. There are two
 * layouts, told apart by their first three bytes: the current one that WriteHeader emits, which
 * has a ten-byte signature, settings for each of three passes and a build number, and an older one
 * that stores one setting shared by all passes. WriteHeader lays down fixed-size fields, then a
 * 42-byte block that hides 16 bytes of a truncated password hash among random filler, then the
 * original file name, encrypted and preceded by a two-byte length. EnFileOpen parses either layout
 * into an EnFileHeaders, EnFileHeaderSize reports how many bytes come before the payload,
 * SkipHeader moves a stream past the header, and EnFileCheck only tests the signature.
 * GetPasswordHash and PassRealCheck produce and compare the 16-byte hash that the header carries.
 */
using System;
using System.Windows.Forms;

using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace SecretHolder
{
    /// <summary>
    /// Keeps no state. Each method either opens and closes its own file or works on a stream the
    /// caller owns, so the byte layout WriteHeader writes and the offsets the other methods read
    /// must always be changed together.
    /// </summary>
    public static class HeaderTool
    {
        /// <summary>
        /// Writes a current-layout header at the stream's present position, and the caller must
        /// write the encrypted payload directly after it. The fixed part is 198 bytes, followed by
        /// a 2-byte name length and the encrypted name, which is why EnFileHeaderSize returns 200
        /// plus the name length for these files.
        /// </summary>
        public static void WriteHeader(Stream WriteStream, EnFileHeaders WrittenHeader, string[] PasswordArray)
        {
            byte[] DecryptedNameByte;
            char[] DecryptedNameChar;

            ushort BuildVer;
            byte[] hd;
            int i;

            // This is the ten-byte signature. EnFileCheck and EnFileOpen compare the first three
            // bytes and then the remaining seven, so any change here must be mirrored in both
            // places.
            WriteStream.Write(new byte[] { 137, (byte)'S', (byte)'H', (byte)'X', 0x20, (byte)'L', (byte)'O', (byte)'E', (byte)'K', 0x1a }, 0, 10);
            // BitConverter.GetBytes on a bool yields a single byte, 1 or 0, so each flag takes
            // exactly one byte, and readers decode it with BitConverter.ToBoolean.
            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.FileGroup), 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.PassTrueBinary), 0, 1);
            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.WriteIfWrongPassword), 0, 1);



            // With password checking on, the truncated password hash is embedded here; otherwise
            // 42 zero bytes are written so the header keeps the same length.
            if (WrittenHeader.PassTrueBinary)
            {
                string PasswordString = "";
                // Joins the password parts in order. Any length other than 1 or 2 takes exactly
                // the first three elements, so the array must hold at least one element, and three
                // once it holds more than two. PassRealCheck joins the parts the same way, which
                // is what lets its comparison match.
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

                // This yields 16 bytes: the first half of a SHA-256 digest taken over the joined
                // password with its last character removed, as GetPasswordHash does.
                byte[] PasswordHash = GetPasswordHash(PasswordString);

                hd = new byte[42];

                // Filler bytes come from Next(255), so each falls in 0..254. Only the 16 positions
                // overwritten below carry meaning.
                System.Random hdrand = new System.Random();

                for (i = 0; i < 42; i++)
                {
                    hd[i] = (byte)hdrand.Next(255);
                }

                // Each hash byte goes to a fixed slot in the 42-byte block; for example, hash byte
                // 0 goes to slot 26 and byte 15 to slot 24. EnFileOpen and EnFileHeaderSize gather
                // the same slots back into order, so the two maps must stay exact inverses of each
                // other.
                hd[3] = PasswordHash[3];

                hd[5] = PasswordHash[8];

                hd[7] = PasswordHash[7];

                hd[12] = PasswordHash[13];

                hd[16] = PasswordHash[5];

                hd[17] = PasswordHash[2];

                hd[19] = PasswordHash[11];

                hd[23] = PasswordHash[4];

                hd[24] = PasswordHash[15];

                hd[26] = PasswordHash[0];

                hd[33] = PasswordHash[1];

                hd[34] = PasswordHash[14];

                hd[35] = PasswordHash[10];

                hd[37] = PasswordHash[12];

                hd[40] = PasswordHash[9];

                hd[41] = PasswordHash[6];

                // The whole block is written, random filler included, so readers always consume
                // exactly 42 bytes at this point.
                WriteStream.Write(hd, 0, 42);
            }
            else {
                WriteStream.Write(new byte[42], 0, 42);
            }

            // These are seven bytes from OriginalDateTime, and readers rebuild the value by
            // passing exactly these seven bytes to its constructor.
            WriteStream.Write(WrittenHeader.ODT.BinarysOutput(), 0, 7);


            // After LoopNum come three groups of five bytes, one group per pass in index order 0,
            // 1, 2: the AES mode, the CBC value, then the CalDo, ShuffleDo and XORDo flags.
            // EnFileOpen reads them back in this interleaved order, not one array at a time.
            WriteStream.Write(new byte[1] { WrittenHeader.LoopNum }, 0, 1);

            WriteStream.Write(new byte[1] { WrittenHeader.AESMode[0] }, 0, 1);

            WriteStream.Write(new byte[1] { WrittenHeader.CBCNum[0] }, 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.CalDo[0]), 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.ShuffleDo[0]), 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.XORDo[0]), 0, 1);

            WriteStream.Write(new byte[1] { WrittenHeader.AESMode[1] }, 0, 1);

            WriteStream.Write(new byte[1] { WrittenHeader.CBCNum[1] }, 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.CalDo[1]), 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.ShuffleDo[1]), 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.XORDo[1]), 0, 1);

            WriteStream.Write(new byte[1] { WrittenHeader.AESMode[2] }, 0, 1);

            WriteStream.Write(new byte[1] { WrittenHeader.CBCNum[2] }, 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.CalDo[2]), 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.ShuffleDo[2]), 0, 1);

            WriteStream.Write(BitConverter.GetBytes(WrittenHeader.XORDo[2]), 0, 1);



            // This byte is always 1 in the current layout. EnFileOpen sets XORError only when it
            // reads 0 here, so headers written by this method never set it.
            WriteStream.Write(new byte[1] { 1 }, 0, 1);


            BuildVer = (ushort)((1000 * Convert.ToInt32(Application.ProductVersion.Substring(0, 1)))
                + (100 * Convert.ToInt32(Application.ProductVersion.Substring(2, 1)))
                + (10 * Convert.ToInt32(Application.ProductVersion.Substring(4, 1)))
                + Convert.ToInt32(Application.ProductVersion.Substring(6, 1)));
            // Stored as two bytes through BitConverter and read back with ToUInt16.
            WriteStream.Write(BitConverter.GetBytes(BuildVer), 0, 2);
            // Stored as one byte, 1 for true and 0 for false; EnFileOpen treats any nonzero byte
            // as true.
            WriteStream.Write(new byte[1] { WrittenHeader.AESStreamNew == true ? (byte)1 : (byte)0 }, 0, 1);

            // These are 116 reserved zero bytes. Together with the marker byte, the build number
            // and the stream byte, they make up the 120 bytes that EnFileHeaderSize skips in a
            // single read.
            WriteStream.Write(new byte[116], 0, 116);


            // The name is turned into bytes with Encoding.Default, so it round-trips only when the
            // reader decodes with the same encoding, as EnFileOpen does.
            DecryptedNameChar = WrittenHeader.DecryptedName.ToCharArray();

            DecryptedNameByte = Encoding.Default.GetBytes(DecryptedNameChar);

            // Encrypts the name in place with a fixed key string. EnFileOpen and EnFileHeaderSize
            // build SHCrypt with the same string and the same false argument to decrypt it.
            SHCrypt NameCrypt = new SHCrypt("シーサーは神です。たたえましょう！", false);//共通鍵暗号
            NameCrypt.Encrypt(ref DecryptedNameByte);

            // The length written is that of the bytes after encryption, and readers use it to size
            // their read before decrypting.
            WriteStream.Write(BitConverter.GetBytes((ushort)DecryptedNameByte.Length), 0, 2);
            WriteStream.Write(DecryptedNameByte, 0, DecryptedNameByte.Length);
        }

        /// <summary>
        /// Moves a stream past either header layout by reading and discarding the same byte counts
        /// EnFileOpen consumes, which leaves the position at the first payload byte. The reads are
        /// grouped differently from the field boundaries, but only the total for each layout
        /// matters: 62 bytes plus the name in the older layout, and 200 plus the name in the
        /// current one. If the signature is not recognised, the stream is left three bytes in.
        /// </summary>
        public static void SkipHeader(Stream ReadStream) {
            long NameLength = 0;
            byte[] ReadBuffer = new byte[3];
            ReadStream.Read(ReadBuffer, 0, 3);

            // Older layout: three 1-byte flags, 7 date bytes, four 1-byte pass settings, the
            // password-check flag and the 42-byte block, then the name length and the name.
            if (ReadBuffer[0] == 0x5A && ReadBuffer[1] == 0x50 && ReadBuffer[2] == 0x43)
            {
                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[7];
                ReadStream.Read(ReadBuffer, 0, 7);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[42];
                //パスワード正の判定バイナリ
                ReadStream.Read(ReadBuffer, 0, 42);

                ReadBuffer = new byte[2];
                ReadStream.Read(ReadBuffer, 0, 2);
                // The two-byte length read here sizes the name read that follows; a length of zero
                // reads nothing.
                NameLength = BitConverter.ToUInt16(ReadBuffer, 0);
                ReadBuffer = new byte[NameLength];
                ReadStream.Read(ReadBuffer, 0, (int)NameLength);
            }
            else if (ReadBuffer[0] == 0x89 && ReadBuffer[1] == 0x53 && ReadBuffer[2] == 0x48)
            {
                // Consumes the rest of the signature and every following field up to the name
                // length, adding up to the same 198 bytes WriteHeader writes before it.
                ReadBuffer = new byte[7];
                ReadStream.Read(ReadBuffer, 0, 7);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);
                //パスワード正の判定バイナリ
                ReadBuffer = new byte[42];
                ReadStream.Read(ReadBuffer, 0, 42);

                ReadBuffer = new byte[7];
                ReadStream.Read(ReadBuffer, 0, 7);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[2];
                ReadStream.Read(ReadBuffer, 0, 2);

                ReadBuffer = new byte[1];
                ReadStream.Read(ReadBuffer, 0, 1);

                ReadBuffer = new byte[116];
                ReadStream.Read(ReadBuffer, 0, 116);


                ReadBuffer = new byte[2];
                //暗号化ファイル名
                ReadStream.Read(ReadBuffer, 0, 2);
                NameLength = BitConverter.ToUInt16(ReadBuffer, 0);
                ReadBuffer = new byte[NameLength];
                ReadStream.Read(ReadBuffer, 0, (int)NameLength);
            }

        }

        /// <summary>
        /// Parses the header of the file at FilePath into a new EnFileHeaders and closes the file
        /// before returning. Three cases all return a default EnFileHeaders, so the result alone
        /// does not say which one occurred: a file shorter than 6 bytes, an unknown three-byte
        /// signature, or a current-layout file whose next seven bytes differ from WriteHeader's
        /// signature.
        /// </summary>
        public static EnFileHeaders EnFileOpen(string FilePath) {
            byte[] ReadBuffer = new byte[1];

            FileStream TargetOpen;
            try
            {
                // If opening for plain reading throws for any reason, the open is retried while
                // allowing other handles to read and write, so a file another process holds open
                // for writing can still be parsed. An exception from the retry propagates to the
                // caller.
                TargetOpen = File.Open(FilePath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                TargetOpen = File.Open(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }

            BinaryReader headby = new BinaryReader(TargetOpen);
            EnFileHeaders openedfile = new EnFileHeaders();

            // Files under 6 bytes are rejected before any field is read.
            if (TargetOpen.Length < 6) {
                //万が一ヘッダがない場合
                headby.Close();
                TargetOpen.Close();
                return new EnFileHeaders();
            }

            long NameLength = 0;

            ReadBuffer = new byte[3];
            headby.Read(ReadBuffer, 0, 3);

            SHCrypt NameCrypt;//共通鍵暗号

            // The older layout has no AES modes, build number or stream byte, so these values are
            // fixed here: AESMode becomes three zeros, AESStreamNew is false and XORError is true.
            if (ReadBuffer[0] == 0x5A && ReadBuffer[1] == 0x50 && ReadBuffer[2] == 0x43)
            {
                //送るモード	XOR0=True	
                openedfile.XOR0Mode = true;	
                openedfile.XORError = true;	
                openedfile.AESStreamNew = false;
                openedfile.AESMode = new byte[3];

                //グループモード

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.FileGroup = BitConverter.ToBoolean(ReadBuffer, 0);

                //多重暗号

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.LoopNum = ReadBuffer[0];

                //パスワードミスしても書き出すか

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.WriteIfWrongPassword = BitConverter.ToBoolean(ReadBuffer, 0);


                //体験版用判定バイナリ

                ReadBuffer = new byte[7];
                headby.Read(ReadBuffer, 0, 7);
                // The seven date bytes are passed to OriginalDateTime as read. In this layout they
                // come before the pass settings, not after the 42-byte block.
                openedfile.ODT = new OriginalDateTime(ReadBuffer);



                //CBCの数値
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                // The older layout stores one CBC value and one set of flags, and each is copied
                // into all three pass slots so later code can index every pass the same way.
                // ReadBuffer is reused, still one byte long, for the next three single-byte reads.
                openedfile.CBCNum = new byte[3] { ReadBuffer[0], ReadBuffer[0], ReadBuffer[0] };


                //計算をするか(ビット演算)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CalDo = new bool[3] { BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0) };

                //偶数奇数を入れ替えるか(1byteデータ(実質パリティ修正)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.ShuffleDo = new bool[3] { BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0) };

                //XOR実行
                headby.Read(ReadBuffer, 0, 1);
                openedfile.XORDo = new bool[3] { BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0) };



                //パスワードが正しいかのチェック用
                ReadBuffer = new byte[1];
                // In this layout the password-check flag comes after the pass settings, directly
                // before the 42-byte block.
                headby.Read(ReadBuffer, 0, 1);
                openedfile.PassTrueBinary = BitConverter.ToBoolean(ReadBuffer, 0);
                ReadBuffer = new byte[42];
                //パスワード正の判定バイナリ

                headby.Read(ReadBuffer, 0, 42);

                // Gathers the 16 hash bytes from the slots WriteHeader scattered them to. The
                // block is read and gathered even when PassTrueBinary is false; a header written
                // by WriteHeader then yields sixteen zeros.
                byte[] PasswordTrueBinary = new byte[16];
                PasswordTrueBinary[0] = ReadBuffer[26];
                PasswordTrueBinary[1] = ReadBuffer[33];
                PasswordTrueBinary[2] = ReadBuffer[17];
                PasswordTrueBinary[3] = ReadBuffer[3];
                PasswordTrueBinary[4] = ReadBuffer[23];
                PasswordTrueBinary[5] = ReadBuffer[16];
                PasswordTrueBinary[6] = ReadBuffer[41];
                PasswordTrueBinary[7] = ReadBuffer[7];
                PasswordTrueBinary[8] = ReadBuffer[5];
                PasswordTrueBinary[9] = ReadBuffer[40];
                PasswordTrueBinary[10] = ReadBuffer[35];
                PasswordTrueBinary[11] = ReadBuffer[19];
                PasswordTrueBinary[12] = ReadBuffer[37];
                PasswordTrueBinary[13] = ReadBuffer[12];
                PasswordTrueBinary[14] = ReadBuffer[34];
                PasswordTrueBinary[15] = ReadBuffer[24];
                openedfile.CheckBinarys = PasswordTrueBinary;


                ReadBuffer = new byte[2];

                //暗号化ファイル名
                headby.Read(ReadBuffer, 0, 2);
                NameLength = BitConverter.ToUInt16(ReadBuffer, 0);
                ReadBuffer = new byte[NameLength];
                headby.Read(ReadBuffer, 0, (int)NameLength);

                // Decrypts with the same fixed key WriteHeader uses, then decodes with
                // Encoding.Default to recover the original file name.
                NameCrypt = new SHCrypt("シーサーは神です。たたえましょう！", false);
                NameCrypt.Decrypt(ref ReadBuffer);
                openedfile.DecryptedName = Encoding.Default.GetString(ReadBuffer);
                // Files in the older layout are always marked decryptable, with no build-number
                // check.
                openedfile.AbleToDecryptVer = true;

            }
            else if (ReadBuffer[0] == 0x89 && ReadBuffer[1] == 0x53 && ReadBuffer[2] == 0x48)
            {
                //送るモード	XOR0=False
                openedfile.XOR0Mode = false;
                ReadBuffer = new byte[7];
                headby.Read(ReadBuffer, 0, 7);

                // Compares the remaining seven of WriteHeader's ten signature bytes. A file that
                // starts like the current layout but differs here is treated as having no header.
                if (ReadBuffer[0] != 0x58 || ReadBuffer[1] != 0x20 || ReadBuffer[2] != 0x4c || ReadBuffer[3] != 0x4f || ReadBuffer[4] != 0x45 || ReadBuffer[5] != 0x4b || ReadBuffer[6] != 0x1A)
                {
                    //万が一ヘッダがない場合
                    headby.Close();
                    TargetOpen.Close();
                    return new EnFileHeaders();
                }

                //グループモード


                ReadBuffer = new byte[1];
                // From here the field order is FileGroup, PassTrueBinary, WriteIfWrongPassword,
                // the 42-byte block, the date, LoopNum, then the per-pass groups, exactly matching
                // WriteHeader.
                headby.Read(ReadBuffer, 0, 1);
                openedfile.FileGroup = BitConverter.ToBoolean(ReadBuffer, 0);

                //パスワードチェック用


                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.PassTrueBinary = BitConverter.ToBoolean(ReadBuffer, 0);

                //パスワードミスしても書き出すか

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.WriteIfWrongPassword = BitConverter.ToBoolean(ReadBuffer, 0);

                ReadBuffer = new byte[42];
                headby.Read(ReadBuffer, 0, 42);

                byte[] PasswordTrueBinary = new byte[16];
                PasswordTrueBinary[0] = ReadBuffer[26];
                PasswordTrueBinary[1] = ReadBuffer[33];
                PasswordTrueBinary[2] = ReadBuffer[17];
                PasswordTrueBinary[3] = ReadBuffer[3];
                PasswordTrueBinary[4] = ReadBuffer[23];
                PasswordTrueBinary[5] = ReadBuffer[16];
                PasswordTrueBinary[6] = ReadBuffer[41];
                PasswordTrueBinary[7] = ReadBuffer[7];
                PasswordTrueBinary[8] = ReadBuffer[5];
                PasswordTrueBinary[9] = ReadBuffer[40];
                PasswordTrueBinary[10] = ReadBuffer[35];
                PasswordTrueBinary[11] = ReadBuffer[19];
                PasswordTrueBinary[12] = ReadBuffer[37];
                PasswordTrueBinary[13] = ReadBuffer[12];
                PasswordTrueBinary[14] = ReadBuffer[34];
                PasswordTrueBinary[15] = ReadBuffer[24];
                openedfile.CheckBinarys = PasswordTrueBinary;

                ReadBuffer = new byte[7];
                //体験版用判定バイナリ
                headby.Read(ReadBuffer, 0, 7);
                // These are the seven bytes written by OriginalDateTime.BinarysOutput, rebuilt
                // through its constructor.
                openedfile.ODT = new OriginalDateTime(ReadBuffer);

                //多重暗号

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.LoopNum = ReadBuffer[0];

                //AESモード
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                // Fills the per-pass arrays element by element instead of allocating them. The
                // EnFileHeaders instance must therefore already hold three-element arrays for
                // AESMode, CBCNum, CalDo, ShuffleDo and XORDo.
                openedfile.AESMode[0] = ReadBuffer[0];

                //CBCの数値
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CBCNum[0] = ReadBuffer[0];

                //計算をするか(ビット演算)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CalDo[0] = BitConverter.ToBoolean(ReadBuffer, 0);

                //偶数奇数を入れ替えるか(1byteデータ(実質パリティ修正)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.ShuffleDo[0] = BitConverter.ToBoolean(ReadBuffer, 0);

                //XOR実行
                headby.Read(ReadBuffer, 0, 1);
                openedfile.XORDo[0] = BitConverter.ToBoolean(ReadBuffer, 0);

                //AESモード
                headby.Read(ReadBuffer, 0, 1);
                // ReadBuffer is still a one-byte array here, so each read overwrites its only
                // element before that element is used.
                openedfile.AESMode[1] = ReadBuffer[0];

                //CBCの数値
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CBCNum[1] = ReadBuffer[0];

                //計算をするか(ビット演算)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CalDo[1] = BitConverter.ToBoolean(ReadBuffer, 0);

                //偶数奇数を入れ替えるか(1byteデータ(実質パリティ修正)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.ShuffleDo[1] = BitConverter.ToBoolean(ReadBuffer, 0);

                //XOR実行
                headby.Read(ReadBuffer, 0, 1);
                openedfile.XORDo[1] = BitConverter.ToBoolean(ReadBuffer, 0);

                //AESモード
                headby.Read(ReadBuffer, 0, 1);
                openedfile.AESMode[2] = ReadBuffer[0];

                //CBCの数値
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CBCNum[2] = ReadBuffer[0];

                //計算をするか(ビット演算)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CalDo[2] = BitConverter.ToBoolean(ReadBuffer, 0);

                //偶数奇数を入れ替えるか(1byteデータ(実質パリティ修正)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.ShuffleDo[2] = BitConverter.ToBoolean(ReadBuffer, 0);

                //XOR実行
                headby.Read(ReadBuffer, 0, 1);
                openedfile.XORDo[2] = BitConverter.ToBoolean(ReadBuffer, 0);


                //古いXORを使うか
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                // WriteHeader always stores 1 in this byte, so XORError is false for its files and
                // becomes true only when the byte is 0.
                openedfile.XORError = ReadBuffer[0] == 0x00;

                //古いコードで作られた暗号か
                ushort BuildVer;

                ReadBuffer = new byte[2];
                headby.Read(ReadBuffer, 0, 2);
                BuildVer = BitConverter.ToUInt16(ReadBuffer, 0);

                // The file is marked decryptable when NetAPI.VersionNewCheck returns false for the
                // stored build number.
                openedfile.AbleToDecryptVer = !NetAPI.VersionNewCheck(BuildVer);
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                // Any nonzero byte counts as true.
                openedfile.AESStreamNew = ReadBuffer[0] != 0x00;


                //後々利用するため
                ReadBuffer = new byte[116];
                // The reserved bytes are read and discarded only to reach the name length.
                headby.Read(ReadBuffer, 0, 116);

                ReadBuffer = new byte[2];
                //暗号化ファイル名
                headby.Read(ReadBuffer, 0, 2);
                NameLength = BitConverter.ToUInt16(ReadBuffer, 0);
                ReadBuffer = new byte[NameLength];
                headby.Read(ReadBuffer, 0, (int)NameLength);

                NameCrypt = new SHCrypt("シーサーは神です。たたえましょう！", false);
                NameCrypt.Decrypt(ref ReadBuffer);
                openedfile.DecryptedName = Encoding.Default.GetString(ReadBuffer);
            }
            else
            {
                //万が一ヘッダがない場合
                headby.Close();
                TargetOpen.Close();
                return new EnFileHeaders();
            }
            // Only the two recognised layouts reach this point; every other path has already
            // closed the reader and the stream and returned.
            headby.Close();
            TargetOpen.Close();

            return openedfile;
        }


        /// <summary>
        /// Returns the number of header bytes that come before the payload, or 0 when the file is
        /// shorter than 6 bytes or its signature is not recognised. It walks the same fields as
        /// EnFileOpen until it reaches the end of the encrypted name.
        /// </summary>
        public static int EnFileHeaderSize(string FilePath)
        {
            byte[] ReadBuffer = new byte[1];

            FileStream TargetOpen;
            try
            {
                TargetOpen = File.Open(FilePath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                TargetOpen = File.Open(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }

            BinaryReader headby = new BinaryReader(TargetOpen);
            EnFileHeaders openedfile = new EnFileHeaders();

            if (TargetOpen.Length < 6)
            {
                //万が一ヘッダがない場合
                headby.Close();
                TargetOpen.Close();
                return 0;
            }

            long NameLength = 0;

            ReadBuffer = new byte[3];
            headby.Read(ReadBuffer, 0, 3);

            SHCrypt NameCrypt;//共通鍵暗号

            // Older layout: the fields are read in EnFileOpen's order, and the size comes from how
            // far the stream has advanced.
            if (ReadBuffer[0] == 0x5A && ReadBuffer[1] == 0x50 && ReadBuffer[2] == 0x43)
            {
                //送るモード	XOR0=True	
                openedfile.XOR0Mode = true;
                openedfile.AESMode = new byte[3];

                //グループモード

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.FileGroup = BitConverter.ToBoolean(ReadBuffer, 0);

                //多重暗号

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.LoopNum = ReadBuffer[0];

                //パスワードミスしても書き出すか

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.WriteIfWrongPassword = BitConverter.ToBoolean(ReadBuffer, 0);


                //体験版用判定バイナリ

                ReadBuffer = new byte[7];
                headby.Read(ReadBuffer, 0, 7);
                openedfile.ODT = new OriginalDateTime(ReadBuffer);



                //CBCの数値
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CBCNum = new byte[3] { ReadBuffer[0], ReadBuffer[0], ReadBuffer[0] };


                //計算をするか(ビット演算)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CalDo = new bool[3] { BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0) };

                //偶数奇数を入れ替えるか(1byteデータ(実質パリティ修正)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.ShuffleDo = new bool[3] { BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0) };

                //XOR実行
                headby.Read(ReadBuffer, 0, 1);
                openedfile.XORDo = new bool[3] { BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0), BitConverter.ToBoolean(ReadBuffer, 0) };



                //パスワードが正しいかのチェック用
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.PassTrueBinary = BitConverter.ToBoolean(ReadBuffer, 0);
                ReadBuffer = new byte[42];
                //パスワード正の判定バイナリ

                headby.Read(ReadBuffer, 0, 42);

                byte[] PasswordTrueBinary = new byte[16];
                PasswordTrueBinary[0] = ReadBuffer[26];
                PasswordTrueBinary[1] = ReadBuffer[33];
                PasswordTrueBinary[2] = ReadBuffer[17];
                PasswordTrueBinary[3] = ReadBuffer[3];
                PasswordTrueBinary[4] = ReadBuffer[23];
                PasswordTrueBinary[5] = ReadBuffer[16];
                PasswordTrueBinary[6] = ReadBuffer[41];
                PasswordTrueBinary[7] = ReadBuffer[7];
                PasswordTrueBinary[8] = ReadBuffer[5];
                PasswordTrueBinary[9] = ReadBuffer[40];
                PasswordTrueBinary[10] = ReadBuffer[35];
                PasswordTrueBinary[11] = ReadBuffer[19];
                PasswordTrueBinary[12] = ReadBuffer[37];
                PasswordTrueBinary[13] = ReadBuffer[12];
                PasswordTrueBinary[14] = ReadBuffer[34];
                PasswordTrueBinary[15] = ReadBuffer[24];
                openedfile.CheckBinarys = PasswordTrueBinary;


                ReadBuffer = new byte[2];

                //暗号化ファイル名
                headby.Read(ReadBuffer, 0, 2);
                NameLength = BitConverter.ToUInt16(ReadBuffer, 0);
                ReadBuffer = new byte[NameLength];
                headby.Read(ReadBuffer, 0, (int)NameLength);

                NameCrypt = new SHCrypt("シーサーは神です。たたえましょう！", false);
                NameCrypt.Decrypt(ref ReadBuffer);
                openedfile.DecryptedName = Encoding.Default.GetString(ReadBuffer);

                //ファイル名まで読んだ位置がヘッダの大きさ
                NameLength = TargetOpen.Position;

                headby.Close();
                TargetOpen.Close();
                TargetOpen.Dispose();

                return (int)NameLength;

            }
            else if (ReadBuffer[0] == 0x89 && ReadBuffer[1] == 0x53 && ReadBuffer[2] == 0x48)
            {
                //送るモード	XOR0=False
                openedfile.XOR0Mode = false;
                ReadBuffer = new byte[7];
                headby.Read(ReadBuffer, 0, 7);

                // A mismatch in the rest of the signature returns 0, the same result as a file
                // with no header.
                if (ReadBuffer[0] != 0x58 || ReadBuffer[1] != 0x20 || ReadBuffer[2] != 0x4c || ReadBuffer[3] != 0x4f || ReadBuffer[4] != 0x45 || ReadBuffer[5] != 0x4b || ReadBuffer[6] != 0x1A)
                {
                    //万が一ヘッダがない場合
                    headby.Close();
                    TargetOpen.Close();
                    TargetOpen.Dispose();

                    return 0;
                }

                //グループモード


                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.FileGroup = BitConverter.ToBoolean(ReadBuffer, 0);

                //パスワードチェック用


                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.PassTrueBinary = BitConverter.ToBoolean(ReadBuffer, 0);

                //パスワードミスしても書き出すか

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.WriteIfWrongPassword = BitConverter.ToBoolean(ReadBuffer, 0);

                ReadBuffer = new byte[42];
                headby.Read(ReadBuffer, 0, 42);

                byte[] PasswordTrueBinary = new byte[16];
                PasswordTrueBinary[0] = ReadBuffer[26];
                PasswordTrueBinary[1] = ReadBuffer[33];
                PasswordTrueBinary[2] = ReadBuffer[17];
                PasswordTrueBinary[3] = ReadBuffer[3];
                PasswordTrueBinary[4] = ReadBuffer[23];
                PasswordTrueBinary[5] = ReadBuffer[16];
                PasswordTrueBinary[6] = ReadBuffer[41];
                PasswordTrueBinary[7] = ReadBuffer[7];
                PasswordTrueBinary[8] = ReadBuffer[5];
                PasswordTrueBinary[9] = ReadBuffer[40];
                PasswordTrueBinary[10] = ReadBuffer[35];
                PasswordTrueBinary[11] = ReadBuffer[19];
                PasswordTrueBinary[12] = ReadBuffer[37];
                PasswordTrueBinary[13] = ReadBuffer[12];
                PasswordTrueBinary[14] = ReadBuffer[34];
                PasswordTrueBinary[15] = ReadBuffer[24];
                openedfile.CheckBinarys = PasswordTrueBinary;

                ReadBuffer = new byte[7];
                //体験版用判定バイナリ
                headby.Read(ReadBuffer, 0, 7);
                openedfile.ODT = new OriginalDateTime(ReadBuffer);

                //多重暗号

                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.LoopNum = ReadBuffer[0];

                //AESモード
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.AESMode[0] = ReadBuffer[0];

                //CBCの数値
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CBCNum[0] = ReadBuffer[0];

                //計算をするか(ビット演算)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CalDo[0] = BitConverter.ToBoolean(ReadBuffer, 0);

                //偶数奇数を入れ替えるか(1byteデータ(実質パリティ修正)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.ShuffleDo[0] = BitConverter.ToBoolean(ReadBuffer, 0);

                //XOR実行
                headby.Read(ReadBuffer, 0, 1);
                openedfile.XORDo[0] = BitConverter.ToBoolean(ReadBuffer, 0);

                //AESモード
                headby.Read(ReadBuffer, 0, 1);
                openedfile.AESMode[1] = ReadBuffer[0];

                //CBCの数値
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CBCNum[1] = ReadBuffer[0];

                //計算をするか(ビット演算)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CalDo[1] = BitConverter.ToBoolean(ReadBuffer, 0);

                //偶数奇数を入れ替えるか(1byteデータ(実質パリティ修正)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.ShuffleDo[1] = BitConverter.ToBoolean(ReadBuffer, 0);

                //XOR実行
                headby.Read(ReadBuffer, 0, 1);
                openedfile.XORDo[1] = BitConverter.ToBoolean(ReadBuffer, 0);

                //AESモード
                headby.Read(ReadBuffer, 0, 1);
                openedfile.AESMode[2] = ReadBuffer[0];

                //CBCの数値
                ReadBuffer = new byte[1];
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CBCNum[2] = ReadBuffer[0];

                //計算をするか(ビット演算)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.CalDo[2] = BitConverter.ToBoolean(ReadBuffer, 0);

                //偶数奇数を入れ替えるか(1byteデータ(実質パリティ修正)
                headby.Read(ReadBuffer, 0, 1);
                openedfile.ShuffleDo[2] = BitConverter.ToBoolean(ReadBuffer, 0);

                //XOR実行
                headby.Read(ReadBuffer, 0, 1);
                openedfile.XORDo[2] = BitConverter.ToBoolean(ReadBuffer, 0);

                //後々利用するため
                ReadBuffer = new byte[120];
                // Skips in one read the 120 bytes WriteHeader writes after the per-pass groups:
                // the marker byte, the 2-byte build number, the stream byte and 116 reserved
                // bytes.
                headby.Read(ReadBuffer, 0, 120);

                ReadBuffer = new byte[2];
                //暗号化ファイル名
                headby.Read(ReadBuffer, 0, 2);
                NameLength = BitConverter.ToUInt16(ReadBuffer, 0);
                ReadBuffer = new byte[NameLength];
                headby.Read(ReadBuffer, 0, (int)NameLength);

                NameCrypt = new SHCrypt("シーサーは神です。たたえましょう！", false);
                NameCrypt.Decrypt(ref ReadBuffer);
                openedfile.DecryptedName = Encoding.Default.GetString(ReadBuffer);
                headby.Close();
                TargetOpen.Close();
                TargetOpen.Dispose();

                // The size is computed rather than taken from the stream position: 10 signature +
                // 3 flags + 42 block + 7 date + 1 loop count + 15 per-pass + 120 + 2 length = 200,
                // so a 9-byte name gives 209.
                return (int)(200 + NameLength);
            }
            else
            {
                headby.Close();
                TargetOpen.Close();
                TargetOpen.Dispose();

                return 0;
            }   
        }

        /// <summary>
        /// Only tests the signature, without reading any other field. It returns true for the older
        /// three-byte signature or the full ten-byte current one, and false for anything else or
        /// for a file of 3 bytes or fewer.
        /// </summary>
        public static bool EnFileCheck(string FilePath)
        {
            byte[] ReadBuffer = new byte[1];

            FileStream TargetOpen = null;
            try
            {
                TargetOpen = File.Open(FilePath, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                TargetOpen = File.Open(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            BinaryReader headby = new BinaryReader(TargetOpen);
            if (TargetOpen.Length <= 3)
            {//万が一ヘッダがない場合
                headby.Close();
                TargetOpen.Close();
                return false;
            }

            ReadBuffer = new byte[3];
            headby.Read(ReadBuffer, 0, 3);

            // A file in the older layout is accepted on its first three bytes alone.
            if (ReadBuffer[0] == 0x5A && ReadBuffer[1] == 0x50 && ReadBuffer[2] == 0x43)
            {
                headby.Close();
                TargetOpen.Close();
                return true;
            }
            else if (ReadBuffer[0] == 0x89 && ReadBuffer[1] == 0x53 && ReadBuffer[2] == 0x48)
            {
                ReadBuffer = new byte[7];
                headby.Read(ReadBuffer, 0, 7);

                if (ReadBuffer[0] != 0x58 || ReadBuffer[1] != 0x20 || ReadBuffer[2] != 0x4c || ReadBuffer[3] != 0x4f || ReadBuffer[4] != 0x45 || ReadBuffer[5] != 0x4b || ReadBuffer[6] != 0x1A)
                {//万が一ヘッダがない場合
                    headby.Close();
                    TargetOpen.Close();
                    return false;
                }
                headby.Close();
                TargetOpen.Close();
                return true;
            }
            else
            {
                headby.Close();
                TargetOpen.Close();
                return false;
            }
        }

        /// <summary>
        /// Hashes the password with its last character removed: Mid is 1-based, so Mid(p, 1, Length
        /// - 1) keeps all but the last character, and "abcd" is hashed as "abc". Every password of
        /// 0 or 1 characters hashes the empty string, so they all produce the same result. A null
        /// password throws when Length is read.
        /// </summary>
        public static byte[] GetPasswordHash(string Password)
        {
            if (Password.Length <= 1)
            {
                return SHA256Compute("");
            }
            else
            {
                return SHA256Compute(Microsoft.VisualBasic.Strings.Mid(Password, 1, Password.Length - 1));
            }
        }

        /// <summary>
        /// Recomputes the hash from the candidate password parts and compares it with the first 16
        /// bytes of PasswordHash. This is the same 16-byte form that EnFileOpen stores in
        /// CheckBinarys, and PasswordHash must hold at least 16 bytes.
        /// </summary>
        public static bool PassRealCheck(byte[] PasswordHash, string[] CheckedPassword)
        {
            string scPass = "";

            // Joins the parts exactly as WriteHeader does, so the right password reproduces the
            // hash that was embedded.
            if (CheckedPassword.Length == 1)
            {
                scPass = CheckedPassword[0];
            }
            else if (CheckedPassword.Length == 2)
            {
                scPass = CheckedPassword[0] + CheckedPassword[1];
            }
            else
            {
                scPass = CheckedPassword[0] + CheckedPassword[1] + CheckedPassword[2];
            }

            byte times = 0;
            byte[] MultiSHA256Binary = GetPasswordHash(scPass);

            // Stops at the first differing byte, and returns true only when indices 0 through 15
            // all match.
            while (times <= 15)
            {
                if (PasswordHash[times] != MultiSHA256Binary[times])
                {
                    return false;
                }

                times++;
            }
            return true;
        }

        /// <summary>
        /// Hashes the Encoding.Default bytes of the text with SHA-256 and keeps the first 16 of the
        /// 32 digest bytes.
        /// </summary>
        private static byte[] SHA256Compute(string TargetText)
        {
            SHA256Managed Compute = new SHA256Managed();

            byte i = 0;

            byte[] encoded = Compute.ComputeHash(Encoding.Default.GetBytes(TargetText));

            byte[] computevalue = new byte[16];

            while (i <= 15)
            {
                computevalue[i] = encoded[i];
                i++;
            }

            return computevalue;

        }

        /// <summary>
        /// Applies the same truncation to the first 16 digest bytes, but hashes the raw bytes
        /// without any text encoding.
        /// </summary>
        private static byte[] SHA256Compute(byte[] TargetBinary)
        {
            SHA256Managed Compute = new SHA256Managed();
            byte i = 0;

            byte[] encoded = Compute.ComputeHash(TargetBinary);

            byte[] computevalue = new byte[16];

            while (i <= 15)
            {
                computevalue[i] = encoded[i];
                i++;
            }

            return computevalue;

        }
    }
}
