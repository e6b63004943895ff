/*
 * Shows SMS log records in a paged list view, filtered by send result, receiver, date range and
 * keyword, and lets the user delete, forward or open each record. The five-argument BindDataToList
 * stores every filter in fields and asks the SMS log DAO for a pager. The parameterless overload
 * then fills the page controls and list from that pager. The shorter overloads reuse the stored
 * filters, so changing only the type or the receiver keeps the other criteria. Paging, deletion
 * and rebinding all work through the same pagerManager, so a query must run before any of them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using AlvaLix.Common;
using AlvaLix.ControlLib.Tools.History;
using AlvaLix.Daos;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource;
using AlvaLix.Entities;
using AlvaLix.Skin;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Resource.Properties;
using AlvaLix.Tools.SMS;

namespace AlvaLix.Tools.History
{
    /// <summary>
    /// 短信管理控件
    /// </summary>
    public class SmsManageControl : UserControl
    {
        /// <summary>
        /// 短信日志管理器
        /// </summary>
        private ISmsLogManager smsLogManager = LogManagerFacade.SmsLogManager;

        /// <summary>
        /// 页管理器
        /// </summary>
        private IPagerManager<SmsLog> pagerManager;

        /// <summary>
        /// 当前要显示的短信类型
        /// </summary>
        private HistoryEnum.SMSType currentType;

        /// <summary>当前联系人</summary>
        private string currentReceiver = string.Empty;
        /// <summary>开始日期</summary>
        private string currentStartDate = string.Empty;
        /// <summary>结束日期</summary>
        private string currentEndDate = string.Empty;
        /// <summary>查找关键字</summary>
        private string currentFindText = string.Empty;

        /// <summary>
        /// 短信管理控件实例
        /// </summary>
        private static SmsManageControl instance;

        private IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsm_newSms;
        private ToolStripMenuItem tsm_delSms;
        private Panel panel3;
        private FlipPageControl flipPageControl1;
        private Panel panel1;
        /// <summary>
        /// Each item's Tag holds its ISmsLog, which the delete, forward and double-click handlers
        /// read back.
        /// </summary>
        private ListViewBase lvSms;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private AlvaLix.Skin.ButtonBase btn_del;
        private AlvaLix.Skin.ButtonBase btn_forwardSend;
        private ToolStripMenuItem tsm_forwardSms;
        private ImageList imageList1;

        /// <summary>
        /// 获取短信管理控件实例
        /// </summary>
        public static SmsManageControl Instance
        {
            get
            {
                // A disposed control cannot be shown again, so a disposed instance is replaced
                // just like a missing one.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new SmsManageControl();
                }
                return instance;
            }
        }

        /// <summary>
        /// 短信管理器构造函数
        /// </summary>
        public SmsManageControl()
        {
            InitializeComponent();
            ComponentResourceManager CommonResources = new ComponentResourceManager(this.GetType());
            // Applies the current language to the context menu, using the resources tied to this
            // control's type.
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, this.contextMenuStrip1, CommonResources);

            // Column 1 holds the send time, so sorting compares it as a DateTime rather than as
            // text.
            this.lvSms.SetItemCompareType(1, CompareType.DateTime);
        }
       
        /// <summary>
        /// 数据绑定到数据列
        /// </summary>
        /// <param name="type">要显示的数据类型</param>
        public void BindDataToList(HistoryEnum.SMSType type)
        {
            // Keeps the stored receiver, dates and keyword, so switching the type does not clear
            // an active search.
            BindDataToList(type, currentReceiver, currentStartDate, currentEndDate, currentFindText);
        }

        /// <summary>
        /// 数据绑定到数据列{联系人查询}
        /// </summary>
        /// <param name="receiver">要查询的联系人</param>
        public void BindDataToList(string receiver)
        {
            // Keeps the stored type and the other filters and changes only the receiver.
            BindDataToList(currentType, receiver, currentStartDate, currentEndDate, currentFindText);
        }

        /// <summary>
        /// 数据绑定到数据列
        /// </summary>
        /// <param name="type">要显示的数据类型</param>
        public void BindDataToList(HistoryEnum.SMSType type, string receiver, string startDate, string endDate, string findText)
        {
            // The filters are stored before the query, so the shorter overloads can repeat this
            // search later with one value changed.
            currentType = type;
            currentReceiver = receiver;
            currentStartDate = startDate;
            currentEndDate = endDate;
            currentFindText = findText;
            bool? isSuccess = null;
            // Maps the type to the DAO's success flag: SMS_SEND_SUCCESS gives true,
            // SMS_SEND_FAILED gives false, and any other type passes null.
            if (currentType == HistoryEnum.SMSType.SMS_SEND_SUCCESS)
            {
                isSuccess = true;
            }
            else if (currentType == HistoryEnum.SMSType.SMS_SEND_FAILED)
            {
                isSuccess = false;
            }
            else
            {
                isSuccess = null;
            }
            //获取短信日志数据
            pagerManager = smsLogManager.Dao.GetPager(isSuccess, receiver, startDate, endDate, findText);
            BindDataToList();
        }

        /// <summary>
        /// 数据绑定到数据记
        /// </summary>
        public void BindDataToList()
        {
            // pagerManager starts null, so this overload must follow at least one call of the
            // five-argument overload, or reading Pager throws NullReferenceException.
            SetPagerInfo(pagerManager.Pager);
            BindDataToList(pagerManager.GetList());
            // The rebuilt list has no selection, so the buttons that need one are turned off until
            // lvSms_MouseUp sees a selection again.
            this.btn_del.Enabled = false;
            this.btn_forwardSend.Enabled = false;
        }

        private void BindDataToList(ICollection<SmsLog> smsLogs)
        {
            this.lvSms.Items.Clear();
            // A null collection leaves the list empty rather than failing.
            if (smsLogs == null) return;
            string[] subItems = new string[5];
            foreach (ISmsLog smsLog in smsLogs)
            {
                // Only the first three slots are filled, one for each of the three columns:
                // receiver, time and content.
                subItems[0] = smsLog.Receivers;
                subItems[1] = smsLog.LogTime.ToString();
                subItems[2] = smsLog.MessageContent;
                ListViewItem item = new ListViewItem(subItems);
                item.Tag = smsLog;
                this.lvSms.Items.Add(item);
            }
        }

        private void SetPagerInfo(Pager pager)
        {
            // PageSize is given the current page number and PageSizeInfo the total page count. For
            // example, page 2 of 5 enables all four buttons, while page 1 of 1 disables all four.
            if (pager == null) return;
            flipPageControl1.PageSize = pager.CurrentPage;
            flipPageControl1.PageSizeInfo = pager.TotalPages.ToString();
            if (pager.CurrentPage <= 1)
            {
                flipPageControl1.FirstPageEnable = false;
                flipPageControl1.BackPageEnable = false;
            }
            else
            {
                flipPageControl1.FirstPageEnable = true;
                flipPageControl1.BackPageEnable = true;
            }

            if (pager.CurrentPage == pager.TotalPages)
            {
                flipPageControl1.NextPageEnable = false;
                flipPageControl1.LastPageEnable = false;
            }
            else
            {
                flipPageControl1.NextPageEnable = true;
                flipPageControl1.LastPageEnable = true;
            }
        }


        private void lvSms_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.lvSms.SelectedItems.Count > 0)
            {
                this.btn_del.Enabled = true;
                this.btn_forwardSend.Enabled = true;
                if (e.Button == MouseButtons.Right)
                {
                    // Items 1 and 2 are the delete and forward menu entries, in the order
                    // InitializeComponent adds them. They are only enabled on a right-click, so a
                    // left-click with a selection leaves them as they were.
                    this.contextMenuStrip1.Items[1].Enabled = true;
                    this.contextMenuStrip1.Items[2].Enabled = true;
                }
            }
            else
            {
                this.contextMenuStrip1.Items[1].Enabled = false;
                this.contextMenuStrip1.Items[2].Enabled = false;
                this.btn_del.Enabled = false;
                this.btn_forwardSend.Enabled = false;
            }
        }

        private void SmsManageControl_Click(object sender, EventArgs e)
        {
            // Wired to the "new SMS" menu item. It shows the shared SMS form and restores it if it
            // was minimized.
            SMSForm mySMS = SMSForm.Instance;
            mySMS.Show();
            mySMS.WindowState = FormWindowState.Normal;
        }

        private void tsm_delSms_Click(object sender, EventArgs e)
        {
            if (this.lvSms.SelectedItems.Count > 0)
            {
                // Only an explicit No cancels. Any other dialog result goes on to delete.
                DialogResult dr = MessageBoxHelper.Confirm(this.ParentForm, AppMessage.GetMessage(Resources.MSG048));
                if (dr == DialogResult.No) return;
                foreach (ListViewItem liItem in this.lvSms.SelectedItems)
                {
                    ISmsLog smsLog = liItem.Tag as ISmsLog;
                    ((ILocalEntityManager<SmsLog, SmsLogDao>)LogManagerFacade.SmsLogManager).Remove(smsLog.Id);
                    liItem.Remove();
                }
                // Refreshes the page controls and list from pagerManager, and this also disables
                // the delete and forward buttons again.
                BindDataToList();
            }
        }

        private void tsm_forwardSms_Click(object sender, EventArgs e)
        {
            if (this.lvSms.SelectedItems.Count > 0)
            {
                // Only the first selected message is forwarded, even when several rows are
                // selected.
                ISmsLog smsLog = this.lvSms.SelectedItems[0].Tag as ISmsLog;
                if (smsLog == null) return;
                SMSForm.Instance.SetSmsContent = smsLog.MessageContent;
                // An SMS form that is already open is restored and brought to the front with the
                // new content, instead of being opened a second time.
                if (SMSForm.Instance.Visible)
                {
                    SMSForm.Instance.WindowState = FormWindowState.Normal;
                    SMSForm.Instance.Activate();
                    return;
                }
                // The form opens modally. When it closes, Instance_FormClosed releases the shared
                // SMS form so the next forward starts with a new one.
                SMSForm.Instance.FormClosed += Instance_FormClosed;
                SMSForm.Instance.ShowDialog();
            }
        }

        void Instance_FormClosed(object sender, FormClosedEventArgs e)
        {
            SMSForm.DeleteInstance();
        }

        private void tsb_fristPage_Click(object sender, EventArgs e)
        {
            // Each page handler moves the pager and then rebinds. The null check skips paging
            // while no query has run yet.
            if (this.pagerManager != null)
            {
                this.pagerManager.Pager.First();
                BindDataToList();
            }
        }

        private void tsb_backPage_Click(object sender, EventArgs e)
        {
            if (this.pagerManager != null)
            {
                this.pagerManager.Pager.Previous();
                BindDataToList();
            }
        }

        private void tab_nextPage_Click(object sender, EventArgs e)
        {
            if (this.pagerManager != null)
            {
                this.pagerManager.Pager.Next();
                BindDataToList();
            }
        }

        private void tab_lastPage_Click(object sender, EventArgs e)
        {
            if (this.pagerManager != null)
            {
                this.pagerManager.Pager.Last();
                BindDataToList();
            }
        }

        /// <summary>
        /// 列表选项双击
        /// </summary>
        private void lvSms_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.lvSms.SelectedItems.Count <= 0) return;
            // Opens the first selected message in the detail control and places that control into
            // the message management form's panel.
            ISmsLog smsLog = lvSms.SelectedItems[0].Tag as ISmsLog;
            SmsDetailControl.Instance.AddSmsToDetail(smsLog);
            MessageManageForm.Instance.BuildControlToPanel(SmsDetailControl.Instance);
        }

        /// <summary>
        /// 加载控件时处理
        /// </summary>
        private void SmsManageControl_Load(object sender, EventArgs e)
        {
            // Splits the width evenly across the columns using integer division. For example, 576
            // / 3 gives 192 pixels for each column.
            int width = this.Width / this.lvSms.Columns.Count;
            for (int i = 0; i < this.lvSms.Columns.Count; i++)
            {
                this.lvSms.Columns[i].Width = width;
            }
        }

        /// <summary>
        /// 窗体大小改变时处理
        /// </summary>
        private void SmsManageControl_Resize(object sender, EventArgs e)
        {
            int size = this.lvSms.Columns.Count;
            // Gives the last column whatever width remains, assuming each earlier column is as
            // wide as column 0. For example, 576 − 2 × 192 − 2 = 190.
            this.lvSms.Columns[size - 1].Width = this.Width - (size - 1) * this.lvSms.Columns[0].Width - 2;
        }

        /// <summary>
        /// 释放该类的一个实例
        /// </summary>
        public static void DeleteInstance()
        {
            // Disposes the shared instance and clears the field, so the next Instance call builds
            // a new control.
            if (instance != null)
            {
                instance.Dispose();
                instance = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel holds the delete and forward buttons, a bottom panel
        /// holds the page control, and the list fills the space between them. The buttons and the
        /// context menu items share the same click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.tsm_newSms = new ToolStripMenuItem();
            this.tsm_delSms = new ToolStripMenuItem();
            this.tsm_forwardSms = new ToolStripMenuItem();
            this.panel3 = new Panel();
            this.flipPageControl1 = new FlipPageControl();
            this.panel1 = new Panel();
            this.btn_forwardSend = new AlvaLix.Skin.ButtonBase();
            this.btn_del = new AlvaLix.Skin.ButtonBase();
            this.lvSms = new ListViewBase();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsm_newSms,
            this.tsm_delSms,
            this.tsm_forwardSms});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(143, 70);
            // 
            // tsm_newSms
            // 
            this.tsm_newSms.Name = "tsm_newSms";
            this.tsm_newSms.Size = new Size(142, 22);
            this.tsm_newSms.Text = "新建短信(&N)";
            this.tsm_newSms.Click += new EventHandler(this.SmsManageControl_Click);
            // 
            // tsm_delSms
            // 
            this.tsm_delSms.Name = "tsm_delSms";
            this.tsm_delSms.Size = new Size(142, 22);
            this.tsm_delSms.Text = "删除短信(&D)";
            this.tsm_delSms.Click += new EventHandler(this.tsm_delSms_Click);
            // 
            // tsm_forwardSms
            // 
            this.tsm_forwardSms.Name = "tsm_forwardSms";
            this.tsm_forwardSms.Size = new Size(142, 22);
            this.tsm_forwardSms.Text = "转发短信(&F)";
            this.tsm_forwardSms.Click += new EventHandler(this.tsm_forwardSms_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.flipPageControl1);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 437);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(576, 27);
            this.panel3.TabIndex = 17;
            // 
            // flipPageControl1
            // 
            this.flipPageControl1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.flipPageControl1.BackPageEnable = true;
            this.flipPageControl1.FirstPageEnable = true;
            this.flipPageControl1.LastPageEnable = true;
            this.flipPageControl1.Location = new Point(366, 1);
            this.flipPageControl1.Name = "flipPageControl1";
            this.flipPageControl1.NextPageEnable = true;
            this.flipPageControl1.PageSize = 1;
            this.flipPageControl1.PageSizeInfo = "1";
            this.flipPageControl1.Size = new Size(205, 23);
            this.flipPageControl1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_forwardSend);
            this.panel1.Controls.Add(this.btn_del);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(576, 30);
            this.panel1.TabIndex = 19;
            // 
            // btn_forwardSend
            // 
            this.btn_forwardSend.BackColor = Color.Transparent;
            this.btn_forwardSend.Enabled = false;
            this.btn_forwardSend.Location = new Point(97, 1);
            this.btn_forwardSend.Name = "btn_forwardSend";
            this.btn_forwardSend.Size = new Size(87, 27);
            this.btn_forwardSend.TabIndex = 48;
            this.btn_forwardSend.Text = "转发";
            this.btn_forwardSend.UseVisualStyleBackColor = false;
            this.btn_forwardSend.Click += new EventHandler(this.tsm_forwardSms_Click);
            // 
            // btn_del
            // 
            this.btn_del.BackColor = Color.Transparent;
            this.btn_del.Enabled = false;
            this.btn_del.Location = new Point(6, 1);
            this.btn_del.Name = "btn_del";
            this.btn_del.Size = new Size(87, 27);
            this.btn_del.TabIndex = 47;
            this.btn_del.Text = "删除";
            this.btn_del.UseVisualStyleBackColor = false;
            this.btn_del.Click += new EventHandler(this.tsm_delSms_Click);
            // 
            // lvSms
            // 
            this.lvSms.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvSms.ContextMenuStrip = this.contextMenuStrip1;
            this.lvSms.Dock = DockStyle.Fill;
            this.lvSms.FullRowSelect = true;
            this.lvSms.Location = new Point(0, 30);
            this.lvSms.Name = "lvSms";
            this.lvSms.OwnerDraw = true;
            this.lvSms.RowBackColor2 = Color.FromArgb(241, 246, 250);
            this.lvSms.SelectedColor = Color.FromArgb(60, 148, 212);
            this.lvSms.Size = new Size(576, 407);
            this.lvSms.SmallImageList = this.imageList1;
            this.lvSms.TabIndex = 20;
            this.lvSms.UseCompatibleStateImageBehavior = false;
            this.lvSms.View = View.Details;
            this.lvSms.MouseDoubleClick += new MouseEventHandler(this.lvSms_MouseDoubleClick);
            this.lvSms.MouseUp += new MouseEventHandler(this.lvSms_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "接收人";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "发送时间";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "短信内容";
            this.columnHeader3.Width = 300;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(16, 20);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // SmsManageControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvSms);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Name = "SmsManageControl";
            this.Size = new Size(576, 464);
            this.Load += new EventHandler(this.SmsManageControl_Load);
            this.Resize += new EventHandler(this.SmsManageControl_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
