// Stand-in for FAPIs.exe, the outside archiver that FreezeAPI runs from the program's folder.
// The real one can't be had; this one reads the command lines FreezeAPI builds and does the
// zip work with the framework's System.IO.Compression:
//   [-u] -0 -g -q -j -S "zip" "file"...            add files by their bare names
//   [-u] -0 -r -g -q -S "zip" "base"\ "folder\*"   add a folder's tree, named relative to base
//   -x -o -q "zip" "folder\" *.*                    extract every entry, overwriting
//   -x -r2 -jf0 -jso1 -jm0 "lzh" "folder\"         LZH: handed on to Debian's lhasa (x f w=folder),
//                                                  which extracts with the archive's paths, overwriting;
//                                                  lhasa's exit code is the stand-in's
// Any other archive that is not a zip is refused on stderr with a non-zero exit code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;

namespace SecretHolder.Stubs
{
    static class Program
    {
        static int Main(string[] args)
        {
            List<string> Flags = new List<string>();
            List<string> Paths = new List<string>();
            foreach (string Arg in args)
            {
                if (Arg.StartsWith("-"))
                {
                    Flags.Add(Arg);
                }
                else
                {
                    Paths.Add(CleanPath(Arg));
                }
            }
            if (Paths.Count < 1)
            {
                Console.Error.WriteLine("FAPIs: no archive given");
                return 1;
            }

            try
            {
                if (Flags.Contains("-r2"))
                {
                    return ExtractLZH(Paths[0], Paths.Count > 1 ? Paths[1] : ".");
                }
                else if (Flags.Contains("-x"))
                {
                    Extract(Paths[0], Paths.Count > 1 ? Paths[1] : ".");
                }
                else if (Flags.Contains("-r"))
                {
                    AddFolder(Paths[0], Paths[1], Paths[2]);
                }
                else
                {
                    AddFiles(Paths[0], Paths.GetRange(1, Paths.Count - 1));
                }
            }
            catch (InvalidDataException)
            {
                Console.Error.WriteLine("FAPIs: " + Paths[0] + " is not a zip archive; only zip is supported by this stand-in");
                return 2;
            }
            catch (Exception Error)
            {
                Console.Error.WriteLine("FAPIs: " + Error.Message);
                return 1;
            }
            return 0;
        }

        // "folder\" and "folder\*" as FreezeAPI writes them: drop the wildcard and the trailing separator.
        static string CleanPath(string Arg)
        {
            if (Path.DirectorySeparatorChar == '/')
            {
                Arg = Arg.Replace('\\', '/');
            }
            if (Arg.EndsWith("*") && Arg.Length > 1)
            {
                Arg = Arg.Substring(0, Arg.Length - 1);
            }
            return Arg.Length > 1 ? Arg.TrimEnd('/', '\\') : Arg;
        }

        static void AddFiles(string ZipPath, List<string> Files)
        {
            using (ZipArchive Archive = ZipFile.Open(ZipPath, ZipArchiveMode.Update))
            {
                foreach (string FilePath in Files)
                {
                    AddEntry(Archive, FilePath, Path.GetFileName(FilePath));
                }
            }
        }

        static void AddFolder(string ZipPath, string BaseFolder, string Folder)
        {
            string BaseFull = Path.GetFullPath(BaseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            using (ZipArchive Archive = ZipFile.Open(ZipPath, ZipArchiveMode.Update))
            {
                foreach (string Directory in System.IO.Directory.GetDirectories(Folder, "*", SearchOption.AllDirectories))
                {
                    Archive.CreateEntry(EntryName(BaseFull, Directory) + "/");
                }
                foreach (string FilePath in System.IO.Directory.GetFiles(Folder, "*", SearchOption.AllDirectories))
                {
                    AddEntry(Archive, FilePath, EntryName(BaseFull, FilePath));
                }
            }
        }

        static string EntryName(string BaseFull, string FilePath)
        {
            return Path.GetFullPath(FilePath).Substring(BaseFull.Length).Replace(Path.DirectorySeparatorChar, '/');
        }

        static void AddEntry(ZipArchive Archive, string FilePath, string Name)
        {
            ZipArchiveEntry Old = Archive.GetEntry(Name);
            if (Old != null)
            {
                Old.Delete();
            }
            Archive.CreateEntryFromFile(FilePath, Name, CompressionLevel.NoCompression);
        }

        static int ExtractLZH(string LzhPath, string Folder)
        {
            ProcessStartInfo Start = new ProcessStartInfo("lhasa", "\"xfw=" + Folder + "\" \"" + LzhPath + "\"");
            Start.UseShellExecute = false;
            using (Process Lhasa = Process.Start(Start))
            {
                Lhasa.WaitForExit();
                return Lhasa.ExitCode;
            }
        }

        static void Extract(string ZipPath, string Folder)
        {
            using (ZipArchive Archive = ZipFile.OpenRead(ZipPath))
            {
                foreach (ZipArchiveEntry Entry in Archive.Entries)
                {
                    string Target = Path.GetFullPath(Path.Combine(Folder, Entry.FullName));
                    if (Entry.FullName.EndsWith("/"))
                    {
                        System.IO.Directory.CreateDirectory(Target);
                        continue;
                    }
                    System.IO.Directory.CreateDirectory(Path.GetDirectoryName(Target));
                    Entry.ExtractToFile(Target, true);
                }
            }
        }
    }
}
