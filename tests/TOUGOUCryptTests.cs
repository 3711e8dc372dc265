/*
 * Checks that TOUGOUCrypt decrypts what it encrypted for every listed order of cipher layers, at
 * several file lengths. Each layer gets its own password and all per-layer steps are switched on.
 */
using System.IO;
using Xunit;

namespace SecretHolder.Tests
{
    public class TOUGOUCryptTests
    {
        // 0: own cipher, 1: AES, 2: Serpent, in layer order.
        [Theory]
        [InlineData(new byte[] { 0 })]
        [InlineData(new byte[] { 1 })]
        [InlineData(new byte[] { 2 })]
        [InlineData(new byte[] { 0, 1 })]
        [InlineData(new byte[] { 1, 0 })]
        [InlineData(new byte[] { 0, 2 })]
        [InlineData(new byte[] { 2, 0 })]
        [InlineData(new byte[] { 0, 1, 2 })]
        [InlineData(new byte[] { 2, 1, 0 })]
        public void LayersEncryptAndDecryptBack(byte[] Modes)
        {
            string[] Passwords = new string[] { "one", "two", "three" };
            using (TestFiles Files = new TestFiles())
            {
                // Each length gets its own file names, so the output of one pass never meets the
                // next.
                foreach (int Length in new int[] { 1024, 2100, 4200, 5000 })
                {
                    string Original = Files.Make("plain" + Length, Length);
                    EnFileHeaders Header = new EnFileHeaders();
                    Header.LoopNum = (byte)Modes.Length;
                    // Copies into the AESMode array the header already holds, which must have room
                    // for three modes.
                    Modes.CopyTo(Header.AESMode, 0);
                    Header.CBCNum = new byte[3] { 1, 4, 16 };
                    Header.CalDo = new bool[3] { true, true, true };
                    Header.ShuffleDo = new bool[3] { true, true, true };
                    Header.XORDo = new bool[3] { true, true, true };
                    Header.AESStreamNew = true;
                    Header.DecryptedName = "plain";

                    TOUGOUCrypt Crypt = new TOUGOUCrypt();
                    Crypt.SetThreadSetting(Original, Original + ".shx", Header, Passwords);
                    Crypt.EncryptFileThread();
                    Assert.True(Crypt.FinishFlag);

                    Crypt = new TOUGOUCrypt();
                    // This overload takes no header, so the settings must come from the .shx file
                    // itself.
                    Crypt.SetThreadSetting(Original + ".shx", Original + ".back", Passwords);
                    Crypt.DecryptFileThread();
                    Assert.Equal(File.ReadAllBytes(Original), File.ReadAllBytes(Original + ".back"));
                }
            }
        }
    }
}
