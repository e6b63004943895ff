/*
 * Checks a remote list.xml for a newer version and hands off to an external updater program.
 * DoWork(url) starts a background thread that retries the check every minute while the user is
 * online, storing the URL in NetSetting.Instance.UpgradeURL once it succeeds; a second thread
 * removes leftover updater copies from the temp folder. The parameterless DoWork later takes and
 * clears that stored URL and checks again. If an upgrade is found, it kills other same-named
 * processes, hides all forms, copies the updater and language resources into the temp folder,
 * starts the updater with quoted arguments and exits. upgradeBaseDir, upgradeInfoFileName and
 * newVersion are filled by the check and read by the launch, so the check must come first.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using Client;

using AlvaLix.Common;
using AlvaLix.Setting;
using AlvaLix.Services;
using AlvaLix.Util;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource.Properties;
using AlvaLix.Resource;
using AlvaLix.Update.Util;
using AlvaLix.Forms;

namespace AlvaLix.Upgrade
{
    public class UpgradeManager
    {
        /// <summary>
        /// Updater files that are copied from the startup folder into the temp folder.
        /// </summary>
        private static readonly string UPDATE_EXE = "Update.exe";
        private static readonly string DOWNLOAD_DLL = "Update.Util.dll";
        /// <summary>
        /// Culture subfolder names that hold the updater's resource DLL.
        /// </summary>
        private static readonly string LANGUAGE_US = "en-US";
        private static readonly string LANGUAGE_CN = "zh-CN";
        private static readonly string LANGUAGE_TW = "zh-TW";
        private static readonly string LANGUAGE_DLL = "Update.resources.dll";

        /// <summary>
        /// Refilled from the checker on every CheckUpgradeInfo call and passed to the updater.
        /// </summary>
        private string upgradeBaseDir;
        private string upgradeInfoFileName;

        private string upgradeURL;
        private string tempDir = UpdateConsts.TEMP_DIR;
        /// <summary>
        /// Starts at the running version. Check takes it by ref and may replace it; the final value
        /// becomes the last updater argument.
        /// </summary>
        private Version newVersion = ApplicationInfo.ProductVersion;

        public UpgradeManager()
        {
        }

        public void DoWork(string upgradeURL)
        {
            // Cleared so the parameterless DoWork finds nothing until the background check stores
            // this URL.
            NetSetting.Instance.UpgradeURL = null;
            this.upgradeURL = upgradeURL;
            Thread task = new Thread(BeginCheckUpgradeInfo);
            task.IsBackground = true;
            task.Start();

            Thread deleteTask = new Thread(DeleteExistsUpdateTempFile);
            deleteTask.IsBackground = true;
            deleteTask.Start();
        }

        public bool DoWork()
        {
            upgradeURL = NetSetting.Instance.UpgradeURL;
            if (!String.IsNullOrEmpty(upgradeURL))
            {
                NetSetting.Instance.UpgradeURL = null;
                DeleteExistsUpdateTempFile();
                // Rerunning the check fills upgradeBaseDir, upgradeInfoFileName and newVersion on
                // this instance, which StartUpgradeAction passes on.
                bool flag = CheckUpgradeInfo();
                if (flag)
                {
                    StartUpgrade();
                    return true;
                }
            }
            return false;
        }

        private void BeginCheckUpgradeInfo()
        {
            // The loop ends only when a check succeeds. Because the thread is a background thread,
            // it does not keep the process alive.
            while (true)
            {
                //离线模式下，不能做升级检测
                if (ManagerFacade.SessionManager.Myself.OnlineState != OnlineStatus.Offline)
                {
                    bool flag = CheckUpgradeInfo();
                    if (flag)
                    {
                        NetSetting.Instance.UpgradeURL = upgradeURL;
                        return;
                    }
                }
                // Waits 60000 ms, one minute, after an offline pass or a failed check.
                Thread.Sleep(60000);
            }
        }

        private bool CheckUpgradeInfo()
        {
            Client.UpgradeInfoChecker checker = new Client.UpgradeInfoChecker(GetUpgradeInfoUrl(),
                Application.StartupPath);
            // These values are read before Check runs, right after the checker is built from the
            // info URL and startup path.
            upgradeBaseDir = checker.UpgradeBaseURL;
            upgradeInfoFileName = checker.UpgradeInfoFileName;
            bool result = checker.Check(ref newVersion);
            return result;
        }

        private string GetUpgradeInfoUrl()
        {
            // Plain concatenation, so upgradeURL must end with a separator: a base of "up/" gives
            // "up/list.xml".
            return upgradeURL + "list.xml";
        }

        private void DeleteExistsUpdateTempFile()
        {
            // Stops once Update.exe is gone or after 100 tries. Each failed delete sleeps 2
            // seconds, so waiting is capped at about 200 seconds.
            for (int i = 0; i < 100 && File.Exists(tempDir + "\\" + UpgradeManager.UPDATE_EXE); i++)
            {
                try
                {
                    File.Delete(tempDir + "\\" + UpgradeManager.UPDATE_EXE);
                    File.Delete(tempDir + "\\" + UpgradeManager.DOWNLOAD_DLL);
                }
                catch
                {
                    //说明更新文件占用，等2秒再删
                    Thread.Sleep(2000);
                }
            }
        }

        private void StartUpgrade()
        {
            #region 先杀掉同名进程
            // Every other process with this process's name is killed, leaving only the current
            // instance running.
            Process curProcess = Process.GetCurrentProcess();
            Process[] processList = Process.GetProcessesByName(curProcess.ProcessName);
            if (processList.Length > 1)
            {
                foreach (Process p in processList)
                {
                    if (!p.Id.Equals(curProcess.Id))
                    {
                        p.Kill();
                    }
                }
            }
            #endregion

            FormCollection flist = Application.OpenForms;
            for (int i = 0; i < flist.Count; i++)
            {
                // Invoke runs Hide on each form's own UI thread and blocks until it finishes, so
                // the lambda sees the current i.
                MethodInvoker method = () => { flist[i].Hide(); };
                flist[i].Invoke(method);
            }
            // The updater is launched before Application.Exit.
            StartUpgradeAction();
            Application.Exit();
        }

        /// <summary>
        /// 把没有升级的语言资源文件copy到temp
        /// </summary>
        /// <param name="lanType"></param>
        private void CopyLanguageDll(LanguageType lanType)
        {
            String sourcePath = "";
            string tmpLanPath = tempDir + Path.DirectorySeparatorChar;
            switch (lanType)
            {
                case LanguageType.English:
                    sourcePath = LANGUAGE_US;
                    tmpLanPath += LANGUAGE_US;
                    break;
                case LanguageType.ComplexChinese:
                    sourcePath = LANGUAGE_TW;
                    tmpLanPath += LANGUAGE_TW;
                    break;
                case LanguageType.SimpleChinese:
                    sourcePath = LANGUAGE_CN;
                    tmpLanPath += LANGUAGE_CN;
                    break;
                default:
                    break;
            }

            // The source path is relative, for example "en-US\Update.resources.dll", so it
            // resolves against the current directory.
            sourcePath = sourcePath + "\\" + LANGUAGE_DLL;

            if (!Directory.Exists(tmpLanPath))
            {
                Directory.CreateDirectory(tmpLanPath);
            }

            tmpLanPath = tmpLanPath + "\\" + LANGUAGE_DLL;
            // An existing copy in the temp folder is kept, and a missing source file is skipped.
            if (!File.Exists(tmpLanPath))
            {
                if (File.Exists(sourcePath))
                {
                    File.Copy(sourcePath, tmpLanPath);
                }
            }
        }

        private void StartUpgradeAction()
        {
            //创建tempDir
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }
            CopyLanguageDll(LanguageType.SimpleChinese);
            CopyLanguageDll(LanguageType.ComplexChinese);
            CopyLanguageDll(LanguageType.English);

            // Old temp copies are removed first; the copies below then overwrite anything still
            // present.
            File.Delete(tempDir + "\\" + UpgradeManager.UPDATE_EXE);
            File.Delete(tempDir + "\\" + UpgradeManager.DOWNLOAD_DLL);

            String startupDirectory = Application.StartupPath;
            LogManager.AddError(startupDirectory);
            String updateExePath = Path.Combine(startupDirectory, UpgradeManager.UPDATE_EXE);
            String downloadUrlPath = Path.Combine(startupDirectory, UpgradeManager.DOWNLOAD_DLL);

            // Both files must exist in the startup folder; otherwise a failure message is shown
            // and nothing is launched.
            if (!File.Exists(updateExePath) || !File.Exists(downloadUrlPath))
            {
                MessageBoxHelper.ShowFailure(null, Resources.MSG251);
                return;
            }

            File.Copy(updateExePath, tempDir + "\\" + UpgradeManager.UPDATE_EXE, true);
            File.Copy(downloadUrlPath, tempDir + "\\" + UpgradeManager.DOWNLOAD_DLL, true);

            String realPath = tempDir + "\\" + UpgradeManager.UPDATE_EXE;

            // If tempDir is absolute, Path.Combine returns it unchanged; if it is relative, it
            // resolves against the current directory.
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Environment.CurrentDirectory, realPath));
            // Eight quoted arguments, in this order: startup path, upgrade base URL, info file
            // name, temp folder, executable path, process name, product name and new version.
            startInfo.Arguments = "\"" +
                Application.StartupPath + "\" " +
                "\"" + upgradeBaseDir + "\" " +
                "\"" + upgradeInfoFileName + "\" " +
                "\"" + tempDir + "\" " +
                "\"" + Application.ExecutablePath + "\" " +
                "\"" + Process.GetCurrentProcess().ProcessName + "\" " +
                "\"" + ApplicationInfo.ProductName + "\"" + " " +
                "\"" + newVersion.ToString() + "\"";
            try
            {
                // Any exception while starting the updater is caught here and not reported.
                Process.Start(startInfo);
            }
            catch (Exception) { }
        }
    }
}
