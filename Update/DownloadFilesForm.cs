/*
 * Downloads the update files listed in an XML info file while showing their progress, then hands
 * off to MoveFileManager. The constructor loads the info file, and InitFormAndInfo totals the
 * declared sizes and the bytes already on disk. Once the form is shown, DownLoadFiles runs on a
 * background thread over the File nodes still marked Downloaded="0" and fetches each into a temp
 * file through FileDownloader. Callbacks are marshalled to the UI thread with Invoke. Each
 * finished file replaces its final file and is marked "1" in the saved info file; when none
 * remain, the info file is deleted and the move starts.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

using Utility;

namespace Update
{
    public partial class DownloadFilesForm : BaseForm
    {
        /// <summary>
        /// Selects every File element under the FILES root; used for the totals, the download loop
        /// and the lookup that marks a file done.
        /// </summary>
        private const string XPATH_FILE = "/FILES/File";

        /// <summary>
        /// Byte thresholds for the size units; they are decimal so the divisions keep fractions,
        /// e.g. 1536 / 1024 = 1.5.
        /// </summary>
        private static decimal KBLIMIT = 1024;

        private static decimal MBLIMIT = 1048576;

        private static decimal GBLIMIT = 1073741824;

        /// <summary>
        /// Created lazily by Instance and cleared in OnClosed, so the next access builds a new form
        /// that reloads the info file.
        /// </summary>
        private static DownloadFilesForm instance = null;

        /// <summary>
        /// Read by the download thread and changed and saved by the completion handler, which runs
        /// on the UI thread through Invoke.
        /// </summary>
        private XmlDocument infofileXmlDoc;

        private System.Threading.Thread downloadthread;

        private int _TotalFileCNT;

        private int _DownloadedFileCNT;

        private long _TotalFileSize;

        /// <summary>
        /// Bytes on disk across all listed files, counting both final and temp files; drives the
        /// percentage.
        /// </summary>
        private long _DownloadedFileSize;

        /// <summary>
        /// Bytes of the current file already added to _DownloadedFileSize, so each progress update
        /// adds only the difference.
        /// </summary>
        private long _PrevDownloadSize;

        /// <summary>
        /// The culture is set before InitializeComponent so resources load in that language; with
        /// no resolver the XML loader does not fetch external resources.
        /// </summary>
        private DownloadFilesForm()
        {
            //根据系统语言显示语言
            LanguageManager.SetCurrentLanguage(CultureInfo.InstalledUICulture.Name);
            string name = LanguageManager.CurrentLanguageName;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(name);

            InitializeComponent();
            this.DoubleBuffered = true;

            infofileXmlDoc = new XmlDocument();
            infofileXmlDoc.XmlResolver = null;
            infofileXmlDoc.Load(Config.InfoFileFullName);

            InitFormAndInfo();

        }
        public static DownloadFilesForm Instance
        {
            get
            {
                if (DownloadFilesForm.instance == null)
                {
                    DownloadFilesForm.instance = new DownloadFilesForm();
                }
                return DownloadFilesForm.instance;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (DownloadFilesForm.instance != null)
            {
                DownloadFilesForm.instance.Dispose(true);
                DownloadFilesForm.instance = null;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ChangeText();
        }

        private void ChangeText()
        {
            this.Text = Properties.Resources.Title03;

            this.btCancel.Text = Properties.Resources.MSG07;
        }

        public void CloseThread()
        {
            try
            {
                if (downloadthread.ThreadState != System.Threading.ThreadState.Stopped)
                {
                    downloadthread.Abort();
                }
            }
            catch { }
        }

        /// <summary>
        /// Recomputes the totals from the info file: declared Size values are summed, and for each
        /// file the final file's length is counted if present, else the temp file's. For example,
        /// sizes 1000 and 3000, with the first complete and 500 bytes in the second's temp file,
        /// give a total of 4000, 1500 downloaded and 37%.
        /// </summary>
        private void InitFormAndInfo()
        {
            XmlNodeList infofilesNL = infofileXmlDoc.SelectNodes(XPATH_FILE);
            _TotalFileCNT = infofilesNL.Count;
            _TotalFileSize = 0;
            _DownloadedFileCNT = 0;
            _DownloadedFileSize = 0;

            foreach (XmlNode nd in infofilesNL)
            {
                // A missing attribute or a non-numeric Size throws here, so construction of the
                // form fails.
                long size = Convert.ToInt64(nd.Attributes["Size"].InnerText);
                string filename = nd.Attributes["FileName"].InnerText;
                _TotalFileSize += size;

                FileInfo fi;
                if (File.Exists(Config.DownloadedFileDir + filename))
                {
                    fi = new FileInfo(Config.DownloadedFileDir + filename);
                    _DownloadedFileSize += fi.Length;
                }
                else if (File.Exists(Config.DownloadedFileDir + filename + Config.TempFileSuffix))
                {
                    fi = new FileInfo(Config.DownloadedFileDir + filename + Config.TempFileSuffix);
                    _DownloadedFileSize += fi.Length;
                }

                if (nd.Attributes["Downloaded"].InnerText == "1")
                {
                    _DownloadedFileCNT++;
                }
            }

            lblSummary.Text =
                string.Format(AppMessage.GetMessage(Properties.Resources.MSG01),
                _TotalFileCNT, GetHumanableSize(_TotalFileSize, 2), GetUnit(_TotalFileSize));
            progressBarEx1.Value = CalDownloadedPercent();
            lbProcessValue.Text = progressBarEx1.Value.ToString() + "%";
        }

        /// <summary>
        /// Integer percent that truncates (150000 / 4000 = 37); a zero total returns 0 instead of
        /// dividing by zero.
        /// </summary>
        private int CalDownloadedPercent()
        {
            if (_TotalFileSize <= 0)
            {
                return 0;
            }
            return (int)((100 * _DownloadedFileSize) / _TotalFileSize);
        }

        /// <summary>
        /// Builds a format such as "0.00" for digit 2 ("0." padded to 4 characters), then divides
        /// by the largest unit n reaches. For example, 1536 gives "1.50", and 512 stays unscaled as
        /// "512.00". GetUnit uses the same thresholds, so the number and the unit agree.
        /// </summary>
        private string GetHumanableSize(long n, int digit)
        {
            string fm = "0";
            if (digit > 0)
            {
                fm = (fm + ".").PadRight(digit + 2, '0');
            }
            decimal sv = 0;
            if (n >= GBLIMIT)
            {
                sv = Math.Round(n / GBLIMIT, digit);
            }
            else if (n >= MBLIMIT)
            {
                sv = Math.Round(n / MBLIMIT, digit);
            }
            else if (n >= KBLIMIT)
            {
                sv = Math.Round(n / KBLIMIT, digit);
            }
            else
            {
                sv = n;
            }
            return string.Format("{0:" + fm + "}", sv);
        }
        private string GetUnit(long n)
        {
            if (n >= GBLIMIT)
            {
                return "GB";
            }
            else if (n >= MBLIMIT)
            {
                return "MB";
            }
            else if (n >= KBLIMIT)
            {
                return "KB";
            }
            else
            {
                return "Byte";
            }
        }

        /// <summary>
        /// Repaints first so the form is visible before the download thread starts.
        /// </summary>
        private void Form2_Shown(object sender, EventArgs e)
        {
            Update();
            StartUpgrade();
        }

        private void StartUpgrade()
        {
            try
            {
                downloadthread = new System.Threading.Thread(new System.Threading.ThreadStart(DownLoadFiles));
                downloadthread.Start();
            }
            catch { }
        }


        /// <summary>
        /// Runs on the background thread. A FilesDIR of "v2" gives UpgradeBaseURL + "v2/", and an
        /// empty or missing one gives the base URL alone.
        /// </summary>
        private void DownLoadFiles()
        {
            try
            {
                XmlNode node = infofileXmlDoc.SelectSingleNode("/FILES/@FilesDIR");
                string dir = (node == null || node.InnerText == "") ? "" : node.InnerText + "/";
                dir = Config.UpgradeBaseURL + dir;

                XmlNodeList nlFiles = infofileXmlDoc.SelectNodes(XPATH_FILE);
                // With no File nodes, the info file is deleted and the thread ends without
                // starting the move.
                if (nlFiles.Count == 0)
                {
                    File.Delete(Config.InfoFileFullName);
                    return;
                }
                // Every file came down in an earlier run, so no download completes here to start
                // the move; it is started as after the last download.
                if (infofileXmlDoc.SelectNodes("/FILES/File[@Downloaded='0']").Count == 0)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        File.Delete(Config.InfoFileFullName);
                        Config.AddLog("MoveFileManager");
                        MoveFileManager.StartMove();
                    }));
                    return;
                }
                // Files are started one after another; those already marked "1" are skipped.
                foreach (XmlNode n in nlFiles)
                {
                    string fileName = n.Attributes["FileName"].InnerText;
                    long fileSize = Convert.ToInt64(n.Attributes["Size"].InnerText);
                    string fileIfDL = n.Attributes["Downloaded"].InnerText;
                    if (fileIfDL == "1")
                    {
                        continue;
                    }

                    // The name is checked before any path is built from it; the exception goes to
                    // the catch below, which logs it and shows a message.
                    if (!IsInDownloadDir(fileName))
                    {
                        throw new InvalidDataException("Invalid file name: " + fileName);
                    }

                    // ShowDownloadInfo sets this again to the bytes already on disk for the file.
                    _PrevDownloadSize = 0;

                    ShowDownloadInfo(fileName, fileSize);
                    StartDownload(dir, fileName, fileSize);
                }

            }
            catch (Exception exp)
            {
                Config.AddLog(exp.Message + Environment.NewLine + exp.GetType() + Environment.NewLine
                    + exp.Message + Environment.NewLine + exp.ToString());
                // The user is told; 取消 then ends the update.
                if (!this.IsDisposed)
                {
                    this.Invoke(new ShowMsgBoxHandler(ShowMsg), exp.Message, Config.ProductName);
                }
            }
        }

        /// <summary>
        /// The base is the directory that contains DownloadedFileDir + "a", which is
        /// DownloadedFileDir itself when it ends with a separator. The separator is appended so
        /// that a sibling such as "downloads2" does not match "downloads". A name like "..\\x.dll"
        /// resolves outside the base and returns false.
        /// </summary>
        private static bool IsInDownloadDir(string file)
        {
            string sep = Path.DirectorySeparatorChar.ToString();
            string baseDir = Path.GetDirectoryName(Path.GetFullPath(Config.DownloadedFileDir + "a"));
            if (!baseDir.EndsWith(sep))
            {
                baseDir += sep;
            }
            string full = Path.GetFullPath(Config.DownloadedFileDir + file.Replace('\\', Path.DirectorySeparatorChar));
            return full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        delegate void ShowDownloadInfoHandler(FileDownloadInfo fdi, long downloaded, bool isInit);
        /// <summary>
        /// The final file takes precedence over the temp file. Because _PrevDownloadSize equals
        /// InitSize, the isInit update adds nothing, since InitFormAndInfo already counted these
        /// bytes, and the bar is not redrawn.
        /// </summary>
        private void ShowDownloadInfo(string file, long size)
        {
            FileDownloadInfo fdi = new FileDownloadInfo { FileName = file, Size = size };
            if (File.Exists(Config.DownloadedFileDir + file))
            {
                FileInfo fi = new FileInfo(Config.DownloadedFileDir + file);
                fdi.InitSize = fi.Length;
                _PrevDownloadSize = fi.Length;
            }
            else if (File.Exists(Config.DownloadedFileDir + file + Config.TempFileSuffix))
            {
                FileInfo fi = new FileInfo(Config.DownloadedFileDir + file + Config.TempFileSuffix);
                fdi.InitSize = fi.Length;
                _PrevDownloadSize = fi.Length;
            }
            else
            {
                fdi.InitSize = 0;
                _PrevDownloadSize = 0;
            }


            if (this.InvokeRequired)
            {
                ShowDownloadInfoHandler h = new ShowDownloadInfoHandler(InvokeShowDownloadInfo);
                this.Invoke(h, fdi, fdi.InitSize, true);
            }
            else
            {
                InvokeShowDownloadInfo(fdi, fdi.InitSize, true);
            }
        }

        delegate void ShowMsgBoxHandler(string text, string caption);

        /// <summary>
        /// Must run on the UI thread. The label shows the name after its last backslash. With
        /// _PrevDownloadSize at 500 and downloaded at 800, the total grows by 300 and
        /// _PrevDownloadSize becomes 800.
        /// </summary>
        private void InvokeShowDownloadInfo(FileDownloadInfo fdi, long downloaded, bool isInit)
        {
            lbFileInfo.Text =
                string.Format(AppMessage.GetMessage(Properties.Resources.MSG02),
                fdi.FileName.Substring(fdi.FileName.LastIndexOf('\\') + 1),
                GetHumanableSize(fdi.Size, 2), GetUnit(fdi.Size));
            _DownloadedFileSize += downloaded - _PrevDownloadSize;
            _PrevDownloadSize = downloaded;

            if (!isInit)
            {
                progressBarEx1.Value = CalDownloadedPercent();
                lbProcessValue.Text = progressBarEx1.Value.ToString() + "%";
            }

            Update();
        }

        private void RefreshSpeed(FileDownloadInfo fdi, long downloaded, bool isInit)
        {
        }

        /// <summary>
        /// Backslashes in the name become slashes in the URL; the data is written to the temp file,
        /// and fdi comes back as userdata in both callbacks.
        /// </summary>
        private void StartDownload(string remotedir, string file, long size)
        {
            FileDownloadInfo fdi = new FileDownloadInfo { FileName = file, Size = size, StartTime = System.DateTime.Now };
            Utility.FileDownloader fd =
                new Utility.FileDownloader(remotedir + file.Replace("\\", "/"), Config.DownloadedFileDir + file + Config.TempFileSuffix, size, fdi);

            fd.OnBlockDownloadComplete += new DownloadCompleteHandler(OnDownloadBlockComplete);
            fd.OnFileDownloadComplete += new DownloadCompleteHandler(OnFileDownloadComplete);
            fd.Download();
        }
        /// <summary>
        /// Reports progress through the same path as ShowDownloadInfo, with isInit false so the bar
        /// moves.
        /// </summary>
        private void OnDownloadBlockComplete(long size, long downloaded, object userdata)
        {
            if (this.InvokeRequired)
            {
                ShowDownloadInfoHandler h = new ShowDownloadInfoHandler(InvokeShowDownloadInfo);
                this.Invoke(h, userdata, downloaded, false);
            }
            else
            {
                InvokeShowDownloadInfo(userdata as FileDownloadInfo, downloaded, false);
            }
        }
        /// <summary>
        /// Only the FileDownloadInfo in userdata is used by the handler.
        /// </summary>
        private void OnFileDownloadComplete(long size, long downloaded, object userdata)
        {
            if (this.InvokeRequired)
            {
                DownloadCompleteHandler h = new DownloadCompleteHandler(OnFileDownloadCompleteHandler);
                this.Invoke(h, downloaded, size, userdata);
            }
            else
            {
                OnFileDownloadCompleteHandler(downloaded, size, userdata);
            }
        }

        /// <summary>
        /// Reporting fdi.Size as downloaded brings this file's share up to its full size before the
        /// temp file is renamed.
        /// </summary>
        private void OnFileDownloadCompleteHandler(long downloaded, long size, object userdata)
        {
            FileDownloadInfo fdi = userdata as FileDownloadInfo;
            InvokeShowDownloadInfo(fdi, fdi.Size, false);
            string fn = fdi.FileName;
            string downloadfullpath = Config.DownloadedFileDir + fn;
            // File.Move fails when the destination exists, so any earlier final file is removed
            // first.
            File.Delete(downloadfullpath);
            File.Move(downloadfullpath + Config.TempFileSuffix, downloadfullpath);

            XmlDocument doc = infofileXmlDoc;
            // 更改信息表
            XmlNode nd = null;
            // Only the first File node whose FileName matches is marked, and the info file is
            // saved so a later load sees it as done.
            foreach (XmlNode fileNode in doc.SelectNodes(XPATH_FILE))
            {
                XmlAttribute nameAttr = fileNode.Attributes["FileName"];
                XmlAttribute downloadedAttr = fileNode.Attributes["Downloaded"];
                if (nameAttr != null && downloadedAttr != null && nameAttr.Value == fn)
                {
                    nd = downloadedAttr;
                    break;
                }
            }
            if (nd != null)
            {
                nd.InnerText = "1";
                doc.Save(Config.InfoFileFullName);
            }
            _DownloadedFileCNT++;

            // The last outstanding file triggers the move; the info file is deleted first.
            if (doc.SelectNodes("/FILES/File[@Downloaded='0']").Count == 0)
            {
                File.Delete(Config.InfoFileFullName);
                Config.AddLog("MoveFileManager");
                MoveFileManager.StartMove();
            }
        }

        private void ShowMsg(string text, string caption)
        {
            MsgBox.Show(this, text, caption);
        }

        /// <summary>
        /// Discards the saved progress record and exits the whole application.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            File.Delete(Config.InfoFileFullName);
            Application.Exit();
        }
    }
}
