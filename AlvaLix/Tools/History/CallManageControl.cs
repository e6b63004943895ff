/*
 * Shows the call history as a paged list, with buttons and a right-click menu to delete entries,
 * redial, send an SMS, play, save or delete the recording, rename the contact and add the number
 * to the address book. A full BindDataToList call stores the filter and gets a pager manager from
 * the call-log DAO. The parameterless BindDataToList then fills the page indicator and the rows
 * from that pager. The paging buttons move the same pager and reload it, so the filter stays in
 * force. Each row's Tag holds its ICallLog, which the action handlers read, while MouseUp enables
 * buttons and menu items from the selected row's cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Daos;
using AlvaLix.Entities;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Services.Tools.VOIP;
using AlvaLix.Skin;
using AlvaLix.Util;
using AlvaLix.ControlLib;
using AlvaLix.ControlLib.Contact.Private;
using AlvaLix.ControlLib.Tools.History;

namespace AlvaLix.Tools.History
{
    /// <summary>
    /// The constructor is public, so other instances can be created directly. Only the one built by
    /// Instance is tracked and disposed by DeleteInstance.
    /// </summary>
    public class CallManageControl : UserControl
    {
        #region 字段
        /// <summary>
        /// Shared instance handed out by Instance and cleared by DeleteInstance.
        /// </summary>
        private static CallManageControl instance;
        #endregion

        #region 属性

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static CallManageControl Instance
        {
            get
            {
                // Recreated after disposal, so callers never receive a disposed control.
                if (instance == null || instance.IsDisposed)
                {
                    // Creating the control loads no data; the list stays empty until a
                    // BindDataToList overload with criteria is called.
                    instance = new CallManageControl();
                }
                return instance;
            }
        }
        #endregion

        #region 构造
        /// <summary>
        /// InitializeComponent must run first, because the localization and the column settings
        /// below use the menu and list it creates.
        /// </summary>
        public CallManageControl()
        {
            InitializeComponent();
            // The resource manager is keyed on the runtime type, so the lookup follows the actual
            // class of the control.
            ComponentResourceManager resources = new ComponentResourceManager(GetType());
            // The context menu is never added to this control's Controls collection, so its texts
            // are localized by this separate call.
            Common.LanguageManager.SetLanguage(Common.LanguageManager.CurrentLanguage, (Control)contextMenuStrip, resources);

            // Columns 2 (talk time) and 3 (talk length) compare as times when sorting. These
            // indices must follow the column order built in BindDataToList.
            lvCallLogs.SetItemCompareType(2, CompareType.Time);
            lvCallLogs.SetItemCompareType(3, CompareType.Time);

            // With Sorting at None, rows stay in the order BindDataToList adds them until a sort
            // is requested.
            lvCallLogs.Sorting = SortOrder.None;
            // The five columns already exist at this point, so SortSignIndex becomes 5 - 1 = 4,
            // the recording column.
            lvCallLogs.SortSignIndex = lvCallLogs.Columns.Count - 1;
        }
        #endregion

        #region 方法

        #region Load

        /// <summary>
        /// Null until the first BindDataToList with criteria. The paging handlers check for null;
        /// the parameterless BindDataToList does not.
        /// </summary>
        private IPagerManager<ICallLog> pagerManager;

        /// <summary>
        /// The field initializer reads the facade once, before the constructor body runs.
        /// tsm_updateCallName_Click reads the facade again rather than using this field.
        /// </summary>
        ICallLogManager callLogManager = LogManagerFacade.CallLogManager;
        /// <summary>
        /// Each filter overload replaces one criterion and reuses the others from the last full
        /// call. Before any full call, currentType holds the enum's default value.
        /// </summary>
        public void BindDataToList(CallType type)
        {
            BindDataToList(type, currentContactName, currentStartDate, currentEndDate, currentFindText);
        }

        /// <summary>
        /// This overload has its own name because a second (string) overload would clash with
        /// BindDataToList(string findText).
        /// </summary>
        public void BindDataToListByName(string contactName)
        {
            BindDataToList(currentType, contactName, currentStartDate, currentEndDate, currentFindText);
        }

        public void BindDataToList(string findText)
        {
            BindDataToList(currentType, currentContactName, currentStartDate, currentEndDate, findText);
        }

        /// <summary>
        /// Until the first full call, a single-criterion overload passes these empty strings for
        /// every criterion it does not replace.
        /// </summary>
        private string currentContactName = string.Empty;

        private string currentStartDate =string.Empty;

        private string currentEndDate = string.Empty;

        private string currentFindText = string.Empty;

        private CallType currentType;

        /// <summary>
        /// Stores every criterion so that the overloads and the paging buttons can reload with the
        /// same filter.
        /// </summary>
        public void BindDataToList(CallType type, string contactName, string startDate, string endDate, string findText)
        {
            currentType = type;
            currentContactName = contactName;
            currentStartDate = startDate;
            currentEndDate = endDate;
            currentFindText = findText;

            // Replacing pagerManager discards the old pager and its page position. The page shown
            // next is whatever the new pager reports as current.
            this.pagerManager = this.callLogManager.Dao.GetPager(type, contactName, startDate, endDate, findText);
            BindDataToList();
        }

        /// <summary>
        /// Needs pagerManager to be set, so a filtered overload must have run first.
        /// </summary>
        public void BindDataToList()
        {
            // Page info is set before the rows are replaced, so a null Pager leaves the indicator
            // unchanged while the list is still rebuilt.
            SetPagerInfo(this.pagerManager.Pager);
            BindDataToList(this.pagerManager.GetList());
        }

        private void SetPagerInfo(Pager pager)
        {
            // With no pager, the page number and the four paging button states keep their previous
            // values.
            if (pager == null) return;

            // PageSize is given the current page number and PageSizeInfo the total page count. For
            // example, page 2 of 5 shows 2 and "5".
            flipPageControl1.PageSize = pager.CurrentPage;
            flipPageControl1.PageSizeInfo = pager.TotalPages.ToString();

            // On page 1, First and Back are disabled. With a single page, First and Back are
            // disabled here and Next and Last further down.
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

            // Equality decides this case: on page 5 of 5, Next and Last are disabled, and on page
            // 4 of 5 they are enabled.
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

        /// <summary>
        /// Replaces all rows with the collection's items in enumeration order.
        /// </summary>
        private void BindDataToList(ICollection<ICallLog> callLogs)
        {
            // Cleared before the null check, so a null result still leaves the list empty.
            lvCallLogs.Items.Clear();

            if (callLogs == null) return;

            // One array serves every row. The ListViewItem constructor builds its own sub-items
            // from the strings, so overwriting the array on the next pass leaves earlier rows
            // unchanged.
            string[] subItems = new string[5];
            ListViewItem item;
            foreach (ICallLog callLog in callLogs)
            {
                // MouseUp reads column 1 for the number and column 4 for the recording, and
                // tsmDelRecord_Click clears column 4, so these positions are shared with those
                // handlers.
                subItems[0] = callLog.ContactName;
                subItems[1] = callLog.ContactPhone;
                subItems[2] = callLog.TalkTime.ToString();
                subItems[3] = CommonUtil.CountTalkTime(callLog.TalkTimeLength);
                subItems[4] = callLog.AudioFile;
                item = new ListViewItem(subItems);                
                // The handlers cast this Tag back to reach the call's Id, phone and name instead
                // of parsing cell texts.
                item.Tag = callLog;
                lvCallLogs.Items.Add(item);
            }

            // Rebinding drops the selection, so the selection-dependent buttons are switched off
            // until the next MouseUp.
            btn_del.Enabled = false;
            btn_dial.Enabled = false;
            btn_playWave.Enabled = false;
            btn_updateCallName.Enabled = false;
        }

        #endregion

        #region List Event

        private void lvCallLogs_MouseUp(object sender, MouseEventArgs e)
        {
            // Button states follow the selection only when the mouse is released over the list.
            // With several rows selected, the first selected row alone decides the menu states.
            if (lvCallLogs.SelectedItems.Count > 0)
            {
                btn_del.Enabled = true;
                btn_dial.Enabled = true;
                btn_updateCallName.Enabled = true;
                // Menu indices follow the order in InitializeComponent: 1 is send SMS, 3 to 5 are
                // the recording items, and 11 is add to address book. Separators count as items,
                // so reordering the menu breaks these lookups.
                if (StringUtils.ValidateMobileNumber(lvCallLogs.SelectedItems[0].SubItems[1].Text))
                {
                    contextMenuStrip.Items[1].Enabled = true;
                }
                else
                {
                    contextMenuStrip.Items[1].Enabled = false;
                }
                // Extension numbers cannot be saved to the address book.
                if (StringUtils.ValidateTelephoneExt(lvCallLogs.SelectedItems[0].SubItems[1].Text))
                {
                    contextMenuStrip.Items[11].Enabled = false;
                }
                else
                {
                    contextMenuStrip.Items[11].Enabled = true;
                }

                // Column 4 holds AudioFile. When it is empty, the call has no recording to play,
                // save or delete.
                if (!string.IsNullOrEmpty(lvCallLogs.SelectedItems[0].SubItems[4].Text))
                {
                    btn_playWave.Enabled = true;
                    contextMenuStrip.Items[3].Enabled = true;
                    contextMenuStrip.Items[4].Enabled = true;
                    contextMenuStrip.Items[5].Enabled = true;
                }
                else
                {
                    btn_playWave.Enabled = false;
                    contextMenuStrip.Items[3].Enabled = false;
                    contextMenuStrip.Items[4].Enabled = false;
                    contextMenuStrip.Items[5].Enabled = false;
                }

                if (e.Button == MouseButtons.Right)
                {
                    // The menu opens only on a right click with a selection, at the pointer
                    // position relative to the list.
                    contextMenuStrip.Show((Control)sender, e.X, e.Y);
                }
            }
            else
            {
                btn_del.Enabled = false;
                btn_dial.Enabled = false;
                btn_playWave.Enabled = false;
                btn_updateCallName.Enabled = false;
            }
        }

        #endregion

        #region ToolStripMenu Event 

        private void tsmDelLog_Click(object sender, EventArgs e)
        {
            // With nothing selected, the action does nothing and asks no question.
            if (lvCallLogs.SelectedItems.Count > 0)
            {


                // One confirmation covers the whole selection.
                if (DialogResult.No == MessageBoxHelper.Confirm(ParentForm, AppMessage.GetMessage(Resources.MSG048)/*"你确实要删除此次通话记录吗？"*/))
                {
                    return;
                }

                ICallLog callLog;

                foreach (ListViewItem item in lvCallLogs.SelectedItems)
                {
                    callLog = (ICallLog)item.Tag;

                    // The store is updated before the row is taken off, so if Remove throws, that
                    // row stays visible.
                    this.callLogManager.Dao.Remove(callLog.Id);

                    item.Remove();
                }
                // Reloads the current page from the store, so rows from later pages move up to
                // fill the gap.
                this.BindDataToList();
            }
        }

        private void tsmDial_Click(object sender, EventArgs e)
        {
            if (lvCallLogs.SelectedItems.Count == 0) return;

            // Only the first selected row is used, and the number comes from the stored log rather
            // than the cell text.
            ICallLog callLog = (ICallLog)lvCallLogs.SelectedItems[0].Tag;

            ContactTools.CallTo(callLog.ContactPhone);
        }

        private void tsmSendSms_Click(object sender, EventArgs e)
        {
            if (lvCallLogs.SelectedItems.Count == 0) return;

            // The send SMS menu item is enabled only for mobile numbers, but the btn_dial path
            // does not reach this handler, so only the menu leads here.
            ICallLog callLog = (ICallLog)lvCallLogs.SelectedItems[0].Tag;

            ContactTools.SMSTo(callLog.ContactPhone);
        }

        private void tsmPlayRecord_Click(object sender, EventArgs e)
        {
            if (lvCallLogs.SelectedItems.Count == 0) return;

            ICallLog callLog = (ICallLog)lvCallLogs.SelectedItems[0].Tag;

            // AudioFile is appended as a name relative to the user's "record" folder. The other
            // recording handlers build the same path.
            string record = Path.Combine(ManagerFacade.SessionManager.Myself.DirectoryPath, @"record\");
            record += callLog.AudioFile;

            // Each play request opens a new player window, shown before playback starts.
            MeadiaPlayerForm player = new MeadiaPlayerForm();
            player.Show();
            player.PlayWave(record);            
        }

        private void tsmRecordSaveAs_Click(object sender, EventArgs e)
        {
            if (lvCallLogs.SelectedItems.Count == 0) return;

            ICallLog callLog = (ICallLog)lvCallLogs.SelectedItems[0].Tag;

            string record = Path.Combine(ManagerFacade.SessionManager.Myself.DirectoryPath, @"record\");
            record += callLog.AudioFile;

            // A missing file ends the action without any message.
            if (!File.Exists(record))
            {
                return;
            }

            // The dialog opens at the root of drive C. RestoreDirectory puts the current directory
            // back when it closes, and AddExtension appends the filter's extension when the user
            // omits it.
            saveFileDialog.InitialDirectory = "c:\\";
            saveFileDialog.Title = AppMessage.GetMessage(Resources.FilterTitle02);//"保存录音文件";
            saveFileDialog.Filter = AppMessage.GetMessage(Resources.FilterMsg03);//"录音文件(*.wav)|*.wav";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.AddExtension = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Overwrites an existing file at the chosen destination.
                File.Copy(record, saveFileDialog.FileName, true);
            }
        }

        private void tsmDelRecord_Click(object sender, EventArgs e)
        {
            IVoipManager voipManager = ManagerFacade.VoipManager;

            if (lvCallLogs.SelectedItems.Count == 0) return;
            // The question comes before the selected log is read, and answering No leaves both the
            // file and the log untouched.
            if (DialogResult.No == MessageBoxHelper.Confirm(ParentForm, AppMessage.GetMessage(Resources.MSG049)/*"你确实要删除此次录音文件吗？"*/)) return;

            ICallLog callLog = (ICallLog)lvCallLogs.SelectedItems[0].Tag;

            string record = Path.Combine(ManagerFacade.SessionManager.Myself.DirectoryPath, @"record\");
            record += callLog.AudioFile;

            // The log entry is cleared even when the file is already gone, so the list stops
            // offering a recording that no longer exists.
            if (File.Exists(record))
            {
                File.Delete(record);
            }

            // Storing an empty path means MouseUp later sees an empty column 4 and disables the
            // play, save and delete recording actions for this call.
            callLogManager.UpdateCallLogForRecordPath(callLog, "");

            //修改通话记录的样式
            lvCallLogs.SelectedItems[0].SubItems[4].Text = "";
        }

        private void tsbAddContactToAddressBook_Click(object sender, EventArgs e)
        {
            if (lvCallLogs.SelectedItems.Count == 0) return;

            ICallLog callLog = (ICallLog)lvCallLogs.SelectedItems[0].Tag;

            // The form is obtained and shown first, then only its mobile or telephone field is
            // filled from this call's number.
            PrivateConatctForm contactForm = SingletonFormManager<PrivateConatctForm>.Show(null);

            // The number goes into the mobile or the telephone field, using the same mobile test
            // as MouseUp.
            if (StringUtils.ValidateMobileNumber(callLog.ContactPhone))
            {
                contactForm.SetContactMobile(callLog.ContactPhone);
            }
            else
            {
                contactForm.SetContactTelephone(callLog.ContactPhone);
            }
        }

        #endregion

        #endregion

        private void tsb_fristPage_Click(object sender, EventArgs e)
        {
            // Each paging handler moves the existing pager and reloads the page with the same
            // filter. Before any data has been bound, the click does nothing.
            if (this.pagerManager != null)
            {
                this.pagerManager.Pager.First();
                this.BindDataToList();
            }
        }

        private void tsb_backPage_Click(object sender, EventArgs e)
        {
            if (this.pagerManager != null)
            {
                // Previous and the other moves are only offered when SetPagerInfo has enabled the
                // matching button for the current page.
                this.pagerManager.Pager.Previous();
                this.BindDataToList();
            }
        }

        private void tab_nextPage_Click(object sender, EventArgs e)
        {
            if (this.pagerManager != null)
            {
                this.pagerManager.Pager.Next();
                this.BindDataToList();
            }
        }

        private void tab_lastPage_Click(object sender, EventArgs e)
        {
            if (this.pagerManager != null)
            {
                this.pagerManager.Pager.Last();
                this.BindDataToList();
            }
        }

        /// <summary>
        /// 修改通话名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsm_updateCallName_Click(object sender, EventArgs e)
        {
            // Only the first selected row is renamed.
            if (this.lvCallLogs.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lvCallLogs.SelectedItems[0];

                ICallLog callLog = item.Tag as ICallLog;

                // The dialog starts with the current contact name filled in.
                UpdateCallLogForm frm1 = new UpdateCallLogForm(callLog.ContactName);
                // Shows the dialog again until the user either cancels or enters a non-empty name.
                // After the loop, OK therefore means the name is non-empty.
                while (true)
                {
                    DialogFormManager.ShowDialog(frm1);
                    if (frm1.DialogResult != DialogResult.OK)
                    {
                        break;
                    }

                    if (String.IsNullOrEmpty(frm1.ContactName) == false)
                    {
                        break;
                    }

                    MessageBoxHelper.ShowInformation(this, AppMessage.GetMessage(Resources.MSG001)/*请输入通话名称*/);
                }
                if (frm1.DialogResult == DialogResult.OK)
                {
                    // The name is saved through both VoipManager and the call-log manager. The
                    // cell is updated last, so the list changes only after both saves return.
                    callLog.ContactName = frm1.ContactName;
                    ICallLogManager logmanager = LogManagerFacade.CallLogManager;
                    // The same callLog object, with its name already changed, is passed to both
                    // saves.
                    ManagerFacade.VoipManager.SaveCallLog(callLog);

                    logmanager.SaveCallLog(callLog);

                    // The cell is updated from the dialog, matching the name just stored in
                    // callLog.
                    item.SubItems[0].Text = frm1.ContactName;
                }
                // The same form instance is reused on every retry, so it is closed and disposed
                // only once the loop has ended.
                frm1.Close();
                frm1.Dispose();
            }
        }

        #region ----------------- 其他事件 -----------------

        //全屏后通话记录列表还是原先的大小，重绘大小
        private void CallManageControl_Load(object sender, EventArgs e)
        {
            // Splits the width evenly across the columns. For example, 637 / 5 gives 127 each.
            int width = this.Width / this.lvCallLogs.Columns.Count;
            //遍历listview各列，平均分配宽度
            for (int i = 0; i < this.lvCallLogs.Columns.Count; i++)
            {
                this.lvCallLogs.Columns[i].Width = width;
            }
           
        }

        /// <summary>
        /// Only the last column changes on resize, so extra width goes to the recording column. At
        /// 837 pixels wide, with 127 for the others: 837 - 4 * 127 - 2 = 327.
        /// </summary>
        private void CallManageControl_Resize(object sender, EventArgs e)
        {
            int count = this.lvCallLogs.Columns.Count;
            // The last column takes whatever the other columns leave, minus 2 pixels. This treats
            // every other column as having column 0's width. For example, 637 - 4 * 127 - 2 = 127.
            this.lvCallLogs.Columns[count - 1].Width = this.Width - (this.lvCallLogs.Columns.Count - 1) * this.lvCallLogs.Columns[0].Width - 2;     
        }
        #endregion

        public static void DeleteInstance()
        {
            // After this, the next read of Instance builds a fresh control.
            if(instance != null)
            {
                // Dispose runs the override below, which also disposes the components container
                // and so the context menu and image list.
                instance.Dispose();
                instance = null;
            }
        }

        #region 组件设计器生成的代码

        private IContainer components;
        private Panel panel1;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmDial;
        private ToolStripMenuItem tsmSendSms;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmPlayRecord;
        private ToolStripMenuItem tsmRecordSaveAs;
        private ToolStripMenuItem tsmDelRecord;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmDelLog;
        private SaveFileDialog saveFileDialog;
        private Panel panel2;
        /// <summary>
        /// lvCallLogs is a ListViewBase, which provides the RowBackColor2, SelectedColor,
        /// SortSignIndex and SetItemCompareType members used in this file.
        /// </summary>
        private ListViewBase lvCallLogs;
        /// <summary>
        /// columnHeader5 is added first and so is column 0, the contact name. The header numbers do
        /// not match column positions: columnHeader1 is column 1, the number, and columnHeader4 is
        /// column 4, the recording.
        /// </summary>
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        /// <summary>
        /// The pager control's four click events are wired to the paging handlers, and SetPagerInfo
        /// drives its page number, total and button states.
        /// </summary>
        private FlipPageControl flipPageControl1;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsm_addToAddressBook;
        private AlvaLix.Skin.ButtonBase btn_del;
        private AlvaLix.Skin.ButtonBase btn_dial;
        private AlvaLix.Skin.ButtonBase btn_playWave;
        private ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// The menu item and btn_updateCallName share one handler, as do the other buttons and
        /// their menu items, so each action behaves the same from either place.
        /// </summary>
        private ToolStripMenuItem tsm_updateCallName;
        private AlvaLix.Skin.ButtonBase btn_updateCallName;
        private ImageList imageList1;

        protected override void Dispose(bool disposing)
        {
            // components owns the image list and the context menu, which are not child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list is added to Controls before the two docked panels. Docking therefore lays out
        /// the top button panel and the bottom pager panel first, and the filled list takes the
        /// space between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.btn_updateCallName = new AlvaLix.Skin.ButtonBase();
            this.btn_playWave = new AlvaLix.Skin.ButtonBase();
            this.btn_dial = new AlvaLix.Skin.ButtonBase();
            this.btn_del = new AlvaLix.Skin.ButtonBase();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.saveFileDialog = new SaveFileDialog();
            this.panel2 = new Panel();
            this.lvCallLogs = new ListViewBase();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.tsmDial = new ToolStripMenuItem();
            this.tsmSendSms = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsmPlayRecord = new ToolStripMenuItem();
            this.tsmRecordSaveAs = new ToolStripMenuItem();
            this.tsmDelRecord = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.tsmDelLog = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.tsm_updateCallName = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.tsm_addToAddressBook = new ToolStripMenuItem();
            this.flipPageControl1 = new FlipPageControl();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_updateCallName);
            this.panel1.Controls.Add(this.btn_playWave);
            this.panel1.Controls.Add(this.btn_dial);
            this.panel1.Controls.Add(this.btn_del);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(637, 30);
            this.panel1.TabIndex = 7;
            // 
            // btn_updateCallName
            // 
            this.btn_updateCallName.BackColor = Color.Transparent;
            this.btn_updateCallName.Enabled = false;
            this.btn_updateCallName.Location = new Point(281, 1);
            this.btn_updateCallName.Name = "btn_updateCallName";
            this.btn_updateCallName.Size = new Size(87, 27);
            this.btn_updateCallName.TabIndex = 51;
            this.btn_updateCallName.Text = "修改姓名";
            this.btn_updateCallName.UseVisualStyleBackColor = false;
            this.btn_updateCallName.Click += new EventHandler(this.tsm_updateCallName_Click);
            // 
            // btn_playWave
            // 
            this.btn_playWave.BackColor = Color.Transparent;
            this.btn_playWave.Enabled = false;
            this.btn_playWave.Location = new Point(190, 1);
            this.btn_playWave.Name = "btn_playWave";
            this.btn_playWave.Size = new Size(87, 27);
            this.btn_playWave.TabIndex = 50;
            this.btn_playWave.Text = "播放录音";
            this.btn_playWave.UseVisualStyleBackColor = false;
            this.btn_playWave.Click += new EventHandler(this.tsmPlayRecord_Click);
            // 
            // btn_dial
            // 
            this.btn_dial.BackColor = Color.Transparent;
            this.btn_dial.Enabled = false;
            this.btn_dial.Location = new Point(99, 1);
            this.btn_dial.Name = "btn_dial";
            this.btn_dial.Size = new Size(87, 27);
            this.btn_dial.TabIndex = 49;
            this.btn_dial.Text = "重拨";
            this.btn_dial.UseVisualStyleBackColor = false;
            this.btn_dial.Click += new EventHandler(this.tsmDial_Click);
            // 
            // btn_del
            // 
            this.btn_del.BackColor = Color.Transparent;
            this.btn_del.Enabled = false;
            this.btn_del.Location = new Point(8, 1);
            this.btn_del.Name = "btn_del";
            this.btn_del.Size = new Size(87, 27);
            this.btn_del.TabIndex = 48;
            this.btn_del.Text = "删除";
            this.btn_del.UseVisualStyleBackColor = false;
            this.btn_del.Click += new EventHandler(this.tsmDelLog_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(182, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(182, 6);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.flipPageControl1);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 408);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(637, 27);
            this.panel2.TabIndex = 12;
            // 
            // lvCallLogs
            // 
            this.lvCallLogs.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvCallLogs.Dock = DockStyle.Fill;
            this.lvCallLogs.FullRowSelect = true;
            this.lvCallLogs.Location = new Point(0, 30);
            this.lvCallLogs.Name = "lvCallLogs";
            this.lvCallLogs.OwnerDraw = true;
            this.lvCallLogs.RowBackColor2 = Color.FromArgb(241, 246, 250);
            this.lvCallLogs.SelectedColor = Color.FromArgb(60, 148, 212);
            this.lvCallLogs.Size = new Size(637, 378);
            this.lvCallLogs.SmallImageList = this.imageList1;
            this.lvCallLogs.TabIndex = 13;
            this.lvCallLogs.UseCompatibleStateImageBehavior = false;
            this.lvCallLogs.View = View.Details;
            this.lvCallLogs.MouseUp += new MouseEventHandler(this.lvCallLogs_MouseUp);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "对方名称";
            this.columnHeader5.Width = 80;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "号码";
            this.columnHeader1.Width = 130;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "通话时间";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "通话时长";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "录音";
            this.columnHeader4.Width = 173;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(16, 20);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.tsmDial,
            this.tsmSendSms,
            this.toolStripSeparator3,
            this.tsmPlayRecord,
            this.tsmRecordSaveAs,
            this.tsmDelRecord,
            this.toolStripSeparator4,
            this.tsmDelLog,
            this.toolStripSeparator6,
            this.tsm_updateCallName,
            this.toolStripSeparator5,
            this.tsm_addToAddressBook});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new Size(191, 204);
            // 
            // tsmDial
            // 
            this.tsmDial.Name = "tsmDial";
            this.tsmDial.Size = new Size(190, 22);
            this.tsmDial.Text = "呼叫(&C)";
            this.tsmDial.Click += new EventHandler(this.tsmDial_Click);
            // 
            // tsmSendSms
            // 
            this.tsmSendSms.Name = "tsmSendSms";
            this.tsmSendSms.Size = new Size(190, 22);
            this.tsmSendSms.Text = "发送手机短信(&S)";
            this.tsmSendSms.Click += new EventHandler(this.tsmSendSms_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(187, 6);
            // 
            // tsmPlayRecord
            // 
            this.tsmPlayRecord.Name = "tsmPlayRecord";
            this.tsmPlayRecord.Size = new Size(190, 22);
            this.tsmPlayRecord.Text = "播放录音(&P)";
            this.tsmPlayRecord.Click += new EventHandler(this.tsmPlayRecord_Click);
            // 
            // tsmRecordSaveAs
            // 
            this.tsmRecordSaveAs.Name = "tsmRecordSaveAs";
            this.tsmRecordSaveAs.Size = new Size(190, 22);
            this.tsmRecordSaveAs.Text = "录音文件另存为...(&A)";
            this.tsmRecordSaveAs.Click += new EventHandler(this.tsmRecordSaveAs_Click);
            // 
            // tsmDelRecord
            // 
            this.tsmDelRecord.Name = "tsmDelRecord";
            this.tsmDelRecord.Size = new Size(190, 22);
            this.tsmDelRecord.Text = "删除录音(&F)";
            this.tsmDelRecord.Click += new EventHandler(this.tsmDelRecord_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(187, 6);
            // 
            // tsmDelLog
            // 
            this.tsmDelLog.Name = "tsmDelLog";
            this.tsmDelLog.Size = new Size(190, 22);
            this.tsmDelLog.Text = "删除记录(&D)";
            this.tsmDelLog.Click += new EventHandler(this.tsmDelLog_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(187, 6);
            // 
            // tsm_updateCallName
            // 
            this.tsm_updateCallName.Name = "tsm_updateCallName";
            this.tsm_updateCallName.Size = new Size(190, 22);
            this.tsm_updateCallName.Text = "修改姓名(&U)";
            this.tsm_updateCallName.Click += new EventHandler(this.tsm_updateCallName_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(187, 6);
            // 
            // tsm_addToAddressBook
            // 
            this.tsm_addToAddressBook.Name = "tsm_addToAddressBook";
            this.tsm_addToAddressBook.Size = new Size(190, 22);
            this.tsm_addToAddressBook.Text = "保存号码(&T)";
            this.tsm_addToAddressBook.Click += new EventHandler(this.tsbAddContactToAddressBook_Click);
            // 
            // flipPageControl1
            // 
            this.flipPageControl1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.flipPageControl1.BackPageEnable = true;
            this.flipPageControl1.FirstPageEnable = true;
            this.flipPageControl1.LastPageEnable = true;
            this.flipPageControl1.Location = new Point(425, 1);
            this.flipPageControl1.Name = "flipPageControl1";
            this.flipPageControl1.NextPageEnable = true;
            this.flipPageControl1.PageSize = 1;
            this.flipPageControl1.PageSizeInfo = "1";
            this.flipPageControl1.Size = new Size(204, 23);
            this.flipPageControl1.TabIndex = 5;
            this.flipPageControl1.FirstPageClick += new EventHandler(this.tsb_fristPage_Click);
            this.flipPageControl1.BackPageClick += new EventHandler(this.tsb_backPage_Click);
            this.flipPageControl1.NextPageClick += new EventHandler(this.tab_nextPage_Click);
            this.flipPageControl1.LastPageClick += new EventHandler(this.tab_lastPage_Click);
            // 
            // CallManageControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvCallLogs);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "CallManageControl";
            this.Size = new Size(637, 435);
            this.Load += new EventHandler(this.CallManageControl_Load);
            this.Resize += new EventHandler(this.CallManageControl_Resize);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
