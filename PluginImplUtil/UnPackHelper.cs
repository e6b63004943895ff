/*
 * Creates and extracts archives by running the archiver whose open command is registered under the
 * Applications\WinRar.exe key in HKEY_CLASSES_ROOT. Both methods read that key, cut the executable
 * path out of the command, build a quoted argument list, start the process hidden and wait for it
 * to finish. DoPack throws when the exit code is nonzero, while DoUnPack only logs it. Progress is
 * written to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;

namespace PluginImplUtil
{
    public static class UnPackHelper
    {
        /// <summary>
        /// 压缩指定的文件或文件夹
        /// </summary>
        /// <param name="filePath">压缩文件</param>
        /// <param name="compressTargetPaths">需要压缩的文件或文件夹</param>
        public static void DoPack(String filePath, List<string> compressTargetPaths)
        {
            Console.WriteLine("开始压缩......");
            RegistryKey winRarKey;
            String installPath;
            Process process = new Process();
            try
            {
                // If the key is absent, OpenSubKey returns null and the next line throws an
                // exception that is not an ApplicationException, so it passes straight out of the
                // method.
                winRarKey = Registry.ClassesRoot.OpenSubKey(@"Applications\WinRar.exe\Shell\Open\Command");

                installPath = winRarKey.GetValue("").ToString();
                // Drops the first character and the last six. Example: for the 12-character value
                // "X.exe" "%1", Substring(1, 5) leaves X.exe.
                installPath = installPath.Substring(1, installPath.Length - 7);
                process.StartInfo.FileName = installPath;
                process.StartInfo.CreateNoWindow = true;
                // The "a" command adds the targets to the archive at filePath; -ibck runs it in
                // the background and -inul suppresses its messages.
                process.StartInfo.Arguments = string.Format("a -ibck -inul {0} {1}", QuoteArgument(filePath),
                    string.Join(" ", compressTargetPaths.Select(p => QuoteArgument(p)).ToArray()));
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.WaitForExit();
                // A nonzero exit code throws, so the caller does not go on without the archive.
                if (process.HasExited)
                {
                    int returnValue = process.ExitCode;
                    if (returnValue == 0)
                        Console.WriteLine("{0} 正常完成", returnValue.ToString());
                    else
                    {
                        Console.WriteLine("{0} 非正常结束", returnValue.ToString());
                        throw new ApplicationException(string.Format("{0} 非正常结束", returnValue), typeof(UnPackHelper).FullName);
                    }
                }
                Console.WriteLine("压缩完成");
            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
            finally
            {
                // Close releases the process handle whether the run succeeded or threw.
                process.Close();
            }
        }

        /// <summary>
        /// 解压文件到指定的目录
        /// </summary>
        /// <param name="filePath">压缩文件</param>
        /// <param name="unPackDirectory">解压目录</param>
        /// <param name="deleteAfterUnPack">解压缩后是否删除压缩文件，默认为false</param>
        public static void DoUnPack(String filePath, String unPackDirectory, Boolean deleteAfterUnPack = false)
        {
            Console.WriteLine("开始解压......");
            RegistryKey winRarKey;
            String installPath;
            Process process = new Process();
            try
            {
                winRarKey = Registry.ClassesRoot.OpenSubKey(@"Applications\WinRar.exe\Shell\Open\Command");

                installPath = winRarKey.GetValue("").ToString();
                installPath = installPath.Substring(1, installPath.Length - 7);
                process.StartInfo.FileName = installPath;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false; //此属性为false，否则不行，但是无法输出到控制台，有可能没有解压成功也不知道
                // A trailing separator makes the archiver treat the target as a folder. Example:
                // D:\dest becomes D:\dest\ and is then passed as "D:\dest\\".
                if (!unPackDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    unPackDirectory += Path.DirectorySeparatorChar;
                // The "x" command extracts with stored paths, and -o+ overwrites existing files
                // without asking.
                process.StartInfo.Arguments = string.Format("x -o+ -ibck -inul {0} {1}", QuoteArgument(filePath), QuoteArgument(unPackDirectory));
                process.Start();
                process.WaitForExit();
                if (process.HasExited)
                {
                    int returnValue = process.ExitCode;
                    if (returnValue == 0)
                        Console.WriteLine("{0} 正常完成", returnValue.ToString());
                    else
                        Console.WriteLine("{0} 非正常结束", returnValue.ToString());

                    if (deleteAfterUnPack && File.Exists(filePath))
                        File.Delete(filePath);
                }
                Console.WriteLine("解压完成");
            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
            finally
            {
                process.Close();
            }
        }

        /// <summary>
        /// 将路径作为单个命令行参数加上引号
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Null or empty input becomes an empty quoted argument.
            if (string.IsNullOrEmpty(value))
                return "\"\"";
            // Embedded quotes are removed so the value stays a single argument.
            string escaped = value.Replace("\"", "");
            // Doubling a trailing backslash keeps it from escaping the closing quote; C:\out\
            // becomes "C:\out\\".
            if (escaped.EndsWith("\\"))
                escaped += "\\";
            return "\"" + escaped + "\"";
        }
    }
}
