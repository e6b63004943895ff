/*
 * Hashes each downloaded copy listed in Config.FileMD5s and accepts it only when the MD5 matches
 * and the target path resolves inside AppDir. An accepted file replaces the program's copy; any
 * failure deletes the download and records its name. Afterwards it logs the result, lists the
 * refused names in a warning box, starts Config.ExePath from AppDir and ends the message loop,
 * whether or not that start succeeded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace Update
{
    /// <summary>
    /// Moves the downloaded files whose MD5 matches the info file into the program folder, reports
    /// the others, then starts the program again and ends the updater.
    /// </summary>
    public static class MoveFileManager
    {
        public static void StartMove()
        {
            List<string> refused = new List<string>();
            using (HashCalculator hash = new HashCalculator("md5"))
            {
                foreach (KeyValuePair<string, string> f in Config.FileMD5s)
                {
                    string src = Config.DownloadedFileDir + f.Key;
                    // Backslashes in info-file names become the platform separator, and
                    // GetFullPath collapses "..", so a name such as "..\x.dll" resolves outside
                    // AppDir and fails the StartsWith test below.
                    string dest = Path.GetFullPath(Config.AppDir + f.Key.Replace('\\', Path.DirectorySeparatorChar));
                    try
                    {
                        // With ignoreCase true, upper- and lower-case hex digits compare equal.
                        if (string.Compare(hash.CalcFileHash(src), f.Value, true) != 0 || !dest.StartsWith(Config.AppDir))
                        {
                            throw new InvalidDataException("MD5 or path check failed: " + f.Key);
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(dest));
                        File.Delete(dest);
                        File.Move(src, dest);
                    }
                    catch (Exception e)
                    {
                        Config.AddLog(e.Message);
                        // A rejected or failed download is removed, so nothing unverified stays in
                        // the files folder.
                        File.Delete(src);
                        refused.Add(f.Key);
                    }
                }
            }
            Config.AddLog("Installed " + Config.NewVersion + ", refused " + refused.Count);
            if (refused.Count > 0)
            {
                // MSG03 is used as a format string whose {0} receives the refused names, one per
                // line.
                MsgBox.Show(null, string.Format(AppMessage.GetMessage(Properties.Resources.MSG03), string.Join(Environment.NewLine, refused)), Config.ProductName);
            }
            try
            {
                ProcessStartInfo start = new ProcessStartInfo(Config.ExePath);
                // With UseShellExecute false, the exe is started directly as a process, with
                // AppDir as its working directory.
                start.UseShellExecute = false;
                start.WorkingDirectory = Config.AppDir;
                Process.Start(start);
            }
            catch (Exception e)
            {
                Config.AddLog(e.ToString());
            }
            Application.Exit();
        }
    }
}
