/*
 * Checks whether an application upgrade is available by downloading an XML upgrade description
 * from a URL into a temp folder under the application path, then cutting it down to the files that
 * still need updating. Check runs the steps in order: it makes sure the files folder exists, then
 * GetFileInfo downloads the description and reconciles it by its DATE attribute with any copy
 * already on disk. ConfirmUpgrade then compares the Version attribute with the running product
 * version and hashes the installed files. When a newer description has pushed the previous one to
 * an old_ copy, MergeInfoFile first deletes downloads the new list no longer wants. All methods
 * share the paths built once in the constructor.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Utility;
using AlvaLix.Common;
using AlvaLix.Util;
using AlvaLix.Update.Util;

namespace Client
{
    public class UpgradeInfoChecker
    {
        /// <summary>
        /// Full URL of the description; the constructor splits it into the base URL and file name
        /// below.
        /// </summary>
        private string _checkerurl;
        private string _upgradebaseurl;

        private string _upgradeinfofilename;

        /// <summary>
        /// The path fields below all end in a backslash, so file names are appended directly.
        /// </summary>
        private string _apppath;
        private string _upgradetempdir;
        private string _upgradefiledir;
        private string _upgradefilename;

        public string UpgradeBaseURL
        {
            get
            {
                return _upgradebaseurl;
            }
        }

        public string UpgradeInfoFileName
        {
            get
            {
                return _upgradeinfofilename;
            }
        }

        public UpgradeInfoChecker(string upgradeinfourl, string apppath)
        {
            _checkerurl = upgradeinfourl;
            int pos = upgradeinfourl.LastIndexOf('/');
            _upgradebaseurl = upgradeinfourl.Substring(0, pos + 1);
            _upgradeinfofilename = upgradeinfourl.Substring(pos + 1);
            _apppath = apppath + "\\";
            _upgradetempdir = apppath + "\\" + UpdateConsts.TEMP_DIR + "\\";
            _upgradefiledir = _upgradetempdir + "files\\";
            _upgradefilename = _upgradetempdir + _upgradeinfofilename;
        }

        /// <summary>
        /// Returns true only when the newest description lists at least one file that differs from
        /// its installed copy.
        /// </summary>
        public bool Check(ref System.Version newVersion)
        {
            if (!Directory.Exists(_upgradefiledir))
            {
                Directory.CreateDirectory(_upgradefiledir);
            }
            if (!this.GetFileInfo())
            {
                return false;
            }
            bool flag = this.ConfirmUpgrade(ref newVersion);
            // A description that yields no upgrade is deleted, so the next check downloads
            // straight to the final path with no date comparison.
            if (!flag)
            {
                File.Delete(_upgradefilename);
            }
            return flag;
        }

        /// <summary>
        /// Leaves the description to use at _upgradefilename and returns false on a failed download
        /// or any exception.
        /// </summary>
        private bool GetFileInfo()
        {
            try
            {
                string destFileName = _upgradefilename;
                bool oldFile = File.Exists(destFileName);
                // An existing description is kept while the new one downloads under a new_ prefix,
                // so the two DATE values can be compared.
                if (oldFile)
                {
                    destFileName = _upgradetempdir + "new_" + _upgradeinfofilename;
                }
                File.Delete(destFileName);
                FileDownloader _analyzer = new FileDownloader(_checkerurl, destFileName, -1L, null);
                bool result = false;
                try
                {
                    result = _analyzer.Download();
                }
                catch (Exception)
                {
                }

                // Exceptions from Download were swallowed above and count as a false result; the
                // partial file is removed.
                if (!result)
                {
                    File.Delete(destFileName);
                    return false;
                }
                // First download: nothing to compare, and the file already sits at the final path.
                if (!oldFile)
                {
                    return true;
                }
                DateTime oldDate;
                try
                {
                    oldDate = this.GetUpgradeInfoDate(this._upgradefilename);
                }
                catch (XmlException)
                {
                    // An unreadable old copy is deleted and this check fails; the next check then
                    // downloads straight to the final path.
                    File.Delete(this._upgradefilename);
                    return false;
                }
                DateTime newDate = this.GetUpgradeInfoDate(destFileName);
                // Newer download: the current file becomes old_ (an earlier old_ is deleted first
                // because File.Move does not overwrite) and the download takes its place;
                // ConfirmUpgrade later sees old_ and merges.
                if (oldDate < newDate)
                {
                    File.Delete(this._upgradetempdir + "old_" + this._upgradeinfofilename);
                    File.Move(this._upgradefilename, this._upgradetempdir + "old_" + this._upgradeinfofilename);
                    File.Move(destFileName, this._upgradefilename);
                }
                else if (oldDate == newDate)
                {
                    // Same date: the download replaces the current file without making an old_
                    // copy. When the download is older, the current file stays and the download
                    // remains under the new_ name.
                    File.Delete(this._upgradefilename);
                    File.Move(destFileName, this._upgradefilename);
                }
                return true;
            }
            catch (Exception)
            {
                // Any other exception, such as the new file lacking a DATE attribute or a failed
                // move, makes the check return false.
                return false;
            }
        }

        /// <summary>
        /// Reads the DATE attribute of the root FILES element; a missing attribute makes
        /// SelectSingleNode return null and InnerText throw, and DateTime.Parse throws on text it
        /// cannot read in the current culture.
        /// </summary>
        private DateTime GetUpgradeInfoDate(string filename)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(filename);
            string value = xmlDocument.SelectSingleNode("/FILES/@DATE").InnerText;
            return DateTime.Parse(value);
        }

        /// <summary>
        /// Trims the saved description to the files whose installed copy differs, marks each with a
        /// Downloaded attribute, and returns true if any remain.
        /// </summary>
        private bool ConfirmUpgrade(ref System.Version newVersion)
        {
            // An old_ copy exists only after a newer description replaced it, so downloads made
            // for the old list are cleaned up first.
            bool flag = File.Exists(this._upgradetempdir + "old_" + this._upgradeinfofilename);
            if (flag)
            {
                this.MergeInfoFile();
            }
            XmlDocument xmlDocument = null;
            // The stream is closed before Save writes to the same path at the end.
            using (FileStream input = new FileStream(this._upgradefilename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(input);
            }
            {
                XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/FILES/File");
                {
                    XmlNode xmlNode = xmlDocument.SelectSingleNode("/FILES");
                    {
                        XmlAttribute xmlAttribute = xmlNode.Attributes["Version"];
                        if (xmlAttribute == null || string.IsNullOrEmpty(xmlAttribute.Value))
                        {
                            LogManager.AddWarn("升级描述文件没有标明Version属性");
                            return false;
                        }
                        {
                            System.Version version = new System.Version(xmlAttribute.Value);
                            {
                                // A result of zero or more means the running product is not older
                                // than the advertised version, so there is nothing to upgrade.
                                int flag2 = ApplicationInfo.ProductVersion.CompareTo(version);
                                // Set before the comparison, so the caller learns the advertised
                                // version even when it is not newer.
                                newVersion = version;
                                LogManager.AddWarn("Version : " + flag2);
                                if (flag2 >= 0)
                                {
                                    return false;
                                }
                                if (xmlNodeList.Count == 0)
                                {
                                    File.Delete(this._upgradefilename);
                                    return false;
                                }
                                using (HashCalculator hashCalculator = new HashCalculator("md5"))
                                {
                                    foreach (XmlNode xmlNode2 in xmlNodeList)
                                    {
                                        string downloadedFile = this._upgradefiledir + xmlNode2.Attributes["FileName"].InnerText;
                                        string expectedHash = xmlNode2.Attributes["MD5"].InnerText;
                                        // The installed copy under the application path is hashed
                                        // with MD5 and compared case-insensitively with the listed
                                        // value.
                                        string actualHash = hashCalculator.CalcFileHash(this._apppath + xmlNode2.Attributes["FileName"].InnerText);
                                        if (string.Compare(expectedHash, actualHash, true) != 0)
                                        {
                                            XmlAttribute newAttr = xmlDocument.CreateAttribute("Downloaded");
                                            actualHash = hashCalculator.CalcFileHash(downloadedFile);
                                            // The file needs updating; Downloaded is "1" when a
                                            // copy already in the files folder matches the listed
                                            // MD5, otherwise "0".
                                            newAttr.Value = (((File.Exists(downloadedFile) && expectedHash == actualHash) ? "1" : "0"));
                                            xmlNode2.Attributes.Append(newAttr);
                                        }
                                        else
                                        {
                                            // Files whose installed copy already matches are
                                            // dropped from the description.
                                            xmlNode.RemoveChild(xmlNode2);
                                        }
                                    }
                                }
                                xmlDocument.Save(this._upgradefilename);

                                // True only if at least one file still needs updating.
                                return xmlDocument.SelectNodes("/FILES/File").Count > 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each entry of the old_ description that is missing from the current one or has a
        /// different MD5, deletes its finished and .downloading copies from the files folder;
        /// entries with an unchanged MD5 keep their downloads.
        /// </summary>
        private void MergeInfoFile()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlDocument xmlDocument2 = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument2.XmlResolver = null;

            {
                xmlDocument.Load(this._upgradetempdir + "old_" + this._upgradeinfofilename);
                xmlDocument2.Load(this._upgradefilename);
                XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/FILES/File");
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    string fileName = xmlNode.Attributes["FileName"].InnerText;
                    string oldHash = xmlNode.Attributes["MD5"].InnerText;
                    XmlNode xmlNode2 = xmlDocument2.SelectSingleNode("/FILES/File[@FileName='" + fileName + "']");
                    // Paths left empty mean the entry is unchanged and nothing is deleted.
                    string downloadingFile = string.Empty;
                    string downloadedFile = string.Empty;
                    if (xmlNode2 == null)
                    {
                        downloadingFile = this._upgradefiledir + fileName + ".downloading";
                        downloadedFile = this._upgradefiledir + fileName;
                    }
                    else
                    {
                        string newHash = xmlNode2.Attributes["MD5"].InnerText;
                        if (string.Compare(oldHash, newHash, true) != 0)
                        {
                            downloadingFile = this._upgradefiledir + fileName + ".downloading";
                            downloadedFile = this._upgradefiledir + fileName;
                        }
                    }
                    if (!string.IsNullOrEmpty(downloadingFile) && File.Exists(downloadingFile))
                    {
                        File.Delete(downloadingFile);
                    }
                    if (!string.IsNullOrEmpty(downloadedFile) && File.Exists(downloadedFile))
                    {
                        File.Delete(downloadedFile);
                    }
                }
            }
        }
    }
}
