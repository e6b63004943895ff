/*
 * Shows a work group's shared files in a paged, checkable list and lets the user upload, download,
 * rename and delete them. OnLoad builds the header, wires handlers and starts LoadShareFiles. Its
 * BackgroundWorker waits for the session to come online, then fetches and sorts the whole list
 * into fileShareInfos. The completion handler binds one page and hands the list to the page bar.
 * Each row keeps its FileShareInfo in Tag and has two embedded controls whose events lead back to
 * the rename, download and delete handlers. Uploads run in an UploadFileForm shown inside
 * maskPanel, and changes that succeed reload the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlvaLix.ControlLib;
using AlvaLix.ControlLib.Tools.IM.Control;
using AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup.FileShare;
using AlvaLix.ControlLib.Tools.IM.WorkGroup;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Util;
using AlvaLix.Skin;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.WinFormControl;
using AlvaLix.Common;
using AlvaLix.Tools.IM.Control;
using agsXMPP.Collections;


namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup
{
    /// <summary>
    /// 工作组共享文件夹窗口
    /// </summary>
    public class FileShareManagerForm : NarrowTopFormBase
    {
        /// <summary>
        /// Rows per page; BindDataToListview slices by it and SetPageBarDatasource counts pages by
        /// it, and it matches the page bar's PageSize of 15 set in the designer.
        /// </summary>
        private readonly Int32 pageSize = 15;//分页大小
        #region Constructors

        /// <summary>
        /// Stores the work group whose Jid, Name and OwnerJid are read later; nothing is loaded
        /// until OnLoad.
        /// </summary>
        public FileShareManagerForm(IWorkGroup workGroup)
        {
            InitializeComponent();
            this.workGroup = workGroup;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The header control is built before any rows exist, so BindDataToListview can reset
            // its check state.
            this.InitFixColoumn();
            // Init subscribes the refresh, paging and check handlers once per form; LoadShareFiles
            // then starts the first fetch.
            this.Init();
            this.LoadShareFiles();
        }

        /// <summary>
        /// Puts the form in a loading state, disabling every action button and the pager, then
        /// starts a fresh BackgroundWorker. The batch buttons stay disabled after loading until a
        /// row is checked.
        /// </summary>
        private void LoadShareFiles()
        {
            loadingCtrl.SetLoadingStartInfo();
            loadingCtrl.Visible = true;
            pageBar.IsEnabled = false;
            btnUpload.Enabled = false;
            btnRefresh.Enabled = false;
            btnBatchDownload.Enabled = false;
            btnBatchDelete.Enabled = false;
            fileListview.Visible = false;

            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // Cancellation support lets OnClosing call CancelAsync without an
            // InvalidOperationException; the fetch itself does not poll CancellationPending.
            worker.WorkerSupportsCancellation = true;

            worker.RunWorkerAsync();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs off the UI thread. Polls the session every 10 ms for at most 3000 tries, about 30
        /// seconds, before fetching; if the wait runs out it sets Cancel, so the completion handler
        /// shows the loading error instead of binding.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int i = 1;
            int iMaxCount = 3000;
            while (!ManagerFacade.SessionManager.Myself.IsOnline && i <= iMaxCount)
            {
                Thread.Sleep(10);
                i++;
            }
            if (i > iMaxCount)
            {
                e.Cancel = true;
                return;
            }
            //获取工作组下的共享文件信息
            fileShareInfos = ManagerFacade.FileShareManager.GetAll(workGroup.Jid);

            // Sorting uses FileShareInfo's default comparison; BindDataToListview slices this
            // sorted list by index.
            fileShareInfos.Sort();
        }

        /// <summary>
        /// Raised on the UI thread, because RunWorkerAsync is called from OnLoad or UI event
        /// handlers, whose synchronization context the worker captures.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On cancel or failure the list stays hidden behind the loading error, and upload stays
            // disabled because there is no list to refresh into.
            if (e.Cancelled || e.Error != null)
            {
                this.btnUpload.Enabled = false;
                this.loadingCtrl.SetLoadingErrorInfo();
            }
            else
            {
                // BindDataToListview reads pageBar.CurPage before the new data source is assigned
                // below.
                this.BindDataToListview();
                this.loadingCtrl.Visible = false;
                this.fileListview.Visible = true;
                this.btnUpload.Enabled = true;
            }
            // Runs on both paths so the page bar always gets a data source; when the load was
            // cancelled or failed it builds an empty list first, giving zero pages.
            this.SetPageBarDatasource();
            // Paging is enabled only after a successful load; refresh is re-enabled on both
            // outcomes so a timed-out load can be retried.
            this.pageBar.IsEnabled = !e.Cancelled && e.Error == null;
            this.btnRefresh.Enabled = true;
        }


        /// <summary>
        /// Builds one row for fsi. Column 0 stays empty for the checkbox, and columns 1 to 5 get
        /// name, readable size, uploader, time and an empty operation cell. listviewItemIndex is
        /// the row's position on the current page, not in fileShareInfos, and the two embedded
        /// controls are placed at that position.
        /// </summary>
        private ListViewItem AddListviewItem(FileShareInfo fsi, int listviewItemIndex)
        {
            //文件图标
            fsi.FileIcon = imageList1.Images[ShellImages.ImageIndex(fsi.FileName)];

            ListViewItem lvi = new ListViewItem();
            lvi.SubItems.AddRange(new string[] 
            {
                fsi.FileName,
                StringUtils.HRSize(fsi.FileSize),
                fsi.CreatedName,
                fsi.Date.ToString("yyyy-MM-dd HH:mm"),
            ""
            });
            //与listview绑定的数据
            lvi.Tag = fsi;
            FileOperateControl fileOperateCtrl = new FileOperateControl(
                lvi,
                1,
                fsi.FileIcon,
                fsi.FileName);
            fileOperateCtrl.OnRenameCompelted += new RenamedEvent(OnRenameCompelted);
            // Only the group owner or the file's creator gets delete and rename; every row can be
            // downloaded.
            bool check = CheckDoRight(fsi);
            OperationControl optionCtrl = new OperationControl(lvi, check);
            optionCtrl.OnDownload += new EventHandler(DownloadFile);
            if (check)
            {
                optionCtrl.OnDelete += new EventHandler(DeleteFile);
                optionCtrl.OnReName += new EventHandler(ReNameFile);
            }
            // The embedded controls are attached by the page-relative row index passed in, so rows
            // are added in order starting from 0.
            this.fileListview.Items.Add(lvi);
            this.fileListview.AddEmbeddedControl(fileOperateCtrl, 1, listviewItemIndex);
            this.fileListview.AddEmbeddedControl(optionCtrl, 5, listviewItemIndex);
            // Pumps pending window messages after each row so the form repaints during a page
            // build; event handlers can therefore run while BindDataToListview holds its lock.
            Application.DoEvents();
            return lvi;
        }

        /// <summary>
        /// Puts the clicked row's name cell into edit mode. The edit on the previously renamed row
        /// is closed first, so through this handler at most one name is edited at a time;
        /// lastRename then remembers the new control.
        /// </summary>
        private void ReNameFile(object sender, EventArgs e)
        {
            OperationControl optionCtrl = sender as OperationControl;
            FileOperateControl fileOperateCtrl = fileListview.GetItemControl<FileOperateControl>(optionCtrl.Owner);
            if (fileOperateCtrl != null && fileOperateCtrl != lastRename)
            {
                if (lastRename != null)
                {
                    lastRename.IsEdit = false;
                }
                if (!fileOperateCtrl.IsEdit)
                    fileOperateCtrl.IsEdit = true;
            }
            else if (fileOperateCtrl != null && fileOperateCtrl == lastRename)
            {
                if (!fileOperateCtrl.IsEdit)
                    fileOperateCtrl.IsEdit = true;
            }
            this.lastRename = fileOperateCtrl;
        }

        /// <summary>
        /// Sends a minimal FileShareInfo carrying only Sid and the new name. The local record
        /// changes only when Rename returns true; when offline or refused, the edit box reverts to
        /// the old name, so the list does not keep a name the server refused.
        /// </summary>
        private void OnRenameCompelted(FileOperateControl foc, String fileName)
        {
            FileShareInfo localfsi = foc.Owner.Tag as FileShareInfo;
            FileShareInfo fsi = new FileShareInfo();
            fsi.Sid = localfsi.Sid;
            fsi.FileName = fileName;
            if (!ManagerFacade.SessionManager.Myself.IsOnline)
            {
                MessageBoxHelper.ShowError(this, Resources.MSG266);
                foc.ResetName(localfsi.FileName);
                return;
            }
            if (ManagerFacade.FileShareManager.Rename(this.workGroup.Jid, fsi))
            {
                localfsi.FileName = fileName;
                foc.Owner.Text = fileName;
            }
            else
            {
                foc.ResetName(localfsi.FileName);
            }
        }
        /// <summary>
        /// Asks for a local path, defaulting to the shared file's name, then queues the download on
        /// the status bar. The chosen name and folder are written into the same FileShareInfo held
        /// in the row's Tag, so the record keeps the local name afterwards.
        /// </summary>
        private void DownloadFile(object sender, EventArgs e)
        {
            OperationControl optionCtrl = sender as OperationControl;
            FileShareInfo fsi = optionCtrl.Owner.Tag as FileShareInfo;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = AppMessage.GetMessage(Resources.FilterMsg04);
                sfd.Title = Resources.FilterTitle02;
                sfd.FileName = fsi.FileName;
                sfd.RestoreDirectory = true;
                sfd.OverwritePrompt = true;
                sfd.ValidateNames = true;
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    FileInfo fi = new FileInfo(sfd.FileName);
                    fsi.FileName = fi.Name;
                    fsi.SaveDirectory = fi.Directory.FullName;
                    this.fileShareStatusBar.DownloadFile(workGroup.Jid, fsi);
                }
            }
        }

        /// <summary>
        /// Single-file delete after confirmation; the rights check already happened, as this
        /// handler is only wired for permitted rows. On success the whole list is reloaded through
        /// the refresh button rather than removing the row.
        /// </summary>
        private void DeleteFile(object sender, EventArgs e)
        {
            if (MessageBoxHelper.Confirm(this, Resources.MSG273) == DialogResult.Yes)
            {
                OperationControl optionCtrl = sender as OperationControl;
                FileShareInfo fsi = optionCtrl.Owner.Tag as FileShareInfo;
                if (!CheckIsOnline())
                    return;
                if (ManagerFacade.FileShareManager.Delete(this.workGroup.Jid, fsi))
                {
                    this.btnRefresh.PerformClick();
                }

            }
        }

        /// <summary>
        /// Replaces the list with an UploadFileForm hosted in maskPanel and disables refresh and
        /// selection until MaskForm_FormClosed restores them. When an upload form is already shown,
        /// its handlers are detached first, so that form's close event cannot restore the list or
        /// reload.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            this.fileListview.Visible = false;
            this.btnRefresh.Enabled = false;
            this.lblSelectAll.Enabled = false;
            this.lblCancel.Enabled = false;
            if (this.maskPanel.Visible && maskPanel.MaskForm is UploadFileForm)
            {
                RemoveMaskFormEvent();
            }

            UploadFileForm uff = new UploadFileForm(this.workGroup);
            uff.FormSystemBtnSet = FormSystemBtn.CloseBtn;
            this.maskPanel.ShowMaskForm(uff, false);
            // maskPanel accepts drops while the upload form is shown; AddMaskFormEvent routes the
            // form's drag events to the same handlers the main window uses.
            maskPanel.AllowDrop = true;
            AddMaskFormEvent();
        }

        /// <summary>
        /// Downloads every checked row on the current page into one chosen folder, keeping each
        /// file's shared name; cancelling the folder dialog leaves savePath empty and nothing is
        /// queued.
        /// </summary>
        private void btnBatchDownload_Click(object sender, EventArgs e)
        {
            string savePath = string.Empty;
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.ShowNewFolderButton = true;
                fbd.Description = Resources.MSG277;
                fbd.RootFolder = Environment.SpecialFolder.MyComputer;

                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    savePath = fbd.SelectedPath;
                }
            }
            if (String.IsNullOrEmpty(savePath))
                return;
            foreach (ListViewItem item in this.fileListview.CheckedItems)
            {
                FileShareInfo fsi = item.Tag as FileShareInfo;
                fsi.SaveDirectory = savePath;
                this.fileShareStatusBar.DownloadFile(workGroup.Jid, fsi);
            }
        }

        /// <summary>
        /// All-or-nothing delete: each checked row is checked for rights first, and if any fails
        /// the names are listed under the MSG278 text and nothing is deleted. Otherwise a single
        /// Delete call sends the whole array, and success reloads the list.
        /// </summary>
        private void btnBatchDelete_Click(object sender, EventArgs e)
        {
            if (MessageBoxHelper.Confirm(this, Resources.MSG276) == DialogResult.Yes)
            {
                FileShareInfo[] fileList = new FileShareInfo[this.fileListview.CheckedItems.Count];
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < this.fileListview.CheckedItems.Count; i++)
                {
                    ListViewItem item = this.fileListview.CheckedItems[i];
                    FileShareInfo fsi = item.Tag as FileShareInfo;
                    if (!CheckDoRight(fsi))
                    {
                        sb.AppendLine(fsi.FileName);
                    }
                    fileList[i] = fsi;
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, AppMessage.GetMessage(Resources.MSG278));
                    MessageBoxHelper.ShowFailure(this, sb.ToString());
                    return;
                }
                if (!CheckIsOnline())
                    return;
                if (ManagerFacade.FileShareManager.Delete(this.workGroup.Jid, fileList))
                {
                    this.btnRefresh.PerformClick();
                }
            }
        }


        /// <summary>
        /// CheckedItems covers only rows of the current page, since each page build clears the
        /// items.
        /// </summary>
        private void fileListview_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            bool bIsSelected = this.fileListview.CheckedItems.Count > 0;
            this.btnBatchDelete.Enabled = bIsSelected;
            this.btnBatchDownload.Enabled = bIsSelected;
        }

        /// <summary>
        /// Runs once from OnLoad, so every handler here, including the refresh lambda, is
        /// subscribed once. imageList1 is repointed to the shell image list used for icon lookup in
        /// AddListviewItem; the list view's SmallImageList keeps the designer list it was given.
        /// </summary>
        private void Init()
        {
            this.imageList1 = ShellImages.LargeImageList;
            this.Text = this.Text + " - " + this.workGroup.Name;
            lblSelectAll.Click += new EventHandler(lblSelectAll_Click);
            lblCancel.Click += new EventHandler(lblCancel_Click);
            this.fileListview.ItemChecked += new ItemCheckedEventHandler(fileListview_ItemChecked);
            this.pageBar.PageChanged += new EventHandler(pageBar_PageChanged);

            // Files dropped on the window itself open the upload form first; see OnFileDragDrop.
            this.AllowDrop = true;
            this.DragDrop += new DragEventHandler(OnFileDragDrop);
            this.DragEnter += new DragEventHandler(OnFileDragEnter);
            // Refresh reruns the full load; delete and batch delete reload through this path via
            // PerformClick.
            btnRefresh.Click += (a, b) =>
                                    {
                                        this.LoadShareFiles();
                                    };
        }

        /// <summary>
        /// When the header box is checked, clearing it goes through headerControl1_OnCheckChanged
        /// to uncheck the rows; when it is already clear, the rows are unchecked directly.
        /// </summary>
        void lblCancel_Click(object sender, EventArgs e)
        {
            if (headerCtrl.Check)
                headerCtrl.Check = false;
            else
                ChangeAllItemCheckState(false);
        }


        /// <summary>
        /// Mirror of lblCancel_Click: checking the header selects the rows through
        /// headerControl1_OnCheckChanged, and with the header already checked the rows are checked
        /// directly.
        /// </summary>
        void lblSelectAll_Click(object sender, EventArgs e)
        {
            if (!headerCtrl.Check)
                headerCtrl.Check = true;
            else
                ChangeAllItemCheckState(true);
        }

        /// <summary>
        /// Rebuilds the list for the new page on the UI thread, with the loading overlay shown and
        /// the pager disabled around the synchronous BindDataToListview call.
        /// </summary>
        void pageBar_PageChanged(object sender, EventArgs e)
        {
            loadingCtrl.SetLoadingStartInfo();
            pageBar.IsEnabled = false;
            loadingCtrl.Visible = true;

            this.BindDataToListview();

            pageBar.IsEnabled = true;
            loadingCtrl.Visible = false;
        }


        /// <summary>
        /// Rebuilds the visible page from fileShareInfos, moving to the UI thread when needed and
        /// doing nothing once the form is disposed. Example with 32 files and pageSize 15: page 2
        /// gives startIndex 15 and, since 32 - 30 is not negative, counts 15 (items 15 to 29); page
        /// 3 gives startIndex 30 and counts 32 - 30 = 2 (items 30 and 31).
        /// </summary>
        private void BindDataToListview()
        {
            if (this.IsDisposed)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.fileListview.Invoke(new MethodInvoker(() => BindDataToListview()));
                return;
            }

            //绑定listview
            lock (this.fileListview)
            {
                this.fileListview.SuspendLayout();
                this.fileListview.BeginUpdate();
                this.fileListview.ClearEmbeddedControls();
                this.fileListview.Items.Clear();

                Int32 countAll = fileShareInfos.Count;
                Int32 startIndex = (pageBar.CurPage - 1) * pageSize;
                Int32 counts = countAll - pageSize * pageBar.CurPage < 0
                                   ? countAll - (pageBar.CurPage - 1) * pageSize
                                   : pageSize;
                // With an empty list no rows are added, but the header check is still reset below.
                if (fileShareInfos.Count > 0)
                {
                    for (int i = startIndex; i < startIndex + counts; i++)
                    {
                        // Stops the loop if the slice reaches past the end of the list.
                        if (i >= fileShareInfos.Count)
                            break;
                        FileShareInfo si = fileShareInfos[i];
                        AddListviewItem(si, i - startIndex);
                    }
                }
                // New rows start unchecked, so the header checkbox is cleared to match.
                headerCtrl.ChangeCheckState(false);
                //列表框批量更新数据结束,恢复屏幕重绘. 
                this.fileListview.EndUpdate();
                this.fileListview.ResumeLayout(true);
            }
        }

        //初始化表头信息
        private void InitFixColoumn()
        {
            // Copies the list view's columns into the header control, which is placed over the
            // list view's top edge at full width and 22 pixels high; the header's checkbox drives
            // all row checks through headerControl1_OnCheckChanged.
            List<ColumnHeader> headerList = new List<ColumnHeader>();
            for (int i = 0; i < this.fileListview.Columns.Count; i++)
            {
                headerList.Add(this.fileListview.Columns[i]);
            }
            headerCtrl.BorderColor = this.fileListview.BorderColor;
            headerCtrl.Location = this.fileListview.Location;
            headerCtrl.Size = new Size(this.fileListview.Width, 22);
            headerCtrl.Build(headerList, this.fileListview.Font, this.fileListview.CheckBoxes);
            headerCtrl.OnCheckChanged += new EventHandler(headerControl1_OnCheckChanged);
        }

        private void headerControl1_OnCheckChanged(object sender, EventArgs e)
        {
            bool check = this.headerCtrl.Check;
            ChangeAllItemCheckState(check);
        }

        /// <summary>
        /// 更改全部项目的选择状态
        /// </summary>
        private void ChangeAllItemCheckState(bool check)
        {
            // Affects only rows on the current page; each change raises ItemChecked, which updates
            // the batch buttons.
            foreach (ListViewItem item in this.fileListview.Items)
            {
                item.Checked = check;
            }
        }
        /// <summary>
        /// Attach and detach build new delegates over the same methods; delegate equality by target
        /// and method lets the removals in RemoveMaskFormEvent match these additions.
        /// </summary>
        private void AddMaskFormEvent()
        {
            maskPanel.MaskForm.FormClosed += new FormClosedEventHandler(MaskForm_FormClosed);
            maskPanel.MaskForm.DragDrop += new DragEventHandler(OnFileDragDrop);
            maskPanel.MaskForm.DragEnter += new DragEventHandler(OnFileDragEnter);
        }

        private void RemoveMaskFormEvent()
        {
            maskPanel.MaskForm.FormClosed -= new FormClosedEventHandler(MaskForm_FormClosed);
            maskPanel.MaskForm.DragDrop -= new DragEventHandler(OnFileDragDrop);
            maskPanel.MaskForm.DragEnter -= new DragEventHandler(OnFileDragEnter);
        }

        /// <summary>
        /// Only an UploadFileForm close restores the list view, refresh and selection links; the
        /// list is reloaded only when that form closed with OK.
        /// </summary>
        private void MaskForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (sender is UploadFileForm)
            {
                maskPanel.AllowDrop = false;
                RemoveMaskFormEvent();
                UploadFileForm uff = sender as UploadFileForm;
                if (uff.DialogResult == DialogResult.OK)
                {
                    this.LoadShareFiles();
                }
                this.fileListview.Visible = true;
                this.btnRefresh.Enabled = true;
                this.lblSelectAll.Enabled = true;
                this.lblCancel.Enabled = true;

            }
        }

        private void OnFileDragDrop(object sender, DragEventArgs e)
        {
            // A drop on the main window opens the upload form first, because UploadFiles adds the
            // files to whatever upload form is currently shown; while upload is disabled it is ignored.
            if (sender == this)
            {
                if (!this.btnUpload.Enabled)
                    return;
                this.btnUpload.PerformClick();
            }
            // The FileDrop data is the array of dropped paths; an empty array ends here.
            String[] fileNames = (String[])e.Data.GetData(DataFormats.FileDrop);
            if (fileNames.Length <= 0)
                return;
            UploadFiles(fileNames);
        }

        /// <summary>
        /// Accepts only file drops, offering a link effect; anything else gets no drop effect.
        /// </summary>
        private void OnFileDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Link;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Adds to the upload form currently in maskPanel only paths that exist as files and are
        /// not empty; directories and zero-byte files are skipped without a message.
        /// </summary>
        private void UploadFiles(String[] fileNames)
        {
            UploadFileForm uff = maskPanel.MaskForm as UploadFileForm;
            for (int i = 0; i < fileNames.Length; i++)
            {
                if (File.Exists(fileNames[i]))
                {
                    FileInfo fi = new FileInfo(fileNames[i]);
                    if (fi.Length > 0)
                        uff.Add(fi);
                }
            }
        }
        /// <summary>
        /// Used by the delete paths: shows the MSG266 error and returns false when the session is
        /// offline.
        /// </summary>
        private bool CheckIsOnline()
        {
            if (!ManagerFacade.SessionManager.Myself.IsOnline)
            {
                MessageBoxHelper.ShowError(this, Resources.MSG266);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hands the full list to the pager with its page count, creating an empty list first so a
        /// failed load still gives a usable source. The count uses decimal division rounded up: 32
        /// files give ceil(2.133) = 3 pages, 15 give 1, none give 0.
        /// </summary>
        private void SetPageBarDatasource()
        {
            if (fileShareInfos == null)
            {
                fileShareInfos = new List<FileShareInfo>();
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.pageBar.DataSource = new PageData(fileShareInfos,
                                                         pageSize,
                                                         (Int32)Math.Ceiling(
                                                         fileShareInfos.Count * 1.0m / pageSize),
                                                         fileShareInfos.Count)));
                return;
            }
            this.pageBar.DataSource = new PageData(fileShareInfos,
                                                     pageSize,
                                                     (Int32)Math.Ceiling(fileShareInfos.Count * 1.0m / pageSize),
                                                     fileShareInfos.Count);
        }
        /// <summary>
        /// Grants delete and rename when the current user is the group owner, compared by bare JID
        /// so resource parts do not matter, or when the user created the file.
        /// </summary>
        private bool CheckDoRight(FileShareInfo fileShareInfo)
        {
            bool isOwner = new BareJidComparer().Compare(this.workGroup.OwnerJid, ManagerFacade.SessionManager.Myself.Jid) == 0 ? true : false;
            if (isOwner)
                return true;
            else
            {
                if (fileShareInfo.IsCreatedByMySelf)
                    return true;
                else
                    return false;

            }
        }
        /// <summary>
        /// On close, a running load loses both handlers and is asked to cancel. The fetch does not
        /// poll CancellationPending, so detaching RunWorkerCompleted is what keeps a late result
        /// from binding to the closed form. The cached list is then emptied.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (worker != null && worker.IsBusy)
            {
                worker.DoWork -= new DoWorkEventHandler(worker_DoWork);
                worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                worker.CancelAsync();
            }
            if (fileShareInfos != null)
                fileShareInfos.Clear();
        }
        #endregion

        #region Private Field

        private IContainer components;

        private AlvaLix.Skin.ButtonBase btnUpload;
        private AlvaLix.Skin.ButtonBase btnRefresh;
        private AlvaLix.Skin.ButtonBase btnBatchDownload;
        private AlvaLix.Skin.ButtonBase btnBatchDelete;
        private ImageList imageList1;
        private HeaderControl headerCtrl;
        private MaskFormContainer maskPanel;
        private Panel contentPanel;
        private ListViewBase fileListview;
        private ColumnHeader colCheck;
        private ColumnHeader colFileName;
        private ColumnHeader colFileSize;
        private ColumnHeader colCreator;
        private ColumnHeader colCreateDate;
        private ColumnHeader colOperation;
        private LoadingControl loadingCtrl;
        private Label label2;
        private Label lblSelectAll;
        private Label label4;
        private Label lblCancel;
        private Panel bottomPanel;
        private PageBar pageBar;
        private FileShareStatusBar fileShareStatusBar;
        /// <summary>
        /// Replaced by each LoadShareFiles call, so OnClosing reaches only the most recent worker.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// The name control last put into edit mode by ReNameFile, closed when another row is
        /// renamed.
        /// </summary>
        private FileOperateControl lastRename;
        private IWorkGroup workGroup;
        /// <summary>
        /// Written by the worker thread and read on the UI thread after completion. It is null
        /// until the first load ends, when SetPageBarDatasource replaces null with an empty list.
        /// </summary>
        private List<FileShareInfo> fileShareInfos;
        #endregion

        /// <summary>
        /// Disposes the designer components container, which owns the designer image list, before
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileShareManagerForm));
            this.btnUpload = new AlvaLix.Skin.ButtonBase();
            this.btnRefresh = new AlvaLix.Skin.ButtonBase();
            this.btnBatchDownload = new AlvaLix.Skin.ButtonBase();
            this.btnBatchDelete = new AlvaLix.Skin.ButtonBase();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.headerCtrl = new AlvaLix.Skin.HeaderControl();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.loadingCtrl = new LoadingControl();
            this.fileListview = new AlvaLix.Skin.ListViewBase();
            this.colCheck = new System.Windows.Forms.ColumnHeader();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colFileSize = new System.Windows.Forms.ColumnHeader();
            this.colCreator = new System.Windows.Forms.ColumnHeader();
            this.colCreateDate = new System.Windows.Forms.ColumnHeader();
            this.colOperation = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSelectAll = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblCancel = new System.Windows.Forms.Label();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.fileShareStatusBar = new AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup.FileShareStatusBar();
            this.pageBar = new AlvaLix.WinFormControl.PageBar();
            this.maskPanel = new MaskFormContainer();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUpload
            // 
            this.btnUpload.BackColor = System.Drawing.Color.Transparent;
            this.btnUpload.Location = new System.Drawing.Point(21, 44);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 44;
            this.btnUpload.Text = "上传文件...";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Location = new System.Drawing.Point(105, 44);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 45;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.UseVisualStyleBackColor = false;
            // 
            // btnBatchDownload
            // 
            this.btnBatchDownload.BackColor = System.Drawing.Color.Transparent;
            this.btnBatchDownload.Enabled = false;
            this.btnBatchDownload.Location = new System.Drawing.Point(191, 44);
            this.btnBatchDownload.Name = "btnBatchDownload";
            this.btnBatchDownload.Size = new System.Drawing.Size(75, 23);
            this.btnBatchDownload.TabIndex = 46;
            this.btnBatchDownload.Text = "批量下载";
            this.btnBatchDownload.UseVisualStyleBackColor = false;
            this.btnBatchDownload.Click += new System.EventHandler(this.btnBatchDownload_Click);
            // 
            // btnBatchDelete
            // 
            this.btnBatchDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnBatchDelete.Enabled = false;
            this.btnBatchDelete.Location = new System.Drawing.Point(278, 44);
            this.btnBatchDelete.Name = "btnBatchDelete";
            this.btnBatchDelete.Size = new System.Drawing.Size(75, 23);
            this.btnBatchDelete.TabIndex = 47;
            this.btnBatchDelete.Text = "批量删除";
            this.btnBatchDelete.UseVisualStyleBackColor = false;
            this.btnBatchDelete.Click += new System.EventHandler(this.btnBatchDelete_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "account_balances.png");
            this.imageList1.Images.SetKeyName(1, "3d_glasses.png");
            this.imageList1.Images.SetKeyName(2, "32_bit.png");
            this.imageList1.Images.SetKeyName(3, "accept.png");
            this.imageList1.Images.SetKeyName(4, "accordion.png");
            // 
            // headerCtrl
            // 
            this.headerCtrl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(231)))), ((int)(((byte)(241)))));
            this.headerCtrl.BorderColor = System.Drawing.Color.White;
            this.headerCtrl.Check = false;
            this.headerCtrl.Location = new System.Drawing.Point(529, 318);
            this.headerCtrl.Name = "headerCtrl";
            this.headerCtrl.Size = new System.Drawing.Size(202, 28);
            this.headerCtrl.TabIndex = 54;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.loadingCtrl);
            this.contentPanel.Controls.Add(this.headerCtrl);
            this.contentPanel.Controls.Add(this.fileListview);
            this.contentPanel.Location = new System.Drawing.Point(18, 74);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(780, 426);
            this.contentPanel.TabIndex = 58;
            // 
            // loadingCtrl
            // 
            this.loadingCtrl.BackColor = System.Drawing.Color.White;
            this.loadingCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loadingCtrl.Location = new System.Drawing.Point(0, 0);
            this.loadingCtrl.Name = "loadingCtrl";
            this.loadingCtrl.Size = new System.Drawing.Size(780, 426);
            this.loadingCtrl.TabIndex = 58;
            this.loadingCtrl.Visible = false;
            // 
            // fileListview
            // 
            this.fileListview.AutoArrange = false;
            this.fileListview.CheckBoxes = true;
            this.fileListview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCheck,
            this.colFileName,
            this.colFileSize,
            this.colCreator,
            this.colCreateDate,
            this.colOperation});
            this.fileListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileListview.Font = new System.Drawing.Font("宋体", 9.5F);
            this.fileListview.FullRowSelect = true;
            this.fileListview.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.fileListview.IsColumnClickSort = false;
            this.fileListview.Location = new System.Drawing.Point(0, 0);
            this.fileListview.MultiSelect = false;
            this.fileListview.Name = "fileListview";
            this.fileListview.OwnerDraw = true;
            this.fileListview.RowBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(240)))), ((int)(((byte)(250)))));
            this.fileListview.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(228)))), ((int)(((byte)(186)))));
            this.fileListview.SelectedForeColor = System.Drawing.Color.Black;
            this.fileListview.Size = new System.Drawing.Size(780, 426);
            this.fileListview.SmallImageList = this.imageList1;
            this.fileListview.SortSignIndex = -1;
            this.fileListview.TabIndex = 58;
            this.fileListview.UseCompatibleStateImageBehavior = false;
            this.fileListview.View = System.Windows.Forms.View.Details;
            // 
            // colCheck
            // 
            this.colCheck.Text = "";
            this.colCheck.Width = 35;
            // 
            // colFileName
            // 
            this.colFileName.Text = "文件名";
            this.colFileName.Width = 265;
            // 
            // colFileSize
            // 
            this.colFileSize.Text = "文件大小";
            this.colFileSize.Width = 80;
            // 
            // colCreator
            // 
            this.colCreator.Text = "上传者";
            this.colCreator.Width = 80;
            // 
            // colCreateDate
            // 
            this.colCreateDate.Text = "上传时间";
            this.colCreateDate.Width = 130;
            // 
            // colOperation
            // 
            this.colOperation.Text = "操作";
            this.colOperation.Width = 180;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(480, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 48;
            this.label2.Text = "选择:";
            // 
            // lblSelectAll
            // 
            this.lblSelectAll.AutoSize = true;
            this.lblSelectAll.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSelectAll.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblSelectAll.Location = new System.Drawing.Point(527, 49);
            this.lblSelectAll.Name = "lblSelectAll";
            this.lblSelectAll.Size = new System.Drawing.Size(29, 12);
            this.lblSelectAll.TabIndex = 49;
            this.lblSelectAll.Text = "全选";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(568, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 50;
            this.label4.Text = "|";
            // 
            // lblCancel
            // 
            this.lblCancel.AutoSize = true;
            this.lblCancel.BackColor = System.Drawing.Color.Transparent;
            this.lblCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCancel.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblCancel.Location = new System.Drawing.Point(591, 49);
            this.lblCancel.Name = "lblCancel";
            this.lblCancel.Size = new System.Drawing.Size(53, 12);
            this.lblCancel.TabIndex = 51;
            this.lblCancel.Text = "取消选择";
            // 
            // bottomPanel
            // 
            this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bottomPanel.Controls.Add(this.fileShareStatusBar);
            this.bottomPanel.Controls.Add(this.pageBar);
            this.bottomPanel.Location = new System.Drawing.Point(18, 499);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(781, 28);
            this.bottomPanel.TabIndex = 60;
            // 
            // fileShareStatusBar
            // 
            this.fileShareStatusBar.BackColor = System.Drawing.SystemColors.Window;
            this.fileShareStatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileShareStatusBar.Location = new System.Drawing.Point(0, 0);
            this.fileShareStatusBar.Name = "fileShareStatusBar";
            this.fileShareStatusBar.Size = new System.Drawing.Size(428, 26);
            this.fileShareStatusBar.TabIndex = 63;
            // 
            // pageBar
            // 
            this.pageBar.CurPage = 1;
            this.pageBar.DataSource = null;
            this.pageBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.pageBar.Location = new System.Drawing.Point(428, 0);
            this.pageBar.Name = "pageBar";
            this.pageBar.PageSize = 15;
            this.pageBar.Size = new System.Drawing.Size(351, 26);
            this.pageBar.TabIndex = 62;
            // 
            // maskPanel
            // 
            this.maskPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.maskPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(239)))), ((int)(((byte)(249)))));
            this.maskPanel.Location = new System.Drawing.Point(12, 74);
            this.maskPanel.Name = "maskPanel";
            this.maskPanel.Size = new System.Drawing.Size(787, 453);
            this.maskPanel.TabIndex = 55;
            this.maskPanel.Visible = false;
            // 
            // FileShareManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(809, 537);
            this.Controls.Add(this.maskPanel);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.btnBatchDownload);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.lblCancel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblSelectAll);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnBatchDelete);
            this.FormSystemBtnSet = AlvaLix.Skin.FormSystemBtn.CloseBtn;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.IsResize = false;
            this.Location = new System.Drawing.Point(0, 0);
            this.MdiLocation = new System.Drawing.Point(100, 100);
            this.MdiSize = new System.Drawing.Size(100, 100);
            this.Name = "FileShareManagerForm";
            this.Text = "工作组共享";
            this.Controls.SetChildIndex(this.btnBatchDelete, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.btnRefresh, 0);
            this.Controls.SetChildIndex(this.lblSelectAll, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.btnUpload, 0);
            this.Controls.SetChildIndex(this.btnBatchDownload, 0);
            this.Controls.SetChildIndex(this.bottomPanel, 0);
            this.Controls.SetChildIndex(this.contentPanel, 0);
            this.Controls.SetChildIndex(this.maskPanel, 0);
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
