/*
 * Hosts settings-style pages in a fill panel above an OK/Cancel/Apply button bar, and saves every
 * page created so far on a background thread. ShowPanel creates each page type once, caches it in
 * controls and swaps it into ContentPanel. Each page reports edits through OnPageChanged, which
 * enables Apply. Apply and OK both start backgroundWorker1, whose DoWork calls Excute on each
 * cached page until one fails or the user goes offline. errorMsg, ifSaving and currentOnlineStatus
 * are shared between the worker and the UI handlers, and a successful OK raises
 * OnPageExcuteCompleted and closes the parent form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource.Properties;
using static AlvaLix.Services.ManagerFacade;

namespace AlvaLix.Common.Pages
{
    [ToolboxItem(false)]
    public class PageManagerContainer : UserControl
    {
        private IContainer components;
        private Panel panel3;
        private AlvaLix.Skin.ButtonBase btnApply;
        private AlvaLix.Skin.ButtonBase btnCancel;
        private AlvaLix.Skin.ButtonBase btnOK;
        private Panel ContentPanel;
        private BackgroundWorker backgroundWorker1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel3 = new Panel();
            this.btnApply = new AlvaLix.Skin.ButtonBase();
            this.btnCancel = new AlvaLix.Skin.ButtonBase();
            this.btnOK = new AlvaLix.Skin.ButtonBase();
            this.ContentPanel = new Panel();
            this.backgroundWorker1 = new BackgroundWorker();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.btnApply);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOK);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 354);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(420, 31);
            this.panel3.TabIndex = 1;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnApply.BackColor = System.Drawing.Color.Transparent;
            this.btnApply.Location = new System.Drawing.Point(341, 4);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "应用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(260, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.Location = new System.Drawing.Point(179, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Dock = DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 0);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(420, 354);
            this.ContentPanel.TabIndex = 2;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // PageManagerContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.panel3);
            this.Name = "PageManagerContainer";
            this.Size = new System.Drawing.Size(420, 385);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public PageManagerContainer()
        {
            InitializeComponent();
            // Apply starts disabled; it is enabled only by a page's OnPageChanged with IsChanged
            // true, or by a save that ended with an error message.
            this.btnApply.Enabled = false;
            // Without a signed-in user, currentOnlineStatus keeps the enum's default value and no
            // state subscription is made.
            if (SessionManager.Myself != null)
            {
                currentOnlineStatus = ((Chatter)SessionManager.Myself).OnlineState; 
                SessionManager.Myself.OnStateChanged += new EventHandler<OnlineStatusEventArgs>(Myself_OnStateChanged);
            }
        }

        /// <summary>
        /// Keeps currentOnlineStatus up to date for btnApply_Click and for the per-page check
        /// inside DoWork.
        /// </summary>
        void Myself_OnStateChanged(object sender, OnlineStatusEventArgs e)
        {
            currentOnlineStatus = e.NewStatus;
            if (e.NewStatus == OnlineStatus.Offline && ifSaving)   //保存时，如果断网了，应该给提示。
            {
                MessageBoxHelper.ShowFailure(this.ParentForm, Resources.MSG235);
            }
        }

        /// <summary>
        /// 面板集合
        /// </summary>
        private List<PageControlBase> controls = new List<PageControlBase>();

        /// <summary>
        /// 创建或者显示一个下级面板
        /// </summary>
        /// <typeparam name="T">面板类型名</typeparam>
        public void ShowPanel<T,U>(U obj) where T : PageControlBase, new() 
        {
            // Pages are cached by type: the first T in controls is reused, so a page keeps its
            // edits across switches and the constructor argument matters only on first creation.
            var item = controls.OfType<T>().FirstOrDefault();

            if (item == null)
            {
                // A null obj falls back to the parameterless constructor; otherwise T needs a
                // public constructor accepting obj, or Activator throws.
                if (obj == null)
                {
                    item = new T();
                }
                else
                {
                    item = (T)System.Activator.CreateInstance(typeof(T), obj);
                }

                // The new page is localized and its change notification is hooked before caching,
                // so every cached page can enable Apply.
                LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, item);
                
                item.OnPageChanged += Container_OnPageChanged;
                controls.Add(item);
            }

            // The previous page is only removed from ContentPanel; it stays in controls and is
            // still saved by DoWork.
            ContentPanel.Controls.Clear();       
            item.Dock = DockStyle.Fill;
            ContentPanel.Controls.Add(item);
        }

        /// <summary>
        /// 创建或者显示一个下级面板
        /// </summary>
        /// <typeparam name="T">面板类型名</typeparam>
        public void ShowPanel<T, U1, U2>(U1 obj1, U2 obj2) where T : PageControlBase, new() 
        {
            var item = controls.OfType<T>().FirstOrDefault();

            if (item == null)
            {
                // A null obj1 selects the parameterless constructor even when obj2 is set.
                if (obj1 == null)
                {
                    item = new T();
                }
                else
                {
                    item = (T)System.Activator.CreateInstance(typeof(T), obj1, obj2);
                }

                LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, item);

                item.OnPageChanged += Container_OnPageChanged;
                controls.Add(item);
            }

            ContentPanel.Controls.Clear();
            item.Dock = DockStyle.Fill;
            ContentPanel.Controls.Add(item);
        }
        /// <summary>
        /// 创建或者显示一个下级面板
        /// </summary>
        /// <typeparam name="T">面板类型名</typeparam>
        public void ShowPanel<T>() where T : PageControlBase, new()
        {
            var item = controls.OfType<T>().FirstOrDefault();

            if (item == null)
            {
                item = new T();
                LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, item);

                item.OnPageChanged += Container_OnPageChanged;
                controls.Add(item);
            }

            ContentPanel.Controls.Clear();
            item.Dock = DockStyle.Fill;
            ContentPanel.Controls.Add(item);
        }

        /// <summary>
        /// 面板改变
        /// </summary>
        void Container_OnPageChanged(object sender, PageChangedEventArgs e)
        {
            // Pages may raise OnPageChanged off the UI thread, so the call is re-posted with
            // BeginInvoke and btnApply is touched only on the thread that owns it.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<object, PageChangedEventArgs>(Container_OnPageChanged), sender, e);
                return;
            }
            btnApply.Enabled = e.IsChanged;
        }
	
        /// <summary>
        /// 应用按钮单击时的事件处理
        /// </summary>
        void btnApply_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws on a busy worker, so a second save is refused while one is
            // running.
            if (backgroundWorker1.IsBusy)
            {
                MessageBoxHelper.ShowInformation(this.ParentForm, Resources.MSG237);
                return;
            }
            if (currentOnlineStatus == OnlineStatus.Offline)
            {
                MessageBoxHelper.ShowFailure(this.ParentForm, Resources.MSG236);
                return;
            }
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// 确定按钮单击时的事件处理
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            // isOkButton is set only after these checks, and the completion handler uses it to
            // decide whether to close the form after a successful save.
            if (ifSaving || backgroundWorker1.IsBusy)
            {
                MessageBoxHelper.ShowInformation(this.ParentForm, Resources.MSG237);
                return;
            }
            isOkButton = true;
            btnApply_Click(sender, e);
        }

        /// <summary>
        /// 表示是否点击了确定按钮
        /// </summary>
        private bool isOkButton;

        /// <summary>
        /// DoWork fills this through each page's Excute, and RunWorkerCompleted shows it; null
        /// means no page reported an error.
        /// </summary>
        private string errorMsg;
        /// <summary>
        /// True from the start of DoWork until RunWorkerCompleted; it is read by the offline
        /// warning and by btnOK_Click.
        /// </summary>
        private bool ifSaving;
        private OnlineStatus currentOnlineStatus;

        /// <summary>
        /// 保存面板内容
        /// </summary>
        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The previous result is cleared so an earlier failure does not block this save's
            // success path.
            errorMsg = null;
            ifSaving = true;
            // Pages are saved in the order they were first shown; the loop stops at the first page
            // whose Excute returns false, and later pages are not saved.
            foreach (var item in controls)
            {
                if (currentOnlineStatus == OnlineStatus.Offline)   //异步保存前先判断一下是否已经断线了。
                {
                    errorMsg = Resources.MSG236;
                    break;
                }
                if (item.Excute(ref errorMsg) == false)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 当面前操作执行完成后
        /// </summary>
        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error and is handled like a page
            // failure.
            if (e.Error != null)
            {
                errorMsg = e.Error.Message;
            }
            if (string.IsNullOrEmpty(errorMsg)==false)
            {
                MessageBoxHelper.ShowError(this.ParentForm, errorMsg);
            }

            // Apply stays enabled when an error message was set, so the user can retry, and is
            // disabled after a save with no message.
            btnApply.Enabled = errorMsg != null;
            ifSaving = false;
            //执行完成后如果没有出现异常并且点击的是确定按钮那么关闭窗体
            if (string.IsNullOrEmpty(errorMsg) && isOkButton)
            {
                // The event is raised with the parent form as sender, before that form is closed.
                if (OnPageExcuteCompleted != null)
                {
                    OnPageExcuteCompleted(this.ParentForm, System.EventArgs.Empty);
                }
                this.ParentForm.Close();                
            }
            else
            {
                // After a failed OK, the next Apply click will not close the form.
                isOkButton = false;
            }
        }

        /// <summary>
        /// 取消按钮单机是的时间处理
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            //取消面板操作
            this.ParentForm.Close();
        }

        /// <summary>
        /// 页面执行完成后触发的事件
        /// </summary>
        public event EventHandler OnPageExcuteCompleted;        
    }
}
