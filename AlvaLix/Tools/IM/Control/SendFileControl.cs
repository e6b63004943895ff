/*
 * Shows one outgoing file transfer as a panel. The constructor wraps the chosen file in a
 * FileInitiator and hooks its result and online-receiving events. OnLoad fills the labels from the
 * file on disk, and StartSend asks the contact. An accepted request starts SendFile, while a
 * rejected one ends the panel as Rejected; progress reports then fill the bar and the speed
 * labels. The offline link marks the file message offline and uploads it, cancel ends the panel as
 * canceled by the sender, and every initiator handler hops to the UI thread before touching
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Resource;
using AlvaLix.Services;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Skin;
using AlvaLix.Util;
using AlvaLix.Common;
using System.Windows.Forms;
using AlvaLix.Enums;

namespace AlvaLix.Tools.IM.Control
{
    /// <summary>
    /// Panel for one outgoing file. It stays idle until StartSend is called, then follows the
    /// contact's accept or reject.
    /// </summary>
    [ToolboxItem(false)]
    public class SendFileControl : FileControlBase
    {
        /// <summary>
        /// Drives the whole transfer: it is created in the constructor, exposed through
        /// FileTransfer and unhooked in Dispose.
        /// </summary>
        private FileInitiator fileInitiator;
        private FileInfo fileInfo;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SendFileControl(IChatter chatter, string fileName, Image image)
            : base(chatter, image)
        {
            InitializeComponent();

            //注意，必须在初期化窗口后修改Label的文字，否则会被Label的默认文字覆盖掉

            lblInfo.Text = AppMessage.GetMessage(Resource.Properties.Resources.Label03);
            // FileInfo only wraps the path here; the size is not read until UpdateUI.
            fileInfo = new FileInfo(fileName);

            // A fresh GUID per panel keeps each transfer's id distinct, even when the same file is
            // sent twice.
            fileInitiator = new FileInitiator(chatter.Jid, fileInfo, Guid.NewGuid().ToString());
            // Handlers are attached in the constructor, before StartSend can call Initiate, so no
            // early result is missed.
            fileInitiator.InitiateResult += fileInitiator_InitiateResult;
            fileInitiator.OnlineReceving += fileInitiator_OnlineReceving;
        }

        /// <summary>
        /// Raised when the contact starts receiving online.
        /// </summary>
        private void fileInitiator_OnlineReceving(object sender, EventArgs e)
        {
            // Handlers can be raised off the UI thread, so the call is re-posted to the UI thread
            // and this pass returns; the code below only runs on the UI thread.
            if (this.InvokeRequired)
            {
                //子线程更新界面
                this.BeginInvoke(
                    new EventHandler(fileInitiator_OnlineReceving),
                    new object[] { sender, e });
                return;
            }

            // Once the contact receives online, the offline link is hidden so this transfer cannot
            // also be switched to an offline upload.
            lbSendOfflineFile.Visible = false;
            // Pumps pending messages so the hidden link repaints at once rather than after the
            // handler returns.
            Application.DoEvents();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad, so the labels are filled from the file each time the panel
            // loads.
            UpdateUI();
        }

        private void UpdateUI()
        {
            if (fileInfo == null)
            {
                // The parameter name refers to the constructor's fileName argument, from which
                // fileInfo was built.
                throw new ArgumentNullException("fileName");
            }

            lblFileName.Text = fileInfo.Name;
            // Length is read from disk when the panel loads, so the file must still exist by then.
            lblSize.Text = StringUtils.HRSize(fileInfo.Length);


            // Speed and progress labels stay hidden until the first progress report.
            lblProgressInfo.Visible = false;
            lblSpeedTitle.Visible = lblProgressInfo.Visible;

            if (image != null)
            {
                picImage.Image = null;
                picImage.Image = image;
            }
        }


        /// <summary>
        /// Receives the contact's answer to the request that StartSend's Initiate call made.
        /// </summary>
        private void fileInitiator_InitiateResult(object sender, bool accept)
        {
            // Same marshalling as the receiving handler; the accept flag is carried through
            // BeginInvoke unchanged.
            if (this.InvokeRequired)
            {
                //子线程更新界面
                this.BeginInvoke(new Action<object, bool>(fileInitiator_InitiateResult),
                                 new object[] { sender, accept });
                return;
            }

            if (accept)
            {
                // Both labels are hidden before sending starts; UpdateProgress later rewrites
                // lblSize's text but does not show it again.
                lblSize.Visible = false;
                lbSendOfflineFile.Visible = false;
                Application.DoEvents();
                // Called on the UI thread after the repaint, so the panel already reflects the
                // accepted state.
                fileInitiator.SendFile();
            }
            else
            {
                // Ends the panel as Rejected through the base EndProcess; nothing is sent.
                EndProcess(FileTransferStatus.Rejected);
            }
        }

        public override FileTransferBase FileTransfer
        {
            // Returns the same initiator the handlers drive, so callers of the base property act
            // on this transfer.
            get { return fileInitiator; }
        }

        /// <summary>
        /// Nothing is sent until this is called after construction.
        /// </summary>
        public void StartSend()
        {
            // Only sends the request; the answer comes back through InitiateResult.
            fileInitiator.Initiate();
        }

        protected override void UpdateProgress(object sender, int percent, long fileSize, string rate, long transmittedSize)
        {
            // Shown only once, on the first report after UpdateUI hid them.
            if (!lblProgressInfo.Visible)
            {
                lblProgressInfo.Visible = true;
                lblSpeedTitle.Visible = true;
            }

            progressBar1.Value = percent;
            lblSize.Text = StringUtils.HRSize(fileSize);

            // The label is built as rate, three spaces, transmitted size, a slash and the total,
            // with each size passed through HRSize; a rate string of "150KB/s" comes first,
            // followed by the two formatted sizes.
            lblProgressInfo.Text = string.Format("{0}   {1} / {2}", rate, StringUtils.HRSize(transmittedSize), StringUtils.HRSize(fileSize));

            Application.DoEvents();
        }

        public override void CancelTansferFile()
        {
            //这个文件可以发离线，所以取消时要判断自己是否在线
            if (ManagerFacade.SessionManager.Myself.IsOnline)
            {
                // Only an online sender tells the contact about the cancel.
                fileInitiator.CancelTransfer();
            }
            
            // The panel is ended even when offline, where no cancel message is sent to the
            // contact.
            EndProcess(FileTransferStatus.CanceledBySender);
        }

        /// <summary>
        /// Shared by both link labels; hover turns the text black, and leaving restores the blue
        /// the designer set, (10, 98, 180).
        /// </summary>
        void lb_MouseEnter(object sender, System.EventArgs e)
        {
            (sender as Label).ForeColor = Color.Black;
        }

        void lb_MouseLeave(object sender, System.EventArgs e)
        {
            (sender as Label).ForeColor = Color.FromArgb(10, 98, 180);
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unhooking stops later initiator events from posting back into a disposed panel.
            if (disposing && fileInitiator != null)
            {
                fileInitiator.InitiateResult -= fileInitiator_InitiateResult;
                fileInitiator.OnlineReceving -= fileInitiator_OnlineReceving;
            }

            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Switches the pending request to an offline upload: the message is flagged offline, the
        /// prompt changes and the link is hidden.
        /// </summary>
        public void lbSendOfflineFile_Click(object sender, EventArgs e)
        {
            //信道状态设为"离线"，提醒接收端以离线方式接收
            fileInitiator.FileMessage.IsOffline = true;

            //提示"请求已发送"，并隐藏"发送离线文件"
            lblInfo.Text = AppMessage.GetMessage(Resource.Properties.Resources.Label04);
            lbSendOfflineFile.Visible = false;
            Application.DoEvents();

            // The cast is guarded by the type test; a session that is not a chatter, or one that
            // is offline, gets no cancel message.
            if (ChatSession is IChatter && (ChatSession as IChatter).IsOnline)
            {
                // Sent before the upload, and only to an online chatter.
                fileInitiator.SendCancelFileMsg(true);
            }

            try
            {
                // Uploads the file tagged as an IM file extension; only a size-range failure is
                // caught here.
                fileInitiator.Upload(FileElementTag.ImFileExt);
            }
            catch (FileSizeOutOfRangeException ex)
            {
                // Cancelling first ends the panel, then the size error is shown over it.
                CancelTansferFile();
                MessageBoxHelper.ShowFailure(this, ex.Message);
            }            
        }

        public void lbCancel_Click(object sender, System.EventArgs e)
        {
            // Ends the transfer through the same path whether or not the sender is online.
            CancelTansferFile();
            Application.DoEvents();
        }

        private System.Windows.Forms.Label lblSpeedTitle;
        private ProgressBarExt progressBar1;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.Label lblProgressInfo;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label lbSendOfflineFile;
        private System.Windows.Forms.Label lbCancel;
        #endregion

        /// <summary>
        /// Lays out a 260×110 panel: icon and text on top, progress bar below, then speed, progress
        /// and size, with the offline and cancel links at the bottom. The two links share the hover
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            AlvaLix.Skin.ProgressBarColorTable progressBarColorTable1 = new AlvaLix.Skin.ProgressBarColorTable();
            this.progressBar1 = new AlvaLix.Skin.ProgressBarExt();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblProgressInfo = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.lbSendOfflineFile = new System.Windows.Forms.Label();
            this.lbCancel = new System.Windows.Forms.Label();
            this.lblSpeedTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.ColorTable = progressBarColorTable1;
            this.progressBar1.FormatString = "" ;
            this.progressBar1.Location = new System.Drawing.Point(0, 44);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(260, 13);
            this.progressBar1.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.lblInfo.Location = new System.Drawing.Point(43, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(89, 12);
            this.lblInfo.TabIndex = 4;
            this.lblInfo.Text = "发送文件请求：";
            // 
            // lblFileName
            // 
            this.lblFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileName.AutoEllipsis = true;            
            this.lblFileName.Location = new System.Drawing.Point(45, 24);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(212, 12);
            this.lblFileName.TabIndex = 4;
            this.lblFileName.Text = "my.txt";
            // 
            // picImage
            // 
            this.picImage.Location = new System.Drawing.Point(3, 4);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(32, 32);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picImage.TabIndex = 5;
            this.picImage.TabStop = false;
            // 
            // lblProgressInfo
            // 
            this.lblProgressInfo.AutoSize = true;
            this.lblProgressInfo.Font = new System.Drawing.Font( "宋体",9F);
            this.lblProgressInfo.Location = new System.Drawing.Point(36, 67);
            this.lblProgressInfo.Name = "lblProgressInfo";
            this.lblProgressInfo.Size = new System.Drawing.Size(119, 12);
            this.lblProgressInfo.TabIndex = 4;
            this.lblProgressInfo.Text = "150kb  5.3 M/ 102M ";
            // 
            // lblSize
            // 
            this.lblSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSize.AutoSize = true;
            this.lblSize.Font = new System.Drawing.Font("宋体", 9F);
            this.lblSize.Location = new System.Drawing.Point(211, 67);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(35, 12);
            this.lblSize.TabIndex = 7;
            this.lblSize.Text = "8.70M";
            this.lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbSendOfflineFile
            // 
            this.lbSendOfflineFile.AutoSize = true;
            this.lbSendOfflineFile.BackColor = System.Drawing.Color.Transparent;
            this.lbSendOfflineFile.ForeColor = System.Drawing.Color.FromArgb(10, 98, 180);
            this.lbSendOfflineFile.Location = new System.Drawing.Point(77, 91);
            this.lbSendOfflineFile.Name = "lbSendOfflineFile";
            this.lbSendOfflineFile.Size = new System.Drawing.Size(77, 12);
            this.lbSendOfflineFile.TabIndex = 8;
            this.lbSendOfflineFile.Text = "发送离线文件";
            this.lbSendOfflineFile.Click += new System.EventHandler(this.lbSendOfflineFile_Click);
            this.lbSendOfflineFile.MouseEnter += new System.EventHandler(this.lb_MouseEnter);
            this.lbSendOfflineFile.MouseLeave += new System.EventHandler(this.lb_MouseLeave);
            // 
            // lbCancel
            // 
            this.lbCancel.AutoSize = true;
            this.lbCancel.BackColor = System.Drawing.Color.Transparent;
            this.lbCancel.ForeColor = System.Drawing.Color.FromArgb(10, 98, 180);
            this.lbCancel.Location = new System.Drawing.Point(203, 91);
            this.lbCancel.Name = "lbCancel";
            this.lbCancel.Size = new System.Drawing.Size(29, 12);
            this.lbCancel.TabIndex = 9;
            this.lbCancel.Text = "取消";
            this.lbCancel.Click += new System.EventHandler(this.lbCancel_Click);
            this.lbCancel.MouseEnter += new System.EventHandler(this.lb_MouseEnter);
            this.lbCancel.MouseLeave += new System.EventHandler(this.lb_MouseLeave);
            // 
            // lblSpeedTitle
            // 
            this.lblSpeedTitle.AutoSize = true;
            this.lblSpeedTitle.Location = new System.Drawing.Point(3, 67);
            this.lblSpeedTitle.Name = "lblSpeedTitle";
            this.lblSpeedTitle.Size = new System.Drawing.Size(35, 12);
            this.lblSpeedTitle.TabIndex = 19;
            this.lblSpeedTitle.Text = "速度:";
            // 
            // SendFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSpeedTitle);
            this.Controls.Add(this.lbCancel);
            this.Controls.Add(this.lbSendOfflineFile);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.picImage);
            this.Controls.Add(this.lblProgressInfo);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.progressBar1);
            this.Name = "SendFileControl";
            this.Size = new System.Drawing.Size(260, 110);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
