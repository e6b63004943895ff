/*
 * Runs an install-then-upgrade sequence whose target version is the highest numbered subfolder
 * under Upgrade. Subclasses supply the install step, the per-version upgrade step and the stored
 * Installed flag and InstalledVersion. Install runs the base install once if not yet installed,
 * then applies upgrades one version at a time from the stored version plus one up to the target.
 * After each step it checks that the stored version has moved to that number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlvaLix.Entities;

namespace AlvaLix.Services.Sys.Deploy
{
    public abstract class InstallerBase : IInstaller
    {
        /// <summary>
        /// currentVersion is read before the Upgrade folder is created, so it is 0 when the folder
        /// did not exist yet.
        /// </summary>
        public InstallerBase(string path)
        {
            upgradePath = Path.Combine(path, "Upgrade");
            currentVersion = GetCurrentVersion();

            if (!Directory.Exists(upgradePath)) Directory.CreateDirectory(upgradePath);
        }

        protected abstract void DoUpgrade(int version);
        protected abstract void DoInstall();

        protected abstract bool Installed { get; set; }
        protected abstract int InstalledVersion { get; set; }

        #region IInstaller 成员
        private int currentVersion;
        private string upgradePath;

        /// <summary>
        /// 检查是否安装或升级
        /// </summary>
        public void Install()
        {
            //检查是否已经安装，如果没有安装则安装，设置已安装
            if (!Installed)
            {
                // Installed is set only after DoInstall returns, so if it throws, the flag stays
                // false.
                DoInstall();
                Installed = true;
            }
            //检查是否需要升级，如果需要升级则升级
            int currentVer = GetCurrentVersion();

            // With stored version 2 and folders 1 to 5, upgrades 3, 4 and 5 run in that order; a
            // stored version of 5 or more runs none.
            if (currentVer > InstalledVersion)
            {
                for (int i = (InstalledVersion + 1); i <= currentVer; i++)
                {
                    DoUpgrade(i);
                    // DoUpgrade must leave InstalledVersion equal to i; otherwise the loop stops
                    // with an exception naming that version, and later versions are not attempted.
                    if (InstalledVersion != i)
                        throw new ApplicationException("第" + i + "个版本的升级脚本有误！");
                }
            }
        }

        protected int GetCurrentVersion()
        {
            var dir = new DirectoryInfo(upgradePath);
            if (dir.Exists)
            {
                var dirs = dir.GetDirectories();
                if (dirs.Length > 0)
                {
                    // Folder names are parsed as integers, so folders 2, 10 and 9 give 10, and a
                    // non-numeric folder name makes int.Parse throw.
                    IEnumerable<DirectoryInfo> temp = from t in dirs
                                                      orderby int.Parse(t.Name) descending
                                                      select t;

                    return int.Parse((temp.First()).Name);
                }
            }
            // No Upgrade folder or no subfolders means target version 0.
            return 0;
        }

        #endregion
    }
}
