/*
 * Checks whether a path can be written to by creating a file there, writing one zero byte, then
 * deleting it. Any exception makes the result false.
 */
using System.IO;

namespace SecretHolder {
    public static class FileSystemAPI {
        public static bool WriteAble(string ObjectName, bool IsDirectory) {
            try {
                if (IsDirectory == true) {
                    // A three-character name such as C:\ is taken to end in a separator already,
                    // so the temp file name is appended without adding a backslash.
                    if (ObjectName.Length != 3) {
                        // A missing directory is created here and stays created even if the probe
                        // below fails.
                        Directory.CreateDirectory(ObjectName);
                        Stream TempCreater = File.Open(ObjectName + @"\TempFile.shx", FileMode.Create, FileAccess.Write);
                        TempCreater.Write(new byte[1] { new byte() }, 0, 1);
                        TempCreater.Close();
                        File.Delete(ObjectName + @"\TempFile.shx");
                    }
                    else {
                        Directory.CreateDirectory(ObjectName);
                        Stream TempCreater = File.Open(ObjectName + "TempFile.shx", FileMode.Create, FileAccess.Write);
                        TempCreater.Write(new byte[1] { new byte() }, 0, 1);
                        TempCreater.Close();
                        File.Delete(ObjectName + "TempFile.shx");
                    }
                }
                else {
                    // FileMode.Create truncates an existing file, and the probe then deletes it.
                    Stream TempCreater = File.Open(ObjectName, FileMode.Create, FileAccess.Write);
                    TempCreater.Write(new byte[1] { new byte() }, 0, 1);
                    TempCreater.Close();
                    File.Delete(ObjectName);
                }
                return true;
            }
            catch {
                return false;
            }
        }
    }
}
