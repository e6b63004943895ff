/*
 * Builds an update in a per-test temp folder and checks both outcomes. Publish writes a list and
 * one new readme.txt under the server's upgrade folder, then starts the XmppServer program serving
 * it over HTTP. A copy of the built program started against a newer list must exit, let its
 * updater install the file and be started again; a list at the program's own version must leave
 * everything unchanged. Dispose kills the server Publish started and any program still running,
 * then deletes the whole root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using AlvaLix.Common;
using Xunit;

namespace AlvaLix.Tests
{
    /// <summary>
    /// The program's side of the update: the list served from the stand-in server's upgrade folder,
    /// UpgradeManager when the program starts and the updater it starts from .temp.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance, so runs don't share folders; app below it acts as the
        /// installed program's folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "alvalix-upg-" + Guid.NewGuid().ToString("N"));
        private readonly string app;
        private Process server, program;

        public UpgradeTests()
        {
            app = Path.Combine(root, "app");
            Directory.CreateDirectory(app);
            // Starts as "old" so the asserts can tell whether an update put "new" there.
            File.WriteAllText(Path.Combine(app, "readme.txt"), "old");
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            // program is null in the version test; in the update test it is the relaunched process
            // found in /proc.
            if (program != null && !program.HasExited)
            {
                program.Kill();
                program.WaitForExit();
            }
            Directory.Delete(root, true);
        }

        /// <summary>Publishes readme.txt ("new") under version in the server's upgrade folder; returns the upgrade URL.</summary>
        private string Publish(string version)
        {
            // The list names v2 as its files folder, so the file is served at
            // downloads/upgrade/v2/readme.txt.
            string srv = Path.Combine(root, "srv"), upgrade = Path.Combine(srv, "downloads", "upgrade");
            Directory.CreateDirectory(Path.Combine(upgrade, "v2"));
            File.WriteAllText(Path.Combine(upgrade, "v2", "readme.txt"), "new");
            // MD5 of the ASCII bytes of "new" as lowercase hex, two digits per byte; Size 3 is its
            // length in bytes.
            string md5 = string.Concat(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes("new")).Select(b => b.ToString("x2")));
            File.WriteAllText(Path.Combine(upgrade, "list.xml"), "<FILES DATE=\"2024-06-01\" Version=\"" + version
                + "\" FilesDIR=\"v2\"><File FileName=\"readme.txt\" MD5=\"" + md5 + "\" Size=\"3\"/></FILES>");
            string bin = Path.GetDirectoryName(typeof(UpgradeTests).Assembly.Location);
            string exe = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/XmppServer/bin/Debug/XmppServer.exe"));
            // Listening on port 0 makes the system pick a free port, which is read and released
            // for the server's HTTP listener.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int http = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 0 --socks 0 --http " + http + " --data \"" + srv + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server writes its first output line, taken as the sign it has
            // started.
            server.StandardOutput.ReadLine();
            return "http://127.0.0.1:" + http + "/downloads/upgrade/";
        }

        [Fact]
        public void ProgramStartsTheUpdaterForANewerVersionWhichInstallsTheFileAndRestartsIt()
        {
            string url = Publish("9.9.9.9");
            // The whole build folder is copied into app so the updater replaces files there and
            // not in the build output.
            string dir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(UpgradeTests).Assembly.Location), "../../../../AlvaLix/bin/Debug"));
            foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                // Dropping dir and its separator keeps subfolders: dir/x/y.dll becomes
                // app/x/y.dll.
                string to = Path.Combine(app, f.Substring(dir.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to, true);
            }
            // The update found while the program last ran: init.ini in its folder, net.ini in its data folder.
            File.WriteAllText(Path.Combine(app, "init.ini"), "[INIT]\nappDataDirectory=" + Path.Combine(root, "data") + "\n");
            Directory.CreateDirectory(Path.Combine(root, "data"));
            File.WriteAllText(Path.Combine(root, "data", "net.ini"), "[server]\nupgrade_url=" + url + "\n");

            program = Process.Start(new ProcessStartInfo("mono", "AlvaLix.exe") { WorkingDirectory = app, UseShellExecute = false });
            // The program must end within 30 seconds for the updater to take over.
            Assert.True(program.WaitForExit(30000), "the program did not end for the updater");
            string log = Path.Combine(app, ".temp", "update.log");
            for (int i = 0; i < 300 && !(File.Exists(log) && File.ReadAllText(log).Contains("Installed 9.9.9.9, refused 0")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal("new", File.ReadAllText(Path.Combine(app, "readme.txt")));
            // The updater starts the program again from its folder.
            string again = null;
            for (int i = 0; i < 100 && again == null; i++, Thread.Sleep(100))
            {
                // Looks for another process whose command line contains app/AlvaLix.exe; processes
                // that end during the scan throw when read and are skipped.
                again = Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit) && int.Parse(p) != program.Id)
                    .FirstOrDefault(p => { try { return File.ReadAllText("/proc/" + p + "/cmdline").Contains(Path.Combine(app, "AlvaLix.exe")); } catch { return false; } });
            }
            Assert.NotNull(again);
            // Kept in program so Dispose kills the relaunched copy.
            program = Process.GetProcessById(int.Parse(again));
        }

        [Fact]
        public void AListWhoseVersionIsNotHigherThanTheProgramsChangesNothing()
        {
            Version version = ApplicationInfo.ProductVersion;
            string url = Publish(version.ToString());
            // A list at the same version is not newer, so Check returns false and downloads no
            // list into .temp.
            Assert.False(new Client.UpgradeInfoChecker(url + "list.xml", app).Check(ref version));
            Assert.False(File.Exists(Path.Combine(app, ".temp", "list.xml")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(app, "readme.txt")));
        }
    }
}
