using System.IO;
using Xunit;

namespace SecretHolder.Tests
{
    public class HeaderToolTests
    {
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
            Crypt.SetThreadSeting(Original, Files.PathOf("report.shx"), Header, Passwords);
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
                Assert.False(HeaderTool.PassRealCheck(Read.CheckBinarys, new string[] { "first", "sEcond" }));
            }
        }

        [Fact]
        public void EnFileCheckRefusesAPlainFile()
        {
            using (TestFiles Files = new TestFiles())
            {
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
                    Stream.Write(System.BitConverter.GetBytes((ushort)1330), 0, 2);
                }
                Assert.False(HeaderTool.EnFileOpen(Encrypted).AbleToDecryptVer);
            }
        }
    }
}
