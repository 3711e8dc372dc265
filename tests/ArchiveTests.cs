/*
 * Round-trip tests for the archive code: SHArchive packs and unpacks files and folders, and the
 * freeze and unfreeze commands run through Harness make and read back a zip. The unfreezelzh
 * command reads a bundled LZH file, and ZipArchiveCheck turns down files that are not zips. Each
 * test works inside a TestFiles instance that is disposed at the end of its using block. Results
 * are checked by comparing whole files byte for byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SecretHolder.Tests
{
    public class ArchiveTests
    {
        private static void AssertSameFile(string Expected, string Actual)
        {
            Assert.Equal(File.ReadAllBytes(Expected), File.ReadAllBytes(Actual));
        }

        [Fact]
        public void SHArchivePacksFilesAndAFolderAndUnpacksTheirTree()
        {
            using (TestFiles Files = new TestFiles())
            {
                // Sizes of 100, 6000000 and 0 bytes cover a small, a large and an empty file, and
                // the empty folder checks that folders with no files still come back; a folder
                // given to PackObject comes out under its own name, as out/dir shows.
                string One = Files.Make("in/one.txt", 100);
                Files.Make("in/dir/two.bin", 6000000);
                Files.Make("in/dir/sub/three.bin", 0);
                Directory.CreateDirectory(Files.PathOf("in/dir/empty"));
                Assert.True(new SHArchive().PackObject(new string[] { One, Files.PathOf("in/dir") }, Files.PathOf("packed.sha")));

                new SHArchive().UnpackFile(Files.PathOf("packed.sha"), Files.PathOf("out"));
                AssertSameFile(One, Files.PathOf("out/one.txt"));
                AssertSameFile(Files.PathOf("in/dir/two.bin"), Files.PathOf("out/dir/two.bin"));
                AssertSameFile(Files.PathOf("in/dir/sub/three.bin"), Files.PathOf("out/dir/sub/three.bin"));
                Assert.True(Directory.Exists(Files.PathOf("out/dir/empty")));
            }
        }

        // Closes each message box that Work shows.
        private static void AnsweringMessages(Action Work)
        {
            using (Timer Closer = new Timer())
            {
                // Windows Forms timer ticks are dispatched by the message loop a modal dialog
                // runs, so this fires while Work is blocked on a message box and closes it every
                // 100 ms; ToArray copies the list first because closing a form changes
                // Application.OpenForms.
                Closer.Interval = 100;
                Closer.Tick += (Sender, Args) =>
                {
                    foreach (Form Open in Application.OpenForms.Cast<Form>().Where(a => a.Modal).ToArray())
                    {
                        Open.Close();
                    }
                };
                Closer.Start();
                Work();
            }
        }

        [Fact]
        public void UnpackFileGoesOnPastAFileItCannotWrite()
        {
            using (TestFiles Files = new TestFiles())
            {
                string[] Targets = new string[] { Files.Make("in/a.txt", 100), Files.Make("in/b.txt", 3000), Files.Make("in/c.txt", 200) };
                Assert.True(new SHArchive().PackObject(Targets, Files.PathOf("packed.sha")));
                //a folder already stands where b.txt would go
                Directory.CreateDirectory(Files.PathOf("out/b.txt"));

                // b.txt cannot be written over the folder, so unpacking may show a message box;
                // the asserts on a.txt and c.txt show that files after the failing one are still
                // written.
                AnsweringMessages(() => new SHArchive().UnpackFile(Files.PathOf("packed.sha"), Files.PathOf("out")));
                AssertSameFile(Targets[0], Files.PathOf("out/a.txt"));
                AssertSameFile(Targets[2], Files.PathOf("out/c.txt"));
            }
        }

        [Fact]
        public void FreezeMakesAZipThatUnFreezeUnpacks()
        {
            using (TestFiles Files = new TestFiles())
            {
                string One = Files.Make("in/one.txt", 100);
                string Two = Files.Make("in/two.bin", 5000);
                Files.Make("in/dir/three.bin", 300);
                Files.Make("in/dir/sub/four.bin", 0);
                // freeze takes the zip path first and then the files and folder to put in it.
                Harness.Run("freeze", Files.PathOf("packed.zip"), One, Two, Files.PathOf("in/dir"));
                Assert.True(new FreezeAPI().ZipArchiveCheck(Files.PathOf("packed.zip")));

                Harness.Run("unfreeze", Files.PathOf("packed.zip"), Files.PathOf("out"));
                AssertSameFile(One, Files.PathOf("out/one.txt"));
                AssertSameFile(Two, Files.PathOf("out/two.bin"));
                AssertSameFile(Files.PathOf("in/dir/three.bin"), Files.PathOf("out/dir/three.bin"));
                AssertSameFile(Files.PathOf("in/dir/sub/four.bin"), Files.PathOf("out/dir/sub/four.bin"));
            }
        }

        [Fact]
        public void UnFreezeLZHUnpacksAnArchiveWithAFolder()
        {
            using (TestFiles Files = new TestFiles())
            {
                //Data/packed.lzh (lh5) holds Data/packed/t.txt and Data/packed/d/n.txt
                string Data = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data");
                Harness.Run("unfreezelzh", Path.Combine(Data, "packed.lzh"), Files.PathOf("out"));
                AssertSameFile(Path.Combine(Data, "packed/t.txt"), Files.PathOf("out/t.txt"));
                AssertSameFile(Path.Combine(Data, "packed/d/n.txt"), Files.PathOf("out/d/n.txt"));
            }
        }

        [Fact]
        public void ZipArchiveCheckRefusesOtherFiles()
        {
            using (TestFiles Files = new TestFiles())
            {
                // A 3-byte file and the archive that NullFileCreate writes must both be refused.
                Assert.False(new FreezeAPI().ZipArchiveCheck(Files.Make("short.bin", 3)));
                SHArchive.NullFileCreate(Files.PathOf("empty.sha"));
                Assert.False(new FreezeAPI().ZipArchiveCheck(Files.PathOf("empty.sha")));
            }
        }
    }
}
