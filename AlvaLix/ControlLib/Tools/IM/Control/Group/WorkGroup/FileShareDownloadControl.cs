/*
 * Shows and controls a set of file downloads in one row: a file name, a rate label, a spinner for
 * choosing which download is shown, and a cancel link. Each AddDownloadFile call creates the
 * target folder and builds a FileTarget. It attaches the progress, error and completion handlers,
 * starts the transfer and makes it the shown one. Completion, error and cancel all end in
 * RemoveFileTarget. That method runs on the UI thread, picks the next download to show, resets the
 * spinner range and raises OnDownloadCompeled once the list is empty. The list and the shown
 * download are changed under lockObj when downloads are added or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using agsXMPP;
using AlvaLix.Common;
using AlvaLix.Common.Labels;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools;
using AlvaLix.Services;
using AlvaLix.Services.FileTransfer;
using agsXMPP.protocol.x.data;
using AlvaLix.Services.Impl;

namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup
{
    public class FileShareDownloadControl : UserControl
    {
        /// <summary>
        /// The last percent reported by the shown download; progress from other downloads does not
        /// change it.
        /// </summary>
        private int percent = 0;
        /// <summary>
        /// The download whose name and rate are shown, or null when there is none; the spinner
        /// value or the latest added download sets it.
        /// </summary>
        FileTarget current = null;

        /// <summary>
        /// Set only by the two-argument AddDownloadFile and used as both addresses of each work
        /// group FileTarget.
        /// </summary>
        Jid groupJid;

        /// <summary>
        /// Keyed by lower-cased file name; for each name it keeps the date from the first
        /// FileShareInfo added.
        /// </summary>
        Dictionary<string, DateTime> updateTimes;

        private MouseStatusLabel lblCancel;
        private NumericUpDown btnUpDown;
        private Label lblFileName;
        private Label lblDownloadRate;

        public int Percent
        {
            get 
            {
                return this.percent;
            }
            set 
            {
                this.percent = value;
            }
        }

        public Dictionary<string, DateTime> UpdateTimes
        {
            get { return updateTimes; }
        }

        private readonly object lockObj = new object();
        private List<FileTarget> fileTargets = new List<FileTarget>();
        public event EventHandler OnDownloadCompeled;
        public FileShareDownloadControl()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Starts a work group download for the given group address.
        /// </summary>
        public void AddDownloadFile(Jid groupJid, IFileInfo file)
        {
            this.groupJid = groupJid;

            // The folder is created before the transfer starts, so the received file has a place
            // to be written.
            string dir = Path.GetDirectoryName(file.FileFullName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            StartDownloadingFile(file);
        }

        /// <summary>
        /// Starts a plugin download, which is addressed to the user's own account rather than a
        /// group.
        /// </summary>
        public void AddDownloadFile(IFileInfo file)
        {

            string dir = Path.GetDirectoryName(file.FileFullName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            FileShareInfo fileShareInfo = file as FileShareInfo;

            // Lower-casing the key makes names that differ only in case share one entry, and a
            // later add keeps the first date.
            if (fileShareInfo != null && !updateTimes.ContainsKey(fileShareInfo.FileName.ToLower()))
            {
                updateTimes.Add(fileShareInfo.FileName.ToLower(), fileShareInfo.Date);
            }

            StartDownloadingPluginFile(file);
        }

        /// <summary>
        /// Each download is cancelled both ways; Clear itself neither resets the spinner nor raises
        /// OnDownloadCompeled.
        /// </summary>
        public void CancelAllDownloadFiles()
        {
            foreach (FileTarget ft in this.fileTargets)
            {
                ft.CancelTransfer();
                ft.CancelWhenDownloading();
            }
            this.fileTargets.Clear();
        }

        //开始下载文件
        private void StartDownloadingFile(IFileInfo file)
        {
            DateTime sendTime = ManagerFacade.TimerManager.Now;
            ReceiveFileMessage message = new ReceiveFileMessage(file, sendTime, ChatScene.WorkGroup);
            message.IsOffline = true;
            // The group address is both the sender and the receiver, and the message is marked
            // offline with the WorkGroup scene.
            FileTarget fileTarget = new FileTarget(this.groupJid, this.groupJid, message, false);
            fileTarget.ProgressChanged += new HandleProgressChanged(fileTarget_ProgressChanged);
            fileTarget.ErrorOccured += new HandleError(fileTarget_Error);
            fileTarget.TransferCompleted += new EventHandler(fileTarget_TransferCompleted);
            // The handlers are attached before ReplyInitiate, so the events that the start raises
            // reach this control.
            fileTarget.ReplyInitiate(true);
            lock (this.lockObj)
            {
                fileTargets.Add(fileTarget);
                current = fileTarget;
                // The new download gets the last index; with two downloads already listed it
                // becomes index 2, and setting the spinner to it rebinds the labels.
                this.SetUpDownButtonValue(0, fileTargets.Count - 1, fileTargets.Count - 1);
            }
        }

        private void StartDownloadingPluginFile(IFileInfo file)
        {
            DateTime sendTime = ManagerFacade.TimerManager.Now;
            ReceiveFileMessage message = new ReceiveFileMessage(file, sendTime, ChatScene.Plugin);
            message.IsOffline = true;
            // The user's own address is both ends, and the fixed receivePlugin field marks the
            // transfer as a plugin receive.
            FileTarget fileTarget = new FileTarget(ManagerFacade.SessionManager.Myself.Jid, ManagerFacade.SessionManager.Myself.Jid, message, false);
            fileTarget.ExtentField = new Field("receivePlugin", "plugin", FieldType.Fixed);
            fileTarget.ProgressChanged += new HandleProgressChanged(fileTarget_ProgressChanged);
            fileTarget.ErrorOccured += new HandleError(fileTarget_Error);
            fileTarget.TransferCompleted += new EventHandler(fileTarget_TransferCompleted);
            fileTarget.ReplyInitiate(true);
            lock (this.lockObj)
            {
                fileTargets.Add(fileTarget);
                current = fileTarget;
                this.SetUpDownButtonValue(0, fileTargets.Count - 1, fileTargets.Count - 1);
            }
        }

        //文件传送完毕
        private void fileTarget_TransferCompleted(object sender, EventArgs e)
        {
            // A finished download leaves the list just as a cancelled one does.
            this.RemoveFileTarget(sender as FileTarget);
        }

        //文件错误
        private void fileTarget_Error(FileTransferBase sender, FileTransferStatus status)
        {
            string msg = string.Empty;
            // A deleted source file gets its own message, and any other status is named in the
            // text.
            if (status == FileTransferStatus.FileNotExisted)
            {
                msg = string.Format("【{0}】 文件下载失败,文件已经被删除，请刷新共享文件后，重试下载！", sender.FileName);
            }
            else
            {
                msg = string.Format("【{0}】 文件下载失败"+Environment.NewLine+"["+status.ToString()+"]原因导致文件下载失败！请重试下载", sender.FileName);
            }
            // Invoke waits for the delegate, so the download is removed only after the failure box
            // call returns.
            this.Invoke(new MethodInvoker(() =>
            {
                MessageBoxHelper.ShowFailure(this.FindForm(), msg);
                
            }));
            
            this.RemoveFileTarget(sender as FileTarget);
        }

        //下载进度
        void fileTarget_ProgressChanged(FileTransferBase sender, int percent, long fileSize
            , string rate, long transmittedSize)
        {

            MethodInvoker m = null;
            // Progress from downloads that are not shown is dropped.
            if (sender != current)
                return;
            this.percent = percent;

            // Progress can arrive off the UI thread, so the label is set through Invoke there.
            if (this.InvokeRequired)
            {
                if (m == null)
                {
                    m = new MethodInvoker(() =>
                    {
                        this.lblDownloadRate.Text = this.GetDownloadRateInfo(percent, rate);
                    });
                }
                this.Invoke(m);
            }
            else
            {
                this.lblDownloadRate.Text = this.GetDownloadRateInfo(percent, rate);
            }
        }

        //更新FileTargets
        private void RemoveFileTarget(FileTarget fileTarget)
        {
            // The spinner and labels must be changed on the UI thread, so a call from a transfer
            // thread re-enters through Invoke.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<FileTarget>(this.RemoveFileTarget), new object[] { fileTarget });
                return;
            }
            int nIndex;
            // Saved to tell whether the spinner value really changes.
            decimal oldValue = this.btnUpDown.Value;
            lock (this.lockObj)
            {
                // The next index is worked out before removal, for example with A, B and C listed:
                // removing B (1) gives 1, which is then C; removing C (2) gives 1, which is B;
                // removing the only download gives -1.
                nIndex = this.GetNextFileTargetIndex(fileTarget);
                this.fileTargets.Remove(fileTarget);

                if (nIndex == -1)
                {
                    this.SetUpDownButtonValue(-1, -1, -1);
                }
                else
                {
                    this.SetUpDownButtonValue(0, fileTargets.Count - 1, nIndex);
                }
                // An unchanged value raises no ValueChanged, so the handler is called by hand to
                // rebind current, as when B at index 1 is removed and C moves into index 1.
                if (this.btnUpDown.Value == oldValue)
                {
                    this.btnUpDown_ValueChanged(this.btnUpDown, EventArgs.Empty);
                }
                // Raised inside the lock, after the last download has left the list.
                if (fileTargets.Count == 0 && this.OnDownloadCompeled != null)
                {
                    this.OnDownloadCompeled(this, EventArgs.Empty);
                }
            }
        }

        private void Init()
        {
            this.updateTimes = new Dictionary<string, DateTime>();

            // -1 in all three places is the empty state, with no download shown.
            this.SetUpDownButtonValue(-1, -1, -1);

            //控件绑定事件
            this.lblCancel.Click += new EventHandler(lblCancel_Click);
            this.btnUpDown.ValueChanged += new EventHandler(btnUpDown_ValueChanged);
        }

        /// <summary>
        /// Only the Click handler is detached here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unbind events
            this.lblCancel.Click -= new EventHandler(this.lblCancel_Click);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum is set first, then Maximum, then Value; the range changes can move Value on
        /// their own and raise ValueChanged before the final value is set.
        /// </summary>
        private void SetUpDownButtonValue(int minValue, int maxValue, int currentIndex)
        {
            this.btnUpDown.Minimum = minValue;
            this.btnUpDown.Maximum = maxValue;
            this.btnUpDown.Value = currentIndex;
        }

        private void btnUpDown_ValueChanged(object sender, EventArgs e)
        {
            int nIndex = 0;//当前值
            // -1 means no download is chosen; any other value indexes fileTargets.
            nIndex = (int)Math.Floor(btnUpDown.Value);
            if (nIndex == -1 || fileTargets.Count == 0)
            {
                current = null;
            }
            else
            {
                current = fileTargets[nIndex];
            }
            // BindData touches labels, so it is marshalled to the UI thread when needed.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BindData();
                }));
            }
            else
            {
                this.BindData();
            }
        }

        private void lblCancel_Click(object sender, EventArgs e)
        {
            // With nothing shown there is nothing to cancel.
            if (current == null)
            {
                return;
            }
            else
            {
                current.CancelTransfer();
                current.CancelWhenDownloading();
                RemoveFileTarget(current);
            }
        }

        //返回当前要删除的FileTarget 关闭文件传送后的下一个FileTarget的index
        private int GetNextFileTargetIndex(FileTarget fileTarget)
        {
            // Returns -1 when the only listed download is removed.
            int currentIndex = fileTargets.IndexOf(fileTarget);
            if (fileTargets.Count == 1 && currentIndex >= 0)
            {
                return -1;
            }
            // A download that is not last leaves its index to the one after it.
            if (currentIndex != fileTargets.Count - 1)
            {
                return currentIndex;
            }
            // Removing the last download moves the view back by one.
            return currentIndex - 1;
        }

        private string GetDownloadRateInfo(int percent, string rate)
        {
            // For example 45 and "120kb/s" give "45% 120kb/s".
            return string.Format("{0}% {1}", percent, rate);
        }

        private void BindData()
        {
            this.lblFileName.Text = current == null ? string.Empty : current.FileName;
            // The rate is reset to "0% " until the new download reports progress.
            this.lblDownloadRate.Text = GetDownloadRateInfo(0, string.Empty);
            // Lets the label changes paint at once.
            Application.DoEvents();
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// The spinner's Minimum starts at -1, so the empty state set in Init is in range.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnUpDown = new NumericUpDown();
            this.lblDownloadRate = new Label();
            this.lblFileName = new Label();
            this.lblCancel = new MouseStatusLabel();
            ((ISupportInitialize)(this.btnUpDown)).BeginInit();
            this.SuspendLayout();
            this.btnUpDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnUpDown.Location = new Point(247, 0);
            this.btnUpDown.Margin = new Padding(6, 3, 3, 3);
            this.btnUpDown.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.btnUpDown.Name = "btnUpDown";
            this.btnUpDown.Size = new Size(17, 21);
            this.btnUpDown.TabIndex = 1;
            this.lblDownloadRate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblDownloadRate.AutoEllipsis = true;
            this.lblDownloadRate.BackColor = Color.Transparent;
            this.lblDownloadRate.Location = new Point(131, 1);
            this.lblDownloadRate.Name = "lblDownloadRate";
            this.lblDownloadRate.Size = new Size(116, 18);
            this.lblDownloadRate.TabIndex = 3;
            this.lblDownloadRate.Text = "10%   140kb/s";
            this.lblDownloadRate.TextAlign = ContentAlignment.MiddleRight;
            this.lblFileName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblFileName.AutoEllipsis = true;
            this.lblFileName.BackColor = Color.Transparent;
            this.lblFileName.Location = new Point(3, 1);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(130, 18);
            this.lblFileName.TabIndex = 3;
            this.lblFileName.Text = "文件名";
            this.lblFileName.TextAlign = ContentAlignment.MiddleLeft;
            this.lblCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblCancel.AutoEllipsis = true;
            this.lblCancel.Location = new Point(264, 0);
            this.lblCancel.Name = "lblCancel";
            this.lblCancel.Size = new Size(46, 20);
            this.lblCancel.TabIndex = 0;
            this.lblCancel.Text = "取消";
            this.lblCancel.TextAlign = ContentAlignment.MiddleRight;
            this.BackColor = SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.lblDownloadRate);
            this.Controls.Add(this.btnUpDown);
            this.Controls.Add(this.lblCancel);
            this.MaximumSize = new Size(0, 20);
            this.MinimumSize = new Size(0, 20);
            this.Name = "FileShareDownloadControl";
            this.Size = new Size(310, 20);
            ((ISupportInitialize)(this.btnUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
