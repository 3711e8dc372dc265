/*
 * Tests the main window's encrypt and decrypt actions through TestWindow, which records each
 * message it would show. A typical test fills targets and password boxes, calls EncryptTargets,
 * deletes the originals, then calls DecryptTargets on the .shx files and compares what is
 * recreated. An empty Messages list means both actions ran without a complaint, and the message
 * count shows how many targets were refused. Cases cover several passwords and ciphers, grouped
 * files and folders, a zip inside a group, and files that must not be decrypted.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace SecretHolder.Tests
{
    public class MainWindowTests
    {
        // Encrypts the files, removes them, decrypts the .shx files and checks the bytes that come back.
        private static void EncryptRemoveDecrypt(TestFiles Files, string[] Passwords, int[] Modes, params string[] Names)
        {
            Dictionary<string, byte[]> Originals = new Dictionary<string, byte[]>();
            List<string> Targets = new List<string>();
            foreach (string Name in Names)
            {
                // Lengths grow by 1111 for each file already added, so the files differ in size:
                // 3000 bytes for the first, 4111 for the second. Make's shared generator also
                // gives each file different bytes.
                Targets.Add(Files.Make(Name, 3000 + Originals.Count * 1111));
                Originals[Name] = File.ReadAllBytes(Files.PathOf(Name));
            }
            using (TestWindow Window = new TestWindow(Targets.ToArray()).Passwords(Passwords))
            {
                // Modes needs three entries, one per cipher box.
                Window.cmbMode1.SelectedIndex = Modes[0];
                Window.cmbMode2.SelectedIndex = Modes[1];
                Window.cmbMode3.SelectedIndex = Modes[2];
                Window.EncryptTargets();
                Assert.Empty(Window.Messages);
            }
            List<string> Encrypted = new List<string>();
            foreach (string Name in Names)
            {
                // Deleting the originals first proves that the bytes compared at the end were
                // written by DecryptTargets, which must restore each file under its name without
                // .shx.
                File.Delete(Files.PathOf(Name));
                Encrypted.Add(Files.PathOf(Name) + ".shx");
            }
            using (TestWindow Window = new TestWindow(Encrypted.ToArray()).Passwords(Passwords))
            {
                Window.DecryptTargets();
                Assert.Empty(Window.Messages);
            }
            foreach (string Name in Names)
            {
                Assert.Equal(Originals[Name], File.ReadAllBytes(Files.PathOf(Name)));
            }
        }

        [Fact]
        public void TwoFilesWithOnePasswordComeBack()
        {
            using (TestFiles Files = new TestFiles())
            {
                // One password, with all three boxes at index 0.
                EncryptRemoveDecrypt(Files, new string[] { "pass" }, new int[] { 0, 0, 0 }, "a.txt", "b.bin");
            }
        }

        [Fact]
        public void TwoFilesWithThreePasswordsAndCiphersComeBack()
        {
            using (TestFiles Files = new TestFiles())
            {
                // Three passwords, with the layers at indexes 0, 1 and 2.
                EncryptRemoveDecrypt(Files, new string[] { "one", "two", "three" }, new int[] { 0, 1, 2 }, "a.txt", "b.bin");
            }
        }

        [Fact]
        public void GroupedFilesAndAFolderComeBackWithTheirTree()
        {
            using (TestFiles Files = new TestFiles())
            {
                byte[] A = File.ReadAllBytes(Files.Make("a.txt", 100));
                byte[] B = File.ReadAllBytes(Files.Make("b.bin", 4000));
                byte[] C = File.ReadAllBytes(Files.Make("dir/sub/c.bin", 2500));
                // With chkFileGroup on, both files go into one encrypted file named after the
                // first target, a.txt.shx, as the decrypt step below expects.
                using (TestWindow Window = new TestWindow(Files.PathOf("a.txt"), Files.PathOf("b.bin")).Passwords("pass"))
                {
                    Window.chkFileGroup.Checked = true;
                    Window.EncryptTargets();
                }
                // A folder target without the group flag becomes dir.shx and must bring back its
                // whole subtree.
                using (TestWindow Window = new TestWindow(Files.PathOf("dir")).Passwords("pass"))
                {
                    Window.EncryptTargets();
                }
                File.Delete(Files.PathOf("a.txt"));
                File.Delete(Files.PathOf("b.bin"));
                Directory.Delete(Files.PathOf("dir"), true);
                // No a.txt.sha may be left beside the targets, either after encrypting or after
                // decrypting.
                Assert.False(File.Exists(Files.PathOf("a.txt.sha")));

                using (TestWindow Window = new TestWindow(Files.PathOf("a.txt.shx"), Files.PathOf("dir.shx")).Passwords("pass"))
                {
                    Window.DecryptTargets();
                    Assert.Empty(Window.Messages);
                }
                Assert.Equal(A, File.ReadAllBytes(Files.PathOf("a.txt")));
                Assert.Equal(B, File.ReadAllBytes(Files.PathOf("b.bin")));
                Assert.Equal(C, File.ReadAllBytes(Files.PathOf("dir/sub/c.bin")));
                Assert.False(File.Exists(Files.PathOf("a.txt.sha")));
            }
        }

        [Fact]
        public void AGroupedFileHoldingAZipIsUnpacked()
        {
            using (TestFiles Files = new TestFiles())
            {
                // a.txt sits in a subfolder, yet the test expects it back at the folder's top and
                // packed.zip gone. So the zip inside the group must be unpacked and then removed.
                byte[] A = File.ReadAllBytes(Files.Make("in/a.txt", 700));
                Harness.Run("freeze", Files.PathOf("packed.zip"), Files.PathOf("in/a.txt"));
                // The header is built by hand with FileGroup set, so the encrypted file is treated
                // as a group.
                EnFileHeaders Header = new EnFileHeaders();
                Header.LoopNum = 1;
                Header.FileGroup = true;
                Header.AESStreamNew = true;
                Header.DecryptedName = "packed.zip";
                TOUGOUCrypt Crypt = new TOUGOUCrypt();
                Crypt.SetThreadSetting(Files.PathOf("packed.zip"), Files.PathOf("packed.shx"), Header, new string[] { "pass" });
                Crypt.EncryptFileThread();
                File.Delete(Files.PathOf("packed.zip"));

                Harness.Run("decrypt", "pass", Files.PathOf("packed.shx"));
                Assert.Equal(A, File.ReadAllBytes(Files.PathOf("a.txt")));
                Assert.False(File.Exists(Files.PathOf("packed.zip")));
            }
        }

        [Fact]
        public void AnEmptyFirstPasswordWritesNothing()
        {
            using (TestFiles Files = new TestFiles())
            {
                // An empty first box with a second password filled must yield one message and no
                // .shx file.
                using (TestWindow Window = new TestWindow(Files.Make("a.txt", 100)).Passwords("", "two"))
                {
                    Window.EncryptTargets();
                    Assert.Single(Window.Messages);
                }
                Assert.False(File.Exists(Files.PathOf("a.txt.shx")));
            }
        }

        [Fact]
        public void AWrongPasswordWritesNothingUnlessTheFileAllowsIt()
        {
            using (TestFiles Files = new TestFiles())
            {
                Files.Make("a.txt", 100);
                Files.Make("b.txt", 100);
                using (TestWindow Window = new TestWindow(Files.PathOf("a.txt")).Passwords("right"))
                {
                    Window.EncryptTargets();
                }
                using (TestWindow Window = new TestWindow(Files.PathOf("b.txt")).Passwords("right"))
                {
                    // Only b.txt is encrypted with chkWriteIfWrongPassword on, which lets a wrong
                    // password still write output.
                    Window.chkWriteIfWrongPassword.Checked = true;
                    Window.EncryptTargets();
                }
                File.Delete(Files.PathOf("a.txt"));
                File.Delete(Files.PathOf("b.txt"));

                using (TestWindow Window = new TestWindow(Files.PathOf("a.txt.shx"), Files.PathOf("b.txt.shx")).Passwords("wrong"))
                {
                    Window.DecryptTargets();
                    // A single message for the two files, with a.txt left unwritten and b.txt
                    // written despite the wrong password.
                    Assert.Single(Window.Messages);
                }
                Assert.False(File.Exists(Files.PathOf("a.txt")));
                Assert.True(File.Exists(Files.PathOf("b.txt")));
            }
        }

        [Fact]
        public void APlainFileOrANewerFileIsNotDecrypted()
        {
            using (TestFiles Files = new TestFiles())
            {
                Files.Make("a.txt", 100);
                using (TestWindow Window = new TestWindow(Files.PathOf("a.txt")).Passwords("pass"))
                {
                    Window.EncryptTargets();
                }
                File.Delete(Files.PathOf("a.txt"));
                using (FileStream Stream = File.Open(Files.PathOf("a.txt.shx"), FileMode.Open))
                {
                    // Writes 9999 into the version field at offset 79, which the reader must take
                    // as newer than it can decrypt.
                    Stream.Seek(79, SeekOrigin.Begin);
                    Stream.Write(System.BitConverter.GetBytes((ushort)9999), 0, 2);
                }
                using (TestWindow Window = new TestWindow(Files.PathOf("a.txt.shx"), Files.Make("plain.txt", 100)).Passwords("pass"))
                {
                    Window.DecryptTargets();
                    // One message per refused file: the newer-version one and the plain one.
                    Assert.Equal(2, Window.Messages.Count);
                }
                Assert.False(File.Exists(Files.PathOf("a.txt")));
            }
        }
    }
}
