/*
 * Each test starts LorraRex as a separate mono process through Run and checks the exit code and
 * standard output it returns. Tests that only start tools share one folder, laid out on first use.
 * Tests that delete or replace files lay out a folder of their own under the same temporary root.
 * The expected results match a tool that prints each argument on its own line and exits with the
 * number of arguments, so a refusal shows as a LorraRex exit code with empty output.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace LorraRex.Tests
{
    /// <summary>
    /// Runs the built LorraRex.exe under mono, as a user runs it, in folders laid out by
    /// stubs/lay-out-tools, with the certificate store and the usage logs in a temporary folder.
    /// </summary>
    public class LorraRexTests
    {
        /// <summary>
        /// Created once per test process, so every test's folders, logs and settings sit side by
        /// side here.
        /// </summary>
        static readonly string Root = Directory.CreateTempSubdirectory("lorrarex-tests-").FullName;
        static readonly string DataHome = Path.Combine(Root, "data");
        /// <summary>
        /// Lazy so the lay-out script runs at most once, and only if a test uses the shared folder.
        /// </summary>
        static readonly Lazy<string> Shared = new Lazy<string>(() => LayOut(Path.Combine(Root, "shared", "app")));

        /// <summary>
        /// args[0] is the program to start. ArgumentList hands over each remaining argument as it
        /// is, so "b c" arrives as one argument.
        /// </summary>
        static (int Code, string Output) Start(string cwd, string[] args, string? debugLog = null)
        {
            ProcessStartInfo info = new ProcessStartInfo(args[0]) { WorkingDirectory = cwd, RedirectStandardOutput = true };
            foreach (string arg in args[1..])
                info.ArgumentList.Add(arg);
            info.Environment["XDG_CONFIG_HOME"] = Path.Combine(Root, "config");
            info.Environment["XDG_DATA_HOME"] = DataHome;
            // Removed so an inherited DEBUGLOG cannot turn logging on; only the debugLog parameter
            // sets it.
            info.Environment.Remove("DEBUGLOG");
            if (debugLog != null)
                info.Environment["DEBUGLOG"] = debugLog;
            using Process p = Process.Start(info)!;
            // Standard output is read to the end before waiting, since waiting first can block
            // once the pipe fills.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return (p.ExitCode, output);
        }

        static (int Code, string Output) Run(string cwd, string[] args, string? debugLog = null)
        {
            return Start(cwd, ["mono", Path.Combine(AppContext.BaseDirectory, "LorraRex.exe"), .. args], debugLog);
        }

        /// <summary>
        /// Walks up from the build output until it finds the folder that holds stubs/lay-out-tools,
        /// then requires the script to exit with 0.
        /// </summary>
        static string LayOut(string dir)
        {
            string repo = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "stubs", "lay-out-tools")))
                repo = Path.GetDirectoryName(repo)!;
            Assert.Equal(0, Start(repo, ["bash", Path.Combine(repo, "stubs", "lay-out-tools"), dir]).Code);
            return dir;
        }

        [Fact]
        public void DispatchPassesEachArgumentToTheTool()
        {
            // Exit code 2 is the tool's argument count, which confirms that "b c" stayed one
            // argument.
            Assert.Equal((2, "a\nb c\n"), Run(Shared.Value, ["/HPAudioCheck", "a", "b c"]));
        }

        [Fact]
        public void EachActionReachesItsOwnTool()
        {
            foreach (string action in new[] { "/HPAudioCheck", "/HPPerformanceTuneup", "/HPOSCheck", "/DORDALIOLauncher",
                "/HPNetworkCheck", "/HPPrintSpooler", "/HPPrinterOfflineCheck", "/HPUpdate", "/SolutionFinder",
                "/HPWarrantyChecker", "/BingPopup", "/HPCF", "/TaskbarController", "/UninstallDORDALIO", "/PsDrLauncher",
                "/WarrantyObjectChecker", "/HPDIA", "/HPWPD", "/HPDeviceCheck", "/FusionRestarter" })
            {
                // One argument, so each tool prints x and exits with 1.
                Assert.Equal((1, "x\n"), Run(Shared.Value, [action, "x"]));
            }
        }

        [Fact]
        public void NoActionOrUnknownActionOrMissingTool()
        {
            // A folder with no tools, so only LorraRex's own exit codes can come back.
            string empty = Directory.CreateDirectory(Path.Combine(Root, "empty")).FullName;
            Assert.Equal(101, Run(empty, []).Code);
            Assert.Equal(100, Run(empty, ["/NoSuchAction"]).Code);
            // The action name is matched case-sensitively, so the lower-case form counts as
            // unknown.
            Assert.Equal(100, Run(empty, ["/hpupdate"]).Code);
            // A known action whose tool is absent exits with 13.
            Assert.Equal(13, Run(empty, ["/HPOSCheck"]).Code);
        }

        [Fact]
        public void GARRIRACopyStartsTheToolsInGARRIRA()
        {
            LayOut(Path.Combine(Root, "GARRIRA", "app"));
            // The copy folder stays empty, yet these three actions still succeed, so their tools
            // are found in the GARRIRA folder beside it.
            string copy = Directory.CreateDirectory(Path.Combine(Root, "GARRIRACopy", "app")).FullName;
            foreach (string action in new[] { "/FusionRestarter", "/PsDrLauncher", "/WarrantyObjectChecker" })
            {
                Assert.Equal((1, "x\n"), Run(copy, [action, "x"]));
            }
        }

        [Fact]
        public void UninstallDORDALIOAsSystemStartsTheParentFoldersUninstaller()
        {
            string app = LayOut(Path.Combine(Root, "system", "app"));
            Assert.Equal((1, "x\n"), Run(app, ["/UninstallDORDALIO", "x"]));
            // Once the uninstaller in the parent folder is gone, the run exits with 13 and prints
            // nothing.
            File.Delete(Path.Combine(Root, "system", "UninstallDORDALIO.exe"));
            Assert.Equal((13, ""), Run(app, ["/UninstallDORDALIO", "x"]));
        }

        [Fact]
        public void DORDALIOLauncherStartsHardwareDiagnosticsForAnAccountThatIsNotPowerUser()
        {
            Assert.Equal((1, "/launchhphwdiag\n"), Run(Shared.Value, ["/DORDALIOLauncher", "/launchhphwdiag"]));
        }

        [Fact]
        public void RefusalsComeBeforeTheToolStarts()
        {
            string app = LayOut(Path.Combine(Root, "refusals", "app"));
            // On Unix the backslashes are ordinary characters, so this names a single folder
            // inside app.
            string resources = Path.Combine(app, @"HP\HP Support Framework\Resources");
            File.Delete(Path.Combine(resources, "HPCF.exe"));
            Assert.Equal((13, ""), Run(app, ["/HPCF", "x"]));

            // Overwriting the tool with another executable makes LorraRex refuse it with 10 before
            // it prints anything.
            File.Copy(Path.Combine(app, "Tool.exe"), Path.Combine(resources, @"HPOSCheck\HPOSCheck.exe"), true);
            Assert.Equal((10, ""), Run(app, ["/HPOSCheck", "x"]));

            // A byte of the DOS stub's text: covered by the signature, and the tool still runs.
            using (FileStream changed = File.OpenWrite(Path.Combine(resources, @"HPAudioCheck\HPAudioCheck.exe")))
            {
                changed.Position = 0x50;
                changed.WriteByte((byte)'X');
            }
            // The file still runs but was changed after signing, and this exit code shows the
            // check catches that change.
            Assert.Equal((10, ""), Run(app, ["/HPAudioCheck", "x"]));

            // Both arguments are refused with 102: one holds a shell character, the other an odd
            // number of double quotes.
            Assert.Equal((102, ""), Run(app, ["/HPNetworkCheck", "a&b"]));
            Assert.Equal((102, ""), Run(app, ["/HPNetworkCheck", "a\"b"]));

            // The | in the folder name ends up in the tool's path, and that path is refused with
            // 11.
            Assert.Equal((11, ""), Run(LayOut(Path.Combine(Root, "a|b")), ["/HPUpdate", "x"]));
        }

        [Fact]
        public void UsageLogLinksAreDeleted()
        {
            string logs32 = Path.Combine(Root, @"data\Microsoft\CLR_v4.0_32\UsageLogs");
            string logs = Path.Combine(Root, @"data\Microsoft\CLR_v4.0\UsageLogs");
            string target = Path.Combine(Root, "target.log");
            File.WriteAllText(target, "");
            Directory.CreateDirectory(logs32);
            Directory.CreateDirectory(logs);

            // A link named after LorraRex's own usage log is removed by a run, even when the run
            // fails on an unknown action.
            File.CreateSymbolicLink(Path.Combine(logs32, "LorraRex.exe.log"), target);
            Assert.Equal(100, Run(Root, ["/NoSuchAction"]).Code);
            Assert.False(File.Exists(Path.Combine(logs32, "LorraRex.exe.log")));

            File.CreateSymbolicLink(Path.Combine(logs, "LorraRex.exe.log"), target);
            Assert.Equal(100, Run(Root, ["/NoSuchAction"]).Code);
            Assert.False(File.Exists(Path.Combine(logs, "LorraRex.exe.log")));

            // A started tool's usage-log link is removed too.
            File.CreateSymbolicLink(Path.Combine(logs32, "FusionRestarter.exe.log"), target);
            Assert.Equal((1, "x\n"), Run(Shared.Value, ["/FusionRestarter", "x"]));
            Assert.False(File.Exists(Path.Combine(logs32, "FusionRestarter.exe.log")));

            // A regular log file is kept while the link in the other folder is still removed.
            File.WriteAllText(Path.Combine(logs32, "LorraRex.exe.log"), "");
            File.CreateSymbolicLink(Path.Combine(logs, "LorraRex.exe.log"), target);
            Assert.Equal(100, Run(Root, ["/NoSuchAction"]).Code);
            Assert.True(File.Exists(Path.Combine(logs32, "LorraRex.exe.log")));
            Assert.False(File.Exists(Path.Combine(logs, "LorraRex.exe.log")));
        }

        [Fact]
        public void DebugLogHoldsTheActionAndExitCode()
        {
            string log = Path.Combine(Root, "debug.log");
            Assert.Equal(1, Run(Shared.Value, ["/HPCF", "x"], log).Code);
            string written = File.ReadAllText(log);
            // The log records the action with each argument quoted, and the exit code.
            Assert.Contains("/HPCF \"x\"", written);
            Assert.Contains("Exit code: 1", written);

            // Without DEBUGLOG nothing is appended, so the file is unchanged.
            Assert.Equal(1, Run(Shared.Value, ["/HPCF", "x"]).Code);
            Assert.Equal(written, File.ReadAllText(log));
        }
    }
}
