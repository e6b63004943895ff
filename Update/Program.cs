using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Update
{
    static class Program
    {
        /// <summary>
        /// Started by the program's UpgradeManager from .temp with 8 arguments: startup path, base URL,
        /// info file name, temp dir, program exe path, process name, product name, new version.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 8)
            {
                return;
            }
            // Running from .temp: the libraries Update.exe needs beside Update.Util.dll are taken from the program folder.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(args[0], new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Config.Init(args);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(DownloadFilesForm.Instance);
        }
    }
}
