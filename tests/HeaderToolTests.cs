/*
 * Tests HeaderTool against files written by TOUGOUCrypt. They cover reading back the name, layer
 * count, modes and flags, and checking passwords against the stored check bytes. They also cover
 * telling an encrypted file from a plain one, refusing a newer version, and decrypting an older
 * header layout placed in front of AESCrypt output.
 */
using System.IO;
using Xunit;

namespace SecretHolder.Tests
{
    public class HeaderToolTests
    {
        /// <summary>
        /// Encrypts a 3000-byte report.txt with one layer per password and the given modes.
        /// EncryptFileThread runs on the calling thread, so the file is complete when the path is
        /// returned.
        /// </summary>
        private static string WriteEncrypted(TestFiles Files, string[] Passwords, byte[] Modes)
        {
            string Original = Files.Make("report.txt", 3000);
            EnFileHeaders Header = new EnFileHeaders();
            Header.LoopNum = (byte)Passwords.Length;
            Header.AESMode = Modes;
            Header.PassTrueBinary = true;
            Header.AESStreamNew = true;
            Header.DecryptedName = "report.txt";
            TOUGOUCrypt Crypt = new TOUGOUCrypt();
            Crypt.SetThreadSetting(Original, Files.PathOf("report.shx"), Header, Passwords);
            Crypt.EncryptFileThread();
            return Files.PathOf("report.shx");
        }

        [Fact]
        public void EnFileOpenGivesBackTheNameLoopNumAndCiphers()
        {
            using (TestFiles Files = new TestFiles())
            {
                EnFileHeaders Read = HeaderTool.EnFileOpen(WriteEncrypted(Files, new string[] { "a", "b", "c" }, new byte[] { 2, 0, 1 }));
                Assert.Equal("report.txt", Read.DecryptedName);
                Assert.Equal(3, Read.LoopNum);
                // Modes come back in layer order, not sorted.
                Assert.Equal(new byte[] { 2, 0, 1 }, Read.AESMode);
                Assert.True(Read.AESStreamNew);
                Assert.True(Read.AbleToDecryptVer);
            }
        }

        [Fact]
        public void PassRealCheckTellsTheRightPasswordsFromWrongOnes()
        {
            using (TestFiles Files = new TestFiles())
            {
                EnFileHeaders Read = HeaderTool.EnFileOpen(WriteEncrypted(Files, new string[] { "first", "second" }, new byte[3]));
                Assert.True(HeaderTool.PassRealCheck(Read.CheckBinarys, new string[] { "first", "second" }));
                // Changing the case of one letter in the second password must fail the check.
                Assert.False(HeaderTool.PassRealCheck(Read.CheckBinarys, new string[] { "first", "sEcond" }));
            }
        }

        [Fact]
        public void EnFileCheckRefusesAPlainFile()
        {
            using (TestFiles Files = new TestFiles())
            {
                // 300 bytes from the seeded generator must not be taken for an encrypted file.
                Assert.False(HeaderTool.EnFileCheck(Files.Make("plain.txt", 300)));
                Assert.True(HeaderTool.EnFileCheck(WriteEncrypted(Files, new string[] { "a" }, new byte[3])));
            }
        }

        [Fact]
        public void AHeaderWrittenByANewerVersionIsNotDecryptable()
        {
            using (TestFiles Files = new TestFiles())
            {
                string Encrypted = WriteEncrypted(Files, new string[] { "a" }, new byte[3]);
                using (FileStream Stream = File.Open(Encrypted, FileMode.Open))
                {
                    //version (1000a+100b+10c+d) is stored at offset 79
                    Stream.Seek(79, SeekOrigin.Begin);
                    // FileMode.Open keeps the file's length, so this overwrites just two bytes.
                    // BitConverter writes them in the machine's byte order.
                    Stream.Write(System.BitConverter.GetBytes((ushort)1330), 0, 2);
                }
                Assert.False(HeaderTool.EnFileOpen(Encrypted).AbleToDecryptVer);
            }
        }

        [Fact]
        public void AnOlderFormatFileDecryptsFromTheEndOfItsHeader()
        {
            using (TestFiles Files = new TestFiles())
            {
                string Original = Files.Make("report.txt", 3000);
                long Step = 0;
                // Produces bare AES output from an empty header, to be placed after the hand-built
                // older header below.
                new AESCrypt().FileEncrypt(Original, Files.PathOf("data.bin"), "pass", new EnFileHeaders(), false, new string[] { "pass" }, ref Step);
                //"ZPC", 57 bytes of settings and password check, the name's length (4) and the name
                byte[] Header = new byte[66];
                // Every byte not set here stays zero, including the four bytes of the name.
                Header[0] = 0x5A;
                Header[1] = 0x50;
                Header[2] = 0x43;
                Header[60] = 4;
                byte[] Data = File.ReadAllBytes(Files.PathOf("data.bin"));
                using (FileStream Old = File.Create(Files.PathOf("old.shx")))
                {
                    Old.Write(Header, 0, Header.Length);
                    Old.Write(Data, 0, Data.Length);
                }
                // Getting the original bytes back shows that FileDecrypt starts reading the AES
                // data right after these 66 header bytes.
                new AESCrypt().FileDecrypt(Files.PathOf("old.shx"), Files.PathOf("back.txt"), "pass", true, ref Step);
                Assert.Equal(File.ReadAllBytes(Original), File.ReadAllBytes(Files.PathOf("back.txt")));
            }
        }
    }
}
