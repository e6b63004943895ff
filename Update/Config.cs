/*
 * Reads the updater's arguments into static paths and names, then loads the info file from the
 * temp folder into a map from each listed file name to its expected MD5. Init has to run first:
 * until then every property is null. MoveFileManager takes AppDir, DownloadedFileDir and FileMD5s
 * from here to place the files, and AddLog writes beside the downloads in TempDir.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Update
{
    /// <summary>
    /// Paths and names from the updater's arguments, and the MD5 of each file of the info file.
    /// </summary>
    public static class Config
    {
        public static readonly string TempFileSuffix = ".downloading";

        public static string AppDir { get; private set; }
        public static string UpgradeBaseURL { get; private set; }
        public static string TempDir { get; private set; }
        public static string InfoFileFullName { get; private set; }
        public static string DownloadedFileDir { get; private set; }
        public static string ExePath { get; private set; }
        public static string ProductName { get; private set; }
        public static string NewVersion { get; private set; }
        public static Dictionary<string, string> FileMD5s { get; private set; }

        public static void Init(string[] args)
        {
            string sep = Path.DirectorySeparatorChar.ToString();
            // All trailing separators are trimmed and exactly one is added back, so "C:\App\\" and
            // "C:\App" both give "C:\App\". MoveFileManager's StartsWith check relies on that
            // single trailing separator.
            AppDir = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar) + sep;
            UpgradeBaseURL = args[1];
            // Path.Combine returns args[3] unchanged when it is an absolute path; otherwise the
            // temp folder lies under AppDir.
            TempDir = Path.Combine(AppDir, args[3]) + sep;
            // The info file name is args[2], while the temp folder is args[3], so the index order
            // differs from the path order; args[5] is not read here.
            InfoFileFullName = TempDir + args[2];
            DownloadedFileDir = TempDir + "files" + sep;
            ExePath = args[4];
            ProductName = args[6];
            NewVersion = args[7];
            FileMD5s = new Dictionary<string, string>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(InfoFileFullName);
            foreach (XmlNode n in doc.SelectNodes("/FILES/File"))
            {
                // Assigning through the indexer means a repeated FileName keeps the last MD5. An
                // element without either attribute throws NullReferenceException and stops Init.
                FileMD5s[n.Attributes["FileName"].InnerText] = n.Attributes["MD5"].InnerText;
            }
        }

        public static void AddLog(string msg)
        {
            try
            {
                // Each line is the sortable "s" timestamp, a space and the message. Any IO error
                // is swallowed, so a failed write never interrupts the update.
                File.AppendAllText(TempDir + "update.log", DateTime.Now.ToString("s") + " " + msg + Environment.NewLine);
            }
            catch { }
        }
    }
}
