/*
 * Runs the updater's real entry point against throwaway folders. Each test builds an app folder
 * holding a .temp/list.xml manifest and a server folder holding the new files. The manifest's MD5
 * values come from Entry, and Serve hands out the server folder over a local HttpListener.
 * RunUpdater starts the updater on a background STA thread, then polls its windows: it closes each
 * message box, can press cancel, and returns the caption it saw. The tests then check which app
 * files were replaced.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Xunit;

namespace AlvaLix.Tests
{
    // Update.exe ends with Application.Exit, which closes every form of the process: run alone.
    [CollectionDefinition("Updater", DisableParallelization = true)]
    public class UpdaterCollection { }

    [Collection("Updater")]
    public class UpdateTests
    {
        [Fact]
        public void UpdaterDownloadsChecksAndMovesInTheNewFilesAndRefusesAWrongMd5()
        {
            string root = Path.Combine(Path.GetTempPath(), "upd" + Guid.NewGuid().ToString("N"));
            string app = Path.Combine(root, "app"), srv = Path.Combine(root, "srv");
            Directory.CreateDirectory(Path.Combine(srv, "v2", "sub"));
            Directory.CreateDirectory(Path.Combine(app, ".temp"));
            File.WriteAllText(Path.Combine(app, "a.dll"), "old a");
            File.WriteAllText(Path.Combine(srv, "v2", "a.dll"), "new a");
            File.WriteAllText(Path.Combine(srv, "v2", "sub", "b.dll"), "new b");
            // The manifest's MD5 for c.dll is computed from "original c", but the server serves
            // "tampered c". The hashes disagree, so the updater must leave the app's "old c" in
            // place.
            File.WriteAllText(Path.Combine(srv, "v2", "c.dll"), "tampered c");
            File.WriteAllText(Path.Combine(app, "c.dll"), "old c");
            // .temp/list.xml as the program's UpgradeInfoChecker leaves it: changed files only, with Downloaded.
            File.WriteAllText(Path.Combine(app, ".temp", "list.xml"), "<FILES DATE=\"2024-01-01\" Version=\"9.9.9.9\" FilesDIR=\"v2\">"
                + Entry(srv, "a.dll", "new a") + Entry(srv, "sub\\b.dll", "new b") + Entry(srv, "c.dll", "original c") + "</FILES>");

            // No cancel here: the run is expected to end by itself once the message box is closed,
            // and that box's caption is what comes back.
            string reported = RunUpdater(app, srv, false);
            Assert.Equal("AlvaLix", reported);
            Assert.Equal("new a", File.ReadAllText(Path.Combine(app, "a.dll")));
            Assert.Equal("new b", File.ReadAllText(Path.Combine(app, "sub", "b.dll")));
            Assert.Equal("old c", File.ReadAllText(Path.Combine(app, "c.dll")));
            // A finished run removes the manifest from .temp.
            Assert.False(File.Exists(Path.Combine(app, ".temp", "list.xml")));
            Directory.Delete(root, true);
        }

        [Fact]
        public void AFileTheServerLacksIsReportedAndCancelEndsTheUpdater()
        {
            string root = Path.Combine(Path.GetTempPath(), "upd" + Guid.NewGuid().ToString("N"));
            string app = Path.Combine(root, "app"), srv = Path.Combine(root, "srv");
            Directory.CreateDirectory(srv);
            Directory.CreateDirectory(Path.Combine(app, ".temp"));
            File.WriteAllText(Path.Combine(app, ".temp", "list.xml"), "<FILES DATE=\"2024-01-01\" Version=\"9.9.9.9\" FilesDIR=\"v2\">"
                + Entry(srv, "gone.dll", "never served") + "</FILES>");
            // gone.dll never exists under srv, so Serve answers 404 for it; cancelling after the
            // reported message has to stop the updater thread.
            string reported = RunUpdater(app, srv, true);
            Assert.Equal("AlvaLix", reported);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Runs Update.exe's Main on app's list, with srv served over HTTP, closing each message it shows, and
        /// after one, with cancelAfterReport, pressing 取消 on the download window; returns the message's caption.
        /// </summary>
        private static string RunUpdater(string app, string srv, bool cancelAfterReport)
        {
            // Binding port 0 makes the system pick a free port. The probe is stopped at once so
            // that HttpListener can take the same port under the /upgrade/ prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/upgrade/";
            probe.Stop();
            HttpListener http = new HttpListener();
            http.Prefixes.Add(url);
            http.Start();
            new Thread(() => Serve(http, srv)) { IsBackground = true }.Start();

            string reported = null;
            string[] args = { app, url, "list.xml", ".temp", Path.Combine(app, "AlvaLix.exe"), "AlvaLix", "AlvaLix", "9.9.9.9" };
            // Update.exe runs once a process; under Mono, 取消's Application.Exit leaves its closed window as the one to show.
            FieldInfo window = typeof(global::Update.DownloadFilesForm).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            window.SetValue(null, null);
            // Other tests' windows are not the updater's.
            var others = new System.Collections.Generic.HashSet<Form>(Application.OpenForms.Cast<Form>());
            // In the background, so that a window left waiting does not keep the run alive.
            Thread updater = new Thread(() => typeof(global::Update.Config).Assembly.EntryPoint.Invoke(null, new object[] { args })) { IsBackground = true };
            updater.SetApartmentState(ApartmentState.STA);
            updater.Start();
            // Polls at most 300 times at 100 ms, so about 30 seconds, and stops early once the
            // updater thread has returned.
            for (int i = 0; i < 300 && updater.IsAlive; i++)
            {
                Thread.Sleep(100);
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(others).ToArray())
                {
                    // Any new window with a handle that is not the download window counts as the
                    // message. The form belongs to the updater thread, so it is closed through
                    // BeginInvoke rather than directly.
                    if (!(f is global::Update.DownloadFilesForm) && f.IsHandleCreated)
                    {
                        reported = f.Text;
                        f.BeginInvoke((MethodInvoker)f.Close);
                    }
                    else if (cancelAfterReport && f.IsHandleCreated && reported != null && f is global::Update.DownloadFilesForm)
                    {
                        // The click happens only after a message was recorded. Single throws
                        // unless exactly one button named btCancel is on the form.
                        Button cancel = f.Controls.OfType<Button>().Single(b => b.Name == "btCancel");
                        f.BeginInvoke((MethodInvoker)cancel.PerformClick);
                    }
                }
            }
            http.Stop();

            // An updater still running after the polling window fails the test.
            Assert.False(updater.IsAlive);
            return reported;
        }

        private static string Entry(string srv, string name, string content)
        {
            // The content is written to a scratch file only so HashCalculator can hash it. Each
            // call overwrites it, and no manifest entry names it.
            string file = Path.Combine(srv, "md5.tmp");
            File.WriteAllText(file, content);
            using (HashCalculator hash = new HashCalculator("md5"))
            {
                // Size is the string length, which equals the byte count for the ASCII contents
                // these tests use.
                return "<File FileName=\"" + name + "\" MD5=\"" + hash.CalcFileHash(file) + "\" Size=\"" + content.Length + "\" Downloaded=\"0\" />";
            }
        }

        private static void Serve(HttpListener http, string srv)
        {
            // http.Stop makes GetContext throw, which is how this loop ends; the exception is
            // swallowed so the background thread exits quietly.
            try
            {
                while (true)
                {
                    HttpListenerContext c = http.GetContext();
                    // The request path after /upgrade/ is mapped onto srv; for example,
                    // /upgrade/v2/a.dll reads srv/v2/a.dll.
                    string file = Path.Combine(srv, c.Request.Url.AbsolutePath.Substring("/upgrade/".Length));
                    // A missing file gets an empty body and status 404.
                    byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                    c.Response.StatusCode = File.Exists(file) ? 200 : 404;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        }
    }
}
