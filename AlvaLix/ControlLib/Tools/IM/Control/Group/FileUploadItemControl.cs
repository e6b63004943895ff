/*
 * Shows one outgoing group file upload as a list row and drives it. On load it starts the transfer
 * through a FileInitiator if the local user is online; otherwise it marks itself Offline and drops
 * the initiator. Progress and results arrive through the UpdateProgress and EndProcess overrides,
 * and each Status change redraws the row via SetUploadStatusMessage. Cancelling stops any live
 * initiator and raises OnCanceledUploadFile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Enums;
using AlvaLix.Entities;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Common;
using System.IO;
using AlvaLix.Resource.Properties;
using AlvaLix.Tools.IM.Control;
using AlvaLix.Services;
namespace AlvaLix.ControlLib.Tools.IM.Control.Group
{
    /// <summary>
    /// 上传文件状态
    /// </summary>
    [ToolboxItem(false)]
    public partial class FileUploadItemControl : FileControlBase
    {
        /// <summary>
        /// Set to null by an offline load, and lbCancel_Click checks for that before cancelling.
        /// </summary>
        private FileInitiator fileInitiator;
        private FileInfo fileInfo;
        private UploadStatus status = UploadStatus.Uploading;

        /// <summary>
        /// Setting always repaints the row, even when the value is unchanged, and the repaint
        /// marshals itself to the UI thread.
        /// </summary>
        public UploadStatus Status
        {
            get { return status; }
            set
            {
                status = value;
                SetUploadStatusMessage();
            }
        }

        public FileInfo FileInfo
        {
            get { return fileInfo; }
        }


        public event EventHandler OnCanceledUploadFile;
        public event EventHandler OnUploadFileCompleted;

        public FileUploadItemControl()
        {
            InitializeComponent();
        }

        public FileUploadItemControl(IWorkGroup workGroup, FileInfo fileInfo)
            : base(workGroup, Resources.uploading)
        {
            InitializeComponent();
            if (fileInfo == null)
                throw new ArgumentNullException("fileInfo");

            this.fileInfo = fileInfo;
            fileInitiator = new FileInitiator(ChatSession.Jid, fileInfo, Guid.NewGuid().ToString());
        }

        /// <summary>
        /// UploadFile also calls this with a null sender when the file is too large, so listeners
        /// see that rejection as a cancellation.
        /// </summary>
        private void lbCancel_Click(object sender, EventArgs e)
        {
            if (fileInitiator != null)
                CancelTansferFile();
            if (OnCanceledUploadFile != null)
                OnCanceledUploadFile(this, EventArgs.Empty);
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lblFileName.Text = fileInfo.Name;
            lblProgressInfo.Visible = false;
            lblSpeedTitle.Visible = lblProgressInfo.Visible;

            // An offline user never starts a transfer. The initiator is discarded, so cancel skips
            // CancelTansferFile and FileTransfer returns null.
            if (ManagerFacade.SessionManager.Myself.IsOnline)
            {
                Status = UploadStatus.Uploading;
                UploadFile();
            }
            else
            {
                Status = UploadStatus.Offline;
                fileInitiator = null;
            }
        }



        #region IIMSessionControl
        public override void CancelTansferFile()
        {
            fileInitiator.CancelTransfer();
        }


        public override AlvaLix.Services.FileTransfer.FileTransferBase FileTransfer
        {
            get
            {
                return fileInitiator;
            }
        }
        #endregion

        /// <summary>
        /// percent goes straight into the bar and its label text, so 42 shows "42%". DoEvents pumps
        /// pending messages so the row repaints while the transfer runs.
        /// </summary>
        protected override void UpdateProgress(object sender, int percent, long fileSize, string rate, long transmittedSize)
        {
            progressBar1.Value = percent;
            progressBar1.FormatString = string.Format("{0}%", percent);
            this.lblProgressInfo.Text = rate;
            Application.DoEvents();
        }

        /// <summary>
        /// Only the three failure statuses and Completed change Status, and any other
        /// FileTransferStatus leaves the row as it was. The completion event is raised with the
        /// initiator as sender, not this control.
        /// </summary>
        protected override void EndProcess(FileTransferStatus status)
        {
            switch (status)
            {
                case FileTransferStatus.OverwriteFileInUse:
                case FileTransferStatus.FileSizeOutofRange:
                case FileTransferStatus.Rejected:
                    Status = UploadStatus.Error;
                    break;
                case FileTransferStatus.Completed:
                    Status = UploadStatus.Compeled;
                    if (OnUploadFileCompleted != null)
                        OnUploadFileCompleted(fileInitiator, EventArgs.Empty);

                    break;
            }
        }

        private void UploadFile()
        {
            try
            {
                fileInitiator.Upload(FileElementTag.Group);
            }
            catch (FileSizeOutOfRangeException ex)
            {
                // The cancel path runs first, cancelling the transfer and raising
                // OnCanceledUploadFile, and only then is the size error shown.
                lbCancel_Click(null, EventArgs.Empty);
                
                MessageBoxHelper.ShowFailure(this, ex.Message);
            }

        }

        private void SetUploadStatusMessage()
        {
            // Re-enters itself synchronously on the UI thread when Status is set from another
            // thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(SetUploadStatusMessage));
                return;
            }

            string message = string.Empty;
            bool visible = true;
            bool visibleCancel = false;
            Image statusImage = Resources.uploading;
            // visible drives the progress bar, rate and speed title together, and lblUploadInfo
            // takes the opposite state because it sits at the same spot. For Completed, for
            // example, the bar group hides, the label shows MSG281 with the check image, and
            // cancel is hidden.
            switch (status)
            {
                case UploadStatus.Offline:
                    statusImage = Resources.chat_exclamation;
                    visible = false;
                    visibleCancel = true;
                    message = Resources.MSG266;
                    break;
                case UploadStatus.Uploading:
                    statusImage = Resources.uploading;
                    visible = true;
                    visibleCancel = true;
                    message = Resources.MSG279;
                    break;
                case UploadStatus.Error:
                    statusImage = Resources.Delete;
                    visible = true;
                    visibleCancel = true;
                    message = Resources.MSG280;
                    break;
                case UploadStatus.Compeled:
                    statusImage = Resources.check;
                    visible = false;
                    visibleCancel = false;
                    message = Resources.MSG281;
                    break;
                default:
                    throw new NotSupportedException("UploadStatus");
            }
            progressBar1.Visible = visible;
            lblProgressInfo.Visible = visible;
            lblSpeedTitle.Visible = visible;
            lblUploadInfo.Text = message;
            lblUploadInfo.Visible = !visible;
            picImage.Image = statusImage;
            lbCancel.Visible = visibleCancel;
            // Keeps the message label above the progress bar it overlaps.
            lblUploadInfo.BringToFront();
        }

    }
}
