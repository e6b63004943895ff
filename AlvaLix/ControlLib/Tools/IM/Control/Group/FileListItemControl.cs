/*
 * Renders one shared group file as a row with icon, name, creator, date and size, and raises
 * events when the pointer enters or leaves it or when the user picks download or delete.
 * Construction runs the designer layout, localization, event wiring and wheel forwarding, and only
 * then binds the data passed to the two-argument constructor. The row does not transfer or remove
 * files itself: it hands the FileShareInfo to subscribers, after writing the chosen save location
 * into it for downloads. Delete is enabled only for the file's creator or the group owner.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Services;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Util;
using agsXMPP.Collections;

namespace AlvaLix.ControlLib.Tools.IM.Control.Group
{
    public partial class FileListItemControl : UserControl
    {
        /// <summary>
        /// Win32 mouse-wheel message number, handed to each MessageForwarder.
        /// </summary>
        private const int WM_MOUSEWHEEL = 0x020A;

        /// <summary>
        /// Throws ArgumentNullException when the control was built with the parameterless
        /// constructor, since no FileShareInfo was ever assigned.
        /// </summary>
        public String Key
        {
            get
            {
                if (fileShareInfo == null)
                    throw new ArgumentNullException("fileShareInfo");

                return fileShareInfo.Sid;
            }
        }

        private FileShareInfo fileShareInfo;
        private IWorkGroup WorkGroup;
        /// <summary>
        /// These fields hold the subscriber delegates that the custom event accessors below combine
        /// and remove.
        /// </summary>
        private EventHandler MouseEnterItemEventKey;
        private EventHandler MouseLeaveItemEventKey;
        private EventHandler OnDeletedDownloadFileEventKey;
        private EventHandler OnSelectedDownloadFileEventKey;

        public event EventHandler MouseEnterItem
        {
            add
            {
                MouseEnterItemEventKey = (EventHandler)EventHandler.Combine(MouseEnterItemEventKey, value);
            }
            remove
            {
                MouseEnterItemEventKey = (EventHandler)EventHandler.Remove(MouseEnterItemEventKey, value);
            }
        }
        public event EventHandler MouseLeaveItem
        {
            add
            {
                MouseLeaveItemEventKey = (EventHandler)EventHandler.Combine(MouseLeaveItemEventKey, value);
            }
            remove
            {
                MouseLeaveItemEventKey = (EventHandler)EventHandler.Remove(MouseLeaveItemEventKey, value);
            }
        }
        public event EventHandler OnDeletedDownloadFile
        {
            add
            {
                OnDeletedDownloadFileEventKey = (EventHandler)EventHandler.Combine(OnDeletedDownloadFileEventKey, value);
            }
            remove
            {
                OnDeletedDownloadFileEventKey = (EventHandler)EventHandler.Remove(OnDeletedDownloadFileEventKey, value);
            }
        }
        public event EventHandler OnSelectedDownloadFile
        {
            add
            {
                OnSelectedDownloadFileEventKey = (EventHandler)EventHandler.Combine(OnSelectedDownloadFileEventKey, value);
            }
            remove
            {
                OnSelectedDownloadFileEventKey = (EventHandler)EventHandler.Remove(OnSelectedDownloadFileEventKey, value);
            }
        }

        /// <summary>
        /// Localization and event wiring need the child controls, so they must run after
        /// InitializeComponent.
        /// </summary>
        public FileListItemControl()
        {
            InitializeComponent();
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, this);
            InitEvent();
            ForwarderMouseWheelMessage();
        }

        /// <summary>
        /// The chained parameterless constructor finishes all setup first; both fields must be set
        /// before BindData, which reads WorkGroup through CanDeleted.
        /// </summary>
        public FileListItemControl(IWorkGroup WorkGroup, FileShareInfo fileShareInfo):this()
        {
            this.WorkGroup = WorkGroup;
            this.fileShareInfo = fileShareInfo;       
            BindData();
        }

        /// <summary>
        /// Subscribes to every child present after InitializeComponent and to the control itself,
        /// so subscribers can see a leave followed by an enter as the pointer crosses between
        /// children.
        /// </summary>
        private void InitEvent()
        {
            foreach (System.Windows.Forms.Control c in this.Controls)
            {
                c.MouseEnter += Control_MouseEnter;
                c.MouseLeave += Control_MouseLeave;
            }
            this.MouseEnter += Control_MouseEnter;
            this.MouseLeave += Control_MouseLeave;

            lblDownload.Click += lblDownload_Click;
            lblDelete.Click += lblDelete_Click;
        }

        /// <summary>
        /// Built for each label and the picture box; the instances are kept in locals only.
        /// </summary>
        private void ForwarderMouseWheelMessage()
        {
            MessageForwarder mfLblFileName = new MessageForwarder(this.lblFileName, WM_MOUSEWHEEL);
            MessageForwarder mfLblFileSize = new MessageForwarder(this.lblFileSize, WM_MOUSEWHEEL);

            MessageForwarder mfLblCreated = new MessageForwarder(this.lblCreated, WM_MOUSEWHEEL);
            MessageForwarder mfLblCreateDate = new MessageForwarder(this.lblCreateDate, WM_MOUSEWHEEL);
            MessageForwarder mfLblDownload = new MessageForwarder(this.lblDownload, WM_MOUSEWHEEL);
            MessageForwarder mfLblDelete = new MessageForwarder(this.lblDelete, WM_MOUSEWHEEL);

            MessageForwarder mfImage = new MessageForwarder(this.picImage, WM_MOUSEWHEEL);
        }

        /// <summary>
        /// The date shows as, for example, "2012-04-23 14:05". The tooltip fills its resource
        /// format with name, size, creator and date, in that order.
        /// </summary>
        private void BindData()
        {
            if (fileShareInfo.FileIcon != null)
            {
                this.picImage.Image = fileShareInfo.FileIcon;
            }
            this.lblFileName.Text = fileShareInfo.FileName ;
            this.lblCreated.Text = fileShareInfo.CreatedName;
            this.lblCreateDate.Text = (fileShareInfo.Date).ToString("yyyy-MM-dd HH:mm");
            this.lblFileSize.Text = StringUtils.HRSize(fileShareInfo.FileSize);
            this.lblDelete.Enabled = CanDeleted;

            string ToolTipString = string.Format(AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.ToolTip39), lblFileName.Text, lblFileSize.Text, lblCreated.Text, lblCreateDate.Text);
            toolTip1.SetToolTip(this.lblFileName, ToolTipString);
        }

        /// <summary>
        /// The user may delete when they created the file or when BareJidComparer finds the group
        /// owner's JID equal to theirs.
        /// </summary>
        private bool CanDeleted
        {
            get
            {
                //是否是群所有者
                bool isGroupOwner = new BareJidComparer().Compare(WorkGroup.OwnerJid, ManagerFacade.SessionManager.Myself.Jid) == 0;
                if (fileShareInfo.IsCreatedByMySelf || isGroupOwner)
                    return true;

                return false;
            }
        }
        /// <summary>
        /// On OK the chosen path is split back into the shared FileShareInfo, so C:\Docs\a.docx
        /// sets FileName "a.docx" and SaveDirectory "C:\Docs"; subscribers receive that object as
        /// sender. Cancel changes nothing.
        /// </summary>
        private void lblDownload_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog fileSaver = new SaveFileDialog())
            {
                fileSaver.Filter = AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.FilterMsg04);
                fileSaver.Title = AlvaLix.Resource.Properties.Resources.FilterTitle02;
                fileSaver.FileName = fileShareInfo.FileName;
                fileSaver.RestoreDirectory = true;
                fileSaver.OverwritePrompt = true;
                fileSaver.ValidateNames = true;
                if (fileSaver.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    FileInfo fi = new FileInfo(fileSaver.FileName);
                    fileShareInfo.FileName = fi.Name;
                    fileShareInfo.SaveDirectory = fi.Directory.FullName;
                    if (OnSelectedDownloadFileEventKey != null)
                    {
                        OnSelectedDownloadFileEventKey(fileShareInfo, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Sender is the FileShareInfo, not the control, matching the download event.
        /// </summary>
        private void lblDelete_Click(object sender, EventArgs e)
        {
            if (OnDeletedDownloadFileEventKey != null)
            {
                OnDeletedDownloadFileEventKey(fileShareInfo, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The download link's active state changes only when someone subscribes to the matching
        /// item event.
        /// </summary>
        private void Control_MouseEnter(object sender, EventArgs e)
        {
            if (MouseEnterItemEventKey != null)
            {
                MouseEnterItemEventKey(this, e);
                lblDownload.IsActived = true;
            }
        }
        private void Control_MouseLeave(object sender, EventArgs e)
        {
            if (MouseLeaveItemEventKey != null)
            {
                MouseLeaveItemEventKey(this, e);
                lblDownload.IsActived = false;
            }
        }
    }
}
