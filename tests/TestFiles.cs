/*
 * Each instance makes a uniquely named temp folder on construction and removes it on Dispose, and
 * Make, Bytes and PathOf all work inside it. The assembly attribute runs all tests one at a time.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecretHolder.Tests
{
    /// <summary>
    /// A fresh folder for one test, with files of random bytes.
    /// </summary>
    public class TestFiles : IDisposable
    {
        /// <summary>
        /// A new GUID in each name keeps instances from sharing a folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "SecurityTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Seeded with 7, so every instance yields the same byte sequence on every run.
        /// </summary>
        private readonly Random Rand = new Random(7);

        public TestFiles()
        {
            Directory.CreateDirectory(Folder);
        }

        public string Make(string Name, int Length)
        {
            byte[] Data = new byte[Length];
            Rand.NextBytes(Data);
            string FilePath = Path.Combine(Folder, Name);
            // Creates subfolders for names such as dir/sub/c.bin.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllBytes(FilePath, Data);
            return FilePath;
        }

        public byte[] Bytes(int Length)
        {
            byte[] Data = new byte[Length];
            Rand.NextBytes(Data);
            return Data;
        }

        public string PathOf(string Name)
        {
            return Path.Combine(Folder, Name);
        }

        // Opening a file that is still open elsewhere in this process is a sharing violation.
        public void AssertClosed(string FilePath)
        {
            File.Open(FilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        public void Dispose()
        {
            try
            {
                // An IOException is swallowed so cleanup never fails a test, though the folder may
                // then remain.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
