/*
 * Provides a workgroup tab page that lists the group's shared files and lets the user upload them
 * (by button or drag-and-drop), confirm deletes, start downloads and open a manager window. OnLoad
 * calls Init, which wires drag-and-drop and the file list's events, then selects the first count
 * option, which triggers the first refresh. A refresh disables the toolbar and fetches the list on
 * a BackgroundWorker once the user is online. On completion it fills in icons and hands the list
 * and a display count to the file list. The upload form is hosted in maskPanel and the delete
 * prompt in prompMaskPanel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services.FileTransfer;
using static AlvaLix.Services.ManagerFacade;
namespace AlvaLix.ControlLib.Tools.IM.Control.Group
{
    using Resource = AlvaLix.Resource.Properties.Resources;
    using System.ComponentModel;
    using AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup;
    using AlvaLix.ControlLib.Tools.IM.WorkGroup;
    using AlvaLix.Skin;
    using AlvaLix.Tools.IM.Control;
    using AlvaLix.Tools.IM.Control.Group;
    using AlvaLix.Entities;

    public class FileShareControl : WorkGroupPageBase
    {
        /// <summary>
        /// Holds the worker from the latest refresh; each refresh creates a new one, and
        /// OnHandleDestroyed requests cancellation if it is still busy.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Written by worker_DoWork on the background thread and read by worker_RunWorkerCompleted
        /// on the UI thread.
        /// </summary>
        private List<FileShareInfo> fileShareInfos;
        /// <summary>
        /// Single manager window, reused while it is not disposed and disposed together with this
        /// control's handle.
        /// </summary>
        FileShareManagerForm fsmf;

        #region 构造和初始化
        /// <summary>
        /// Only this constructor applies the current language to the toolbar texts, using this
        /// type's resources.
        /// </summary>
        public FileShareControl():base()
        {
            InitializeComponent();
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, this.toolStrip, new System.ComponentModel.ComponentResourceManager(this.GetType()));
        }

        public FileShareControl(IWorkGroup workGroup):base(workGroup)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Always returns the resource text; assigned values are discarded.
        /// </summary>
        public override string Title
        {
            get
            {
                return Resource.TabPageShare;
            }
            set
            {
                
            }
        }
        #endregion
       
        #region 事件处理

        #region 重写方法
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Init();
        }
        #endregion

        #region 拖拽处理
        /// <summary>
        /// A drop on the control itself first opens a new upload form, and is ignored while Upload is
        /// disabled. UploadFiles then finds an UploadFileForm in maskPanel. A drop on the mask panel
        /// or its form assumes the upload form is already showing.
        /// </summary>
        private void OnFileDragDrop(object sender, DragEventArgs e)
        {
            if (sender == this)
            {
                if (!toolStripButtonUpload.Enabled) return;
                toolStripButtonUpload.PerformClick();
            }
            string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (fileNames.Length <= 0) return;
            UploadFiles(fileNames);
        }

        /// <summary>
        /// Accepts only file drops, as a copy; any other data shows the no-drop cursor.
        /// </summary>
        private void OnFileDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion

        private void Init()
        {
            // Registers both mask panels with the base page's container list.
            this.MaskFormContainerList = new List<MaskFormContainer>();
            this.MaskFormContainerList.Add(this.maskPanel);            
            this.MaskFormContainerList.Add(this.prompMaskPanel);
            //开启文件拖拽处理
            this.AllowDrop = true;
            // The control and maskPanel get handlers here; the upload form itself gets them in
            // AddMaskFormEvent each time one is shown.
            this.DragDrop += OnFileDragDrop;
            this.DragEnter += OnFileDragEnter;
            this.maskPanel.DragDrop += OnFileDragDrop;
            this.maskPanel.DragEnter += OnFileDragEnter;
            
            //初始化图标列表
            imageList1 = ShellImages.LargeImageList;

            //初始化文件状态
            fileListControl1.OnSelectedDownloadFile += OnSelectedDownloadFile;
            // Both file list events pass the chosen FileShareInfo as sender; the delete handler
            // hands it on as the prompt's data.
            fileListControl1.OnDeletedDownloadFile += OnDeletedDownloadFile;
            fileListControl1.WorkGroup = this.workGroup;

            // Any change of count option reloads the whole list from the service, not just the
            // visible slice.
            toolStripComboBoxCount.SelectedIndexChanged += (a, c) =>
            {
                this.toolStripButtonRefresh.PerformClick();
            };
            // Moving from no selection to index 0 fires the handler above, so the first load
            // starts here.
            toolStripComboBoxCount.SelectedIndex = 0;
            
        }

        /// <summary>
        /// Expects maskPanel to be hosting an UploadFileForm. Paths that are not existing files,
        /// such as folders, are skipped, and so are zero-length files. For example, dropping a
        /// folder and an empty file adds nothing.
        /// </summary>
        private void UploadFiles(string[] fileNames)
        {
            UploadFileForm uff = this.maskPanel.MaskForm as UploadFileForm;
            for (int i = 0; i < fileNames.Length; i++)
            {
                if (System.IO.File.Exists(fileNames[i]))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(fileNames[i]);
                    if (fi.Length > 0) //不能上传空文件
                    {
                        uff.Add(fi);
                    }
                }
            }
        }

        /// <summary>
        /// Marshals to the UI thread when needed, then asks the status bar to download the file for
        /// this workgroup's Jid.
        /// </summary>
        private void OnSelectedDownloadFile(object sender, EventArgs e)
        {
            FileShareInfo fileShareInfo = sender as FileShareInfo;
            if (this.InvokeRequired)
            {
                MethodInvoker method = delegate
                {
                    this.fileShareStatusBar1.DownloadFile(this.workGroup.Jid, fileShareInfo);
                };
                this.Invoke(method);
            }
            else
            {
                this.fileShareStatusBar1.DownloadFile(this.workGroup.Jid, fileShareInfo);
            }
        }

        /// <summary>
        /// Only shows the confirmation; the actual delete happens in promptForm_FormClosed, and
        /// only on OK.
        /// </summary>
        private void OnDeletedDownloadFile(object sender, EventArgs e)
        {
            PromptForm pf = new PromptForm(Resource.Title03, Resource.MSG273, MessageBoxIcon.Warning, sender);
            pf.MdiBackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.prompMaskPanel.ShowMaskForm(pf, false);
            this.prompMaskPanel.BringToFront();
            pf.FormClosed += promptForm_FormClosed;           
        }

        private void promptForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            PromptForm promptForm = sender as PromptForm;
            // Any result other than OK leaves the file and the list untouched.
            if (DialogResult.OK == promptForm.Result)
            {
                FileShareInfo fileShareInfo = promptForm.Data as FileShareInfo;
                FileShareManager.Delete(this.workGroup.Jid, fileShareInfo);//删除选定共享文件
                Application.DoEvents();//加载后面的事件
                this.toolStripButtonRefresh.PerformClick();
            }
        }

        /// <summary>
        /// If an upload form is already showing, its handlers are removed before it is replaced, so
        /// its later close neither refreshes nor reacts to drops.
        /// </summary>
        private void toolStripButtonUpload_Click(object sender, EventArgs e)
        {
            if(this.maskPanel.Visible && this.maskPanel.MaskForm is UploadFileForm)
            {
                RemoveMaskFormEvent();
            }
            UploadFileForm uff = new UploadFileForm(this.workGroup);
            // AddMaskFormEvent reads maskPanel.MaskForm, so it must run after ShowMaskForm has
            // installed the new form.
            this.maskPanel.ShowMaskForm(uff, false);
            this.maskPanel.AllowDrop = true;
            AddMaskFormEvent();            
        }

        /// <summary>
        /// Disables all three buttons so that no second load, upload or manage action can start
        /// while the worker runs. worker_RunWorkerCompleted re-enables them.
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.toolStripButtonUpload.Enabled = false;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonManage.Enabled = false;
            loadingCtrl.SetLoadingStartInfo();
            this.loadingCtrl.Visible = true;
            this.loadingCtrl.BringToFront();

            worker = new BackgroundWorker();
            worker.DoWork +=new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.WorkerSupportsCancellation = true;
            worker.RunWorkerAsync();
        }

        private void toolStripButtonManage_Click(object sender, EventArgs e)
        {
            // Opens a new window only if none exists or the last one was disposed; otherwise it
            // restores the existing window and brings it to the front.
            if (this.fsmf == null || fsmf.IsDisposed)
            {
                this.fsmf = new FileShareManagerForm(this.workGroup);
                this.fsmf.Show();
            }
            else
            {
                this.fsmf.Activate();
                this.fsmf.WindowState = FormWindowState.Normal;
                this.fsmf.BringToFront();
            }
        }

        /// <summary>
        /// Runs on a worker thread. It polls every 10 ms, up to 3000 times (about 30 seconds), for
        /// the user to be online. On timeout it sets Cancel, so completion sees Cancelled.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int waitCounter = 1;
            int waitCounterMax = 3000; //最大等待次数
            while (!SessionManager.Myself.IsOnline && waitCounter <= waitCounterMax) //等待自己上线                                   
            { // 判断状态
                System.Threading.Thread.Sleep(10); // 休眠10ms
                waitCounter++;
            }
            if (waitCounter > waitCounterMax) //超时
            {
                e.Cancel = true;
                return;
            }
            // An exception thrown here reaches the completion handler as e.Error.
            this.fileShareInfos = FileShareManager.GetAll(this.workGroup.Jid); ;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled or failed load shows the loading error and leaves Upload and Manage disabled. Only
            // Refresh is enabled again, so the user can retry.
            if (e.Cancelled || e.Error != null)
            {
                this.loadingCtrl.SetLoadingErrorInfo();
            }
            else
            {
                // Icons come from imageList1, which Init replaced with the shell's large image
                // list, indexed by file name.
                this.fileShareInfos.ForEach(fsi =>
                {
                    fsi.FileIcon = this.imageList1.Images[ShellImages.ImageIndex(fsi.FileName)];
                });
                // Runs on the UI thread, so GetDisplayItemCount reads the combo box directly,
                // without Invoke.
                this.fileListControl1.AddShareFiles(this.fileShareInfos, GetDisplayItemCount(this.fileShareInfos.Count));

                //更新控件状态
                this.loadingCtrl.Visible = false;
                this.toolStripButtonUpload.Enabled = true;
                this.toolStripButtonManage.Enabled = true;
            }
            this.toolStripButtonRefresh.Enabled = true;
           
        }

        /// <summary>
        /// Reacts only to an upload form closing: it stops accepting drops on maskPanel, unhooks
        /// the form's handlers and refreshes only if the dialog result is OK.
        /// </summary>
        private void MaskForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (sender is UploadFileForm)
            {
                this.maskPanel.AllowDrop = false;
                RemoveMaskFormEvent();
                UploadFileForm uff = sender as UploadFileForm;
                if (DialogResult.OK == uff.DialogResult)
                { //点击上传文件按钮后，执行刷新
                    this.toolStripButtonRefresh.PerformClick();
                }
            }
        }

        /// <summary>
        /// Must be called while maskPanel.MaskForm is the form whose events should be handled.
        /// </summary>
        private void AddMaskFormEvent()
        {
            this.maskPanel.MaskForm.FormClosed += MaskForm_FormClosed;
            this.maskPanel.MaskForm.DragDrop += OnFileDragDrop;
            this.maskPanel.MaskForm.DragEnter += OnFileDragEnter;
        }

        /// <summary>
        /// Must run before maskPanel.MaskForm changes, or the old form's handlers stay attached.
        /// </summary>
        private void RemoveMaskFormEvent()
        {
            this.maskPanel.MaskForm.FormClosed -= MaskForm_FormClosed;
            this.maskPanel.MaskForm.DragDrop -= OnFileDragDrop;
            this.maskPanel.MaskForm.DragEnter -= OnFileDragEnter;
        }

        /// <summary>
        /// Maps the combo index to a limit (0→10, 1→30, 2→50, otherwise all) and returns the
        /// smaller of that limit and the total. With 25 files, index 1 gives 25, index 0 gives 10,
        /// and "all" (-1) gives 25. Off the UI thread it re-invokes itself there.
        /// </summary>
        private int GetDisplayItemCount(int totalFileCount)
        {
            if (this.InvokeRequired)
            {
                return (int)this.Invoke(new Func<int, int>(GetDisplayItemCount), totalFileCount);
            } 
          
            int c = 0;           
            switch (toolStripComboBoxCount.SelectedIndex)
            {
                case 0:
                    c = 10;
                    break;
                case 1:
                    c = 30;
                    break;
                case 2:
                    c = 50;
                    break;
                default:
                    c = -1; //全部
                    break;
            }
            if (c <= 0 || c >= totalFileCount)
            {
                return totalFileCount;
            }
            return c;
        }
        #endregion

        /// <summary>
        /// Before the handle goes away, this cancels a busy worker, empties the loaded list and
        /// disposes the manager window.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (null != worker && this.worker.IsBusy)
            {
                this.worker.CancelAsync();
            }
            if (null != fileShareInfos)
            {
                this.fileShareInfos.Clear();
            }
            if (this.fsmf != null)
            {
                this.fsmf.Dispose();
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Disposes the designer-created components only when called from Dispose, not from the
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Designer-created fields; imageList1 is protected and is replaced by the shell image list
        /// in Init.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpload;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButtonManage;
        protected System.Windows.Forms.ImageList imageList1;
        private FileShareStatusBar fileShareStatusBar1;
        private MaskFormContainer maskPanel;
        private ToolStripComboBox toolStripComboBoxCount;
        private ToolStripLabel toolStripLabel1;      
        private System.Windows.Forms.Panel panelFileList;
        private MaskFormContainer prompMaskPanel;
        private LoadingControl loadingCtrl;
        private FileListControl fileListControl1;
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileShareControl));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonUpload = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonManage = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxCount = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.fileShareStatusBar1 = new AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup.FileShareStatusBar();
            this.maskPanel = new MaskFormContainer();
            this.panelFileList = new System.Windows.Forms.Panel();
            this.prompMaskPanel = new MaskFormContainer();
            this.loadingCtrl = new AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup.LoadingControl();
            this.fileListControl1 = new AlvaLix.ControlLib.Tools.IM.Control.Group.FileListControl();
            this.toolStrip.SuspendLayout();
            this.panelFileList.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUpload,
            this.toolStripButtonRefresh,
            this.toolStripButtonManage,
            this.toolStripComboBoxCount,
            this.toolStripLabel1});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(390, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButtonUpload
            // 
            this.toolStripButtonUpload.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUpload.Image")));
            this.toolStripButtonUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpload.Name = "toolStripButtonUpload";
            this.toolStripButtonUpload.Size = new System.Drawing.Size(52, 22);
            this.toolStripButtonUpload.Text = "上传";
            this.toolStripButtonUpload.Click += new System.EventHandler(this.toolStripButtonUpload_Click);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRefresh.Image")));
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(52, 22);
            this.toolStripButtonRefresh.Text = "刷新";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripButtonManage
            // 
            this.toolStripButtonManage.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonManage.Image")));
            this.toolStripButtonManage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonManage.Name = "toolStripButtonManage";
            this.toolStripButtonManage.Size = new System.Drawing.Size(52, 22);
            this.toolStripButtonManage.Text = "管理";
            this.toolStripButtonManage.Click += new System.EventHandler(this.toolStripButtonManage_Click);
            // 
            // toolStripComboBoxCount
            // 
            this.toolStripComboBoxCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripComboBoxCount.AutoSize = false;
            this.toolStripComboBoxCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxCount.Items.AddRange(new object[] {
            "10个",
            "30个",
            "50个",
            "全部"});
            this.toolStripComboBoxCount.Name = "toolStripComboBoxCount";
            this.toolStripComboBoxCount.Size = new System.Drawing.Size(50, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(44, 22);
            this.toolStripLabel1.Text = "显示：";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // fileShareStatusBar1
            // 
            this.fileShareStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fileShareStatusBar1.Location = new System.Drawing.Point(0, 182);
            this.fileShareStatusBar1.MaximumSize = new System.Drawing.Size(0, 22);
            this.fileShareStatusBar1.MinimumSize = new System.Drawing.Size(0, 22);
            this.fileShareStatusBar1.Name = "fileShareStatusBar1";
            this.fileShareStatusBar1.Size = new System.Drawing.Size(390, 22);
            this.fileShareStatusBar1.TabIndex = 4;
            // 
            // maskPanel
            // 
            this.maskPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.maskPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(239)))), ((int)(((byte)(249)))));
            this.maskPanel.Location = new System.Drawing.Point(-3, 0);
            this.maskPanel.Name = "maskPanel";
            this.maskPanel.Size = new System.Drawing.Size(393, 204);
            this.maskPanel.TabIndex = 4;
            this.maskPanel.Visible = false;
            // 
            // panelFileList
            // 
            this.panelFileList.Controls.Add(this.prompMaskPanel);
            this.panelFileList.Controls.Add(this.loadingCtrl);
            this.panelFileList.Controls.Add(this.fileListControl1);
            this.panelFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFileList.Location = new System.Drawing.Point(0, 25);
            this.panelFileList.Name = "panelFileList";
            this.panelFileList.Size = new System.Drawing.Size(390, 157);
            this.panelFileList.TabIndex = 8;
            // 
            // prompMaskPanel
            // 
            this.prompMaskPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prompMaskPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(239)))), ((int)(((byte)(249)))));
            this.prompMaskPanel.Location = new System.Drawing.Point(0, 0);
            this.prompMaskPanel.Name = "prompMaskPanel";
            this.prompMaskPanel.Size = new System.Drawing.Size(390, 157);
            this.prompMaskPanel.TabIndex = 6;
            this.prompMaskPanel.Visible = false;
            // 
            // loadingCtrl
            // 
            this.loadingCtrl.BackColor = System.Drawing.Color.White;
            this.loadingCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loadingCtrl.Location = new System.Drawing.Point(0, 0);
            this.loadingCtrl.Name = "loadingCtrl";
            this.loadingCtrl.Size = new System.Drawing.Size(390, 157);
            this.loadingCtrl.TabIndex = 8;
            this.loadingCtrl.Visible = false;
            // 
            // fileListControl1
            // 
            this.fileListControl1.AutoScroll = true;
            this.fileListControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileListControl1.HotItem = null;
            this.fileListControl1.Location = new System.Drawing.Point(0, 0);
            this.fileListControl1.Name = "fileListControl1";
            this.fileListControl1.Size = new System.Drawing.Size(390, 157);
            this.fileListControl1.TabIndex = 5;
            // 
            // FileShareControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.maskPanel);
            this.Controls.Add(this.panelFileList);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.fileShareStatusBar1);
            this.Name = "FileShareControl";
            this.Size = new System.Drawing.Size(390, 204);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panelFileList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
