using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

namespace SecretHolder.Tests
{
    /// <summary>
    /// FreezeAPI runs FAPIs.exe from Application.StartupPath, the folder of the process's own program.
    /// Under dotnet test that is the SDK's test host, so jobs that reach FreezeAPI run in a process of
    /// this assembly, whose folder holds FAPIs.exe as Security.exe's does.
    /// </summary>
    public static class Harness
    {
        public static int Main(string[] args)
        {
            //Security.exe is not found by name as a .dll would be
            AppDomain.CurrentDomain.AssemblyResolve += (Sender, Wanted) => new AssemblyName(Wanted.Name).Name == "Security" ? Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Security.exe")) : null;
            return RunJob(args);
        }

        // freeze ZIP TARGET... | unfreeze ZIP FOLDER | unfreezelzh LZH FOLDER | decrypt PASSWORD TARGET...
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int RunJob(string[] args)
        {
            switch (args[0])
            {
                case "freeze":
                    new FreezeAPI().Freeze(args.Skip(2).ToArray(), args[1]);
                    return 0;
                case "unfreeze":
                    new FreezeAPI().UnFreeze(args[1], args[2]);
                    return 0;
                case "unfreezelzh":
                    new FreezeAPI().UnFreezeLZH(args[1], args[2]);
                    return 0;
                default:
                    using (TestWindow Window = new TestWindow(args.Skip(2).ToArray()).Passwords(args[1]))
                    {
                        Window.DecryptTargets();
                        Console.Error.Write(string.Join("\n", Window.Messages));
                        return Window.Messages.Count;
                    }
            }
        }

        public static void Run(params string[] args)
        {
            ProcessStartInfo Start = new ProcessStartInfo("mono", string.Join(" ", new string[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Security.Tests.exe") }.Concat(args).Select(a => "\"" + a + "\"")));
            Start.UseShellExecute = false;
            Start.RedirectStandardError = true;
            using (Process Job = Process.Start(Start))
            {
                string Errors = Job.StandardError.ReadToEnd();
                Job.WaitForExit();
                Assert.True(Job.ExitCode == 0, Errors);
            }
        }
    }
}
