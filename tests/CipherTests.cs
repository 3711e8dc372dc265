/*
 * Round-trip tests for SHCrypt and AESCrypt. Each test encrypts data with a password, decrypts it
 * and compares the result byte for byte. File tests read the header back through
 * HeaderTool.EnFileOpen between the two calls, so the name and mode must survive the write. Other
 * tests cover wrong passwords and BinaryShuffleAny on arrays longer than 255.
 */
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Xunit;

namespace SecretHolder.Tests
{
    public class CipherTests
    {
        /// <summary>
        /// Builds a one-layer header with every CalDo, ShuffleDo and XORDo flag on. It writes
        /// AESMode[0] without allocating, so a new EnFileHeaders must already hold that array.
        /// </summary>
        private static EnFileHeaders Header(string Name, byte AESMode)
        {
            EnFileHeaders Header = new EnFileHeaders();
            Header.LoopNum = 1;
            Header.AESMode[0] = AESMode;
            Header.CBCNum = new byte[3] { 3, 3, 3 };
            Header.CalDo = new bool[3] { true, true, true };
            Header.ShuffleDo = new bool[3] { true, true, true };
            Header.XORDo = new bool[3] { true, true, true };
            Header.PassTrueBinary = true;
            Header.DecryptedName = Name;
            return Header;
        }

        // Empty, shorter than one 128-byte block, and many blocks with a partial last one.
        [Theory]
        [InlineData(0)]
        [InlineData(50)]
        [InlineData(70000)]
        public void StreamEncryptThenStreamDecryptGivesTheFileAndItsNameBack(int Length)
        {
            // 70000 bytes is 546 full 128-byte blocks (69888 bytes) and a last block of 112.
            using (TestFiles Files = new TestFiles())
            {
                string Original = Files.Make("orig.bin", Length);
                string Encrypted = Files.PathOf("orig.shx");
                string Decrypted = Files.PathOf("back.bin");
                long Step = 0;
                new SHCrypt("pass", true).StreamEncrypt(Original, Encrypted, Header("orig.bin", 0), 0, true, new string[] { "pass" }, ref Step);

                EnFileHeaders Read = HeaderTool.EnFileOpen(Encrypted);
                Assert.Equal("orig.bin", Read.DecryptedName);
                new SHCrypt("pass", true).StreamDecrypt(Encrypted, Decrypted, Read, 0, true, ref Step);
                Assert.Equal(File.ReadAllBytes(Original), File.ReadAllBytes(Decrypted));
            }
        }

        /// <summary>
        /// In 16-byte AES blocks, 20 bytes is one block plus 4 and 70000 is exactly 4375 blocks, so
        /// both a partial and a whole last block are covered.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(20)]
        [InlineData(70000)]
        public void AESFileEncryptThenFileDecryptGivesTheFileAndItsNameBack(int Length)
        {
            using (TestFiles Files = new TestFiles())
            {
                string Original = Files.Make("orig.bin", Length);
                string Encrypted = Files.PathOf("orig.shx");
                string Decrypted = Files.PathOf("back.bin");
                long Step = 0;
                new AESCrypt().FileEncrypt(Original, Encrypted, "pass", Header("orig.bin", 1), true, new string[] { "pass" }, ref Step);

                EnFileHeaders Read = HeaderTool.EnFileOpen(Encrypted);
                Assert.Equal("orig.bin", Read.DecryptedName);
                Assert.Equal(1, Read.AESMode[0]);
                new AESCrypt().FileDecrypt(Encrypted, Decrypted, "pass", true, ref Step);
                Assert.Equal(File.ReadAllBytes(Original), File.ReadAllBytes(Decrypted));
            }
        }

        private delegate void Crypt(ref byte[] TargetBinary);

        /// <summary>
        /// Requires the encrypted copy to differ from the input unless it is empty, since two empty
        /// arrays compare equal, and then requires the exact input back.
        /// </summary>
        private static void AssertGivesTheBytesBack(int Length, Crypt Encrypt, Crypt Decrypt)
        {
            using (TestFiles Files = new TestFiles())
            {
                byte[] Original = Files.Bytes(Length);
                byte[] Work = (byte[])Original.Clone();
                Encrypt(ref Work);
                if (Length > 0)
                {
                    Assert.NotEqual(Original, Work);
                }
                Decrypt(ref Work);
                Assert.Equal(Original, Work);
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(10)]
        [InlineData(16 * 40 + 7)]
        public void EncryptThenDecryptGivesTheBytesBack(int Length)
        {
            // 647 bytes is 40 blocks of 16 plus 7. Separate instances encrypt and decrypt, so no
            // state held in one object can make this pass.
            AssertGivesTheBytesBack(Length, new SHCrypt("pass", false).Encrypt, new SHCrypt("pass", false).Decrypt);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(100)]
        [InlineData(128 * 90 + 50)]
        public void NewEncryptThenNewDecryptGivesTheBytesBack(int Length)
        {
            AssertGivesTheBytesBack(Length, new SHCrypt("pass", true).NewEncrypt, new SHCrypt("pass", true).NewDecrypt);
        }

        [Fact]
        public void AWrongPasswordDoesNotDecrypt()
        {
            using (TestFiles Files = new TestFiles())
            {
                byte[] Original = Files.Bytes(500);
                byte[] Work = (byte[])Original.Clone();
                new SHCrypt("pass", true).NewEncrypt(ref Work);
                new SHCrypt("pasS", true).NewDecrypt(ref Work);
                Assert.NotEqual(Original, Work);
            }
        }

        [Fact]
        public void BinaryShuffleAnyOrdersMoreThan255Bytes()
        {
            // Way holds 1-based positions: 255 for i = 0 and 1 for i = 254, then 255 again for i =
            // 255, down to 211 for i = 299. Every entry therefore points into the first 255 bytes.
            byte[] Binarys = new byte[300];
            byte[] Way = new byte[300];
            for (int i = 0; i < 300; i++)
            {
                // Since 7 is odd, i * 7 gives distinct bytes for i below 256, so a byte taken from
                // the wrong position would not match.
                Binarys[i] = (byte)(i * 7);
                Way[i] = (byte)(255 - i % 255);
            }
            byte[] Result = null;
            // The 10-second limit on another task makes an endless loop fail the test instead of
            // hanging the run.
            Assert.True(Task.Run(() => Result = new SHCrypt("pass", true).BinaryShuffleAny(true, Way, Binarys)).Wait(10000));
            for (int i = 0; i < 300; i++)
            {
                // For i = 0 this is Binarys[254], which is 242 (254 * 7 = 1778, less 6 * 256).
                Assert.Equal(Binarys[Way[i] - 1], Result[i]);
            }
        }

        [Fact]
        public void AESFileDecryptWithAWrongPasswordLeavesBothFilesClosed()
        {
            using (TestFiles Files = new TestFiles())
            {
                string Encrypted = Files.PathOf("orig.shx");
                string Decrypted = Files.PathOf("back.bin");
                long Step = 0;
                new AESCrypt().FileEncrypt(Files.Make("orig.bin", 5000), Encrypted, "pass", Header("orig.bin", 1), true, new string[] { "pass" }, ref Step);
                Assert.ThrowsAny<CryptographicException>(() => new AESCrypt().FileDecrypt(Encrypted, Decrypted, "wrong", true, ref Step));
                // File.Open with FileMode.Open also throws if the decrypted file was never
                // created, so both paths must exist as well as be closed.
                Files.AssertClosed(Encrypted);
                Files.AssertClosed(Decrypted);
            }
        }
    }
}
