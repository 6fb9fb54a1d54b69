/*
 * Runs the built Restart.exe under mono in a temporary folder beside a stub viewer, then checks
 * its exit code, which processes it killed and how many viewer launches the stub logged. Each test
 * prepares its own folder. ViewerStarts both reads the log and kills the logged viewers, so it
 * also serves as cleanup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Restart.Tests
{
    // ビルドした Restart.exe を mono で起動し、プロセスの再起動を確かめる
    public class RestartTests
    {
        /// <summary>
        /// Four levels up from the test output directory; the build-output and stub paths below are
        /// relative to it.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        // Restart.exe と代替ビューアーを一時フォルダーに並べる
        static string Prepare()
        {
            string dir = Directory.CreateTempSubdirectory("restart-test").FullName;
            // Build files whose names start with Easy Pro View are skipped, so the stub copied
            // next takes the real viewer's place.
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "src/bin/Debug/net48"))
                .Where(f => !Path.GetFileName(f).StartsWith("Easy Pro View")))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            File.Copy(Path.Combine(Root, "stubs/Easy Pro View"), Path.Combine(dir, "Easy Pro View"));
            return dir;
        }

        static Process Start(string fileName, params string[] args)
        {
            var info = new ProcessStartInfo(fileName);
            // ArgumentList passes each argument as given, so the vertical bars need no quoting.
            foreach (string arg in args) info.ArgumentList.Add(arg);
            return Process.Start(info);
        }

        static Process RunRestart(string dir, string arg)
        {
            Process restart = Start("mono", Path.Combine(dir, "Restart.exe"), arg);
            bool exited = restart.WaitForExit(30000);
            // Killing before the assertion keeps a hung Restart from outliving the failed test.
            if (!exited) restart.Kill();
            Assert.True(exited, "Restart did not exit");
            return restart;
        }

        // 代替ビューアーが記録した起動 (プロセス ID) を読み、終了させる
        static string[] ViewerStarts(string dir)
        {
            string log = Path.Combine(dir, "Easy Pro View.log");
            string[] starts = File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            foreach (string line in starts)
            {
                // The second space-separated field of each log line is read as a process ID;
                // ArgumentException means that viewer has already exited.
                try { Process.GetProcessById(int.Parse(line.Split(' ')[1])).Kill(); } catch (ArgumentException) { }
            }
            return starts;
        }

        [Fact]
        public void KillsEveryProcessOfTheNameAndStartsTheViewer()
        {
            string dir = Prepare();
            string target = Path.Combine(dir, "restart-test-target");
            // A copy of sleep under a unique name gives two processes that only this test's name
            // argument matches.
            File.Copy("/bin/sleep", target);
            Process[] targets = { Start(target, "60"), Start(target, "60") };
            try
            {
                Process restart = RunRestart(dir, "|Name|restart-test-target");

                Assert.Equal(0, restart.ExitCode);
                Assert.All(targets, p => Assert.True(p.HasExited));
                Assert.Single(ViewerStarts(dir));
            }
            finally
            {
                foreach (Process p in targets.Where(p => !p.HasExited)) p.Kill();
                ViewerStarts(dir);
            }
        }

        [Fact]
        public void ArgumentsWithoutSeparatorStartNothing()
        {
            string dir = Prepare();

            RunRestart(dir, "foo");

            Assert.Empty(ViewerStarts(dir));
        }
    }
}
