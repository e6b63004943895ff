/*
 * Answers questions about local drives, namely how much space is free and whether a file of a
 * given size fits. It also opens a picture file with the shell. CanStoredFile relies on
 * GetFreeSpace, and GetDeviceName gives the root string those calls expect.
 */
using System;
using System.IO;

namespace AlvaLix.Util
{
    public static class DeviceUtils
    {
        /// <summary>
        /// 获取硬盘剩余空间
        /// </summary>
        /// <param name="driveDirectoryName">硬盘路径,e.g.:C:\</param>
        /// <returns></returns>
        public static long GetFreeSpace(string driveDirectoryName)
        {
            // AvailableFreeSpace is the space open to the current user, which can be less than the
            // drive's total free space under quotas. An invalid drive name throws from the
            // DriveInfo constructor.
            long freeSpace = 0;
            DriveInfo driveInfo = new DriveInfo(driveDirectoryName);
            freeSpace = driveInfo.AvailableFreeSpace;
            return freeSpace;
        }

        public static String GetDeviceName(String fullFileName)
        {
            // Keeps everything through the first ":\". A path without ":\" gives IndexOf -1, so
            // only its first character is returned.
            return fullFileName.Substring(0, fullFileName.IndexOf(":\\") + ":\\".Length);
        }

        public static Boolean CanStoredFile(String deviceName, Int64 fileSize)
        {
            Int64 totalFreeSpace = GetFreeSpace(deviceName);
            // The comparison is strict, so a file exactly as large as the free space is reported
            // as not fitting.
            return totalFreeSpace > fileSize;
        }

        public static void ViewPictureBySystemApp(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return;
            }
            // With UseShellExecute the file path itself is started, so the shell opens it with the
            // program associated with its type. Close releases the process handle without waiting
            // for or ending that program.
            System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
            myProcess.StartInfo.FileName = filePath;
            myProcess.StartInfo.Arguments = @"rundll32.exe C:\WINDOWS\system32\shimgvw.dll,ImageView_Fullscreen";
            myProcess.StartInfo.UseShellExecute = true;
            myProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            myProcess.Start();
            myProcess.Close();
        }
    }
}
