/*
 * Shows recent VoIP calls in a three-column grid (display name, time text, call-type icon), with
 * one tab for all calls and one for missed incoming calls, each reloading rows from
 * LogManagerFacade.CallLogManager.Dao. The constructor loads nothing, so a host must call the
 * public BindDataToList, which feeds the private overload that rebuilds the rows. Each grid row
 * keeps its ICallLog in Tag, and every menu and double-click handler reads that Tag back to dial,
 * text, delete, rename or save the number. A right-click picks the row first and then shows the
 * menu, so those menu handlers act on the current selection. The back icon raises
 * PhoneCallListEvent with a BACK event so the host can leave this view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Entities.Impl;
using AlvaLix.Tools;
using AlvaLix.Services.Log;
using AlvaLix.Util;
using AlvaLix.Enums;
using AlvaLix.Common;
using AlvaLix.Tools.History;
using AlvaLix.ControlLib.Tools.History;
using AlvaLix.ControlLib.Contact.Private;
using static AlvaLix.Services.ManagerFacade;
using AlvaLix.ControlLib.Main;
using AlvaLix.Skin;
using AlvaLix.Resource.Properties;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public partial class PhoneCallLogControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing delegate for PhoneCallListEvent; pbBack_Click invokes it only when at least one
        /// handler is attached.
        /// </summary>
        private PhoneCallListHandler phoneCallListHandler;

        public event PhoneCallListHandler PhoneCallListEvent
        {
            add { phoneCallListHandler += value; }
            remove { phoneCallListHandler -= value; }
        }
        
        /// <summary>
        /// Only sets tooltip, tab captions and the initial tab state; the grid stays empty until
        /// BindDataToList() is called from outside.
        /// </summary>
        public PhoneCallLogControl()
        {
            InitializeComponent();
            toolTip1.SetToolTip(pb_back, Resources.ToolTip19);

            // These resource texts replace the captions set in InitializeComponent.
            btn_adllCallLog.Texts = Resources.Title28;
            btn_notAnswerCallLog.Texts = Resources.Title29;

            // Starts with the all-calls tab marked, matching what BindDataToList() loads.
            btn_adllCallLog.Selected = true;
        }
        /// <summary>
        /// 绑定list集合到视图。
        /// </summary>
        /// <param name="callLogs"></param>
        private void BindDataToList(List<ICallLog> callLogs)
        {
            // A null list leaves the grid exactly as it was; an empty list clears it.
            if (callLogs == null)
            {
                return;
            }
            dgv_callLogs.Rows.Clear();
            // Setting ColumnCount to 2 drops the image column added by an earlier call, so after
            // the insert below the grid always has exactly three columns: on a rebind, 3 columns
            // become 2, then 3 again.
            dgv_callLogs.ColumnCount = 2;

            DataGridViewImageColumn cdgv = new DataGridViewImageColumn();
            this.dgv_callLogs.Columns.Insert(2, cdgv);
            // The name column takes the leftover width, while time and icon size to their
            // contents.
            dgv_callLogs.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv_callLogs.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgv_callLogs.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

            //有名片取名片名 没有的话取号码 如010-66666666#66666
            for (int i = 0; i < callLogs.Count; i++)
            {
                ICallLog callLog = callLogs[i];
                Image imageTemp = null;
                string imageTempName = string.Empty;
                // Outgoing and incoming get their own icon and label; any other call type, such as
                // a missed call, only gets the callinon icon. imageTempName is never placed in the
                // row.
                if (callLog.CallType == CallType.Outgoing)
                {
                    imageTemp = Resource.Properties.Resources.callout1;
                    imageTempName = AppMessage.GetMessage(Resource.Properties.Resources.CallLogOutcoming);
                }
                else if (callLog.CallType == CallType.Incoming)
                {
                    imageTemp = Resource.Properties.Resources.callin1;
                    imageTempName = AppMessage.GetMessage(Resource.Properties.Resources.CallLogIncoming);
                }
                else
                {
                    imageTemp = Resource.Properties.Resources.callinon;
                }
                string contactNameText = string.Empty;
                string Time = getDateTimeStr(callLog.TalkTime);
                // When no separate name is stored, the name equals the number and only the number
                // is shown; otherwise the row reads name(number).
                if (callLog.ContactName.Equals(callLog.ContactPhone))
                {
                    contactNameText = callLog.ContactPhone;
                }
                else
                {
                    contactNameText = callLog.ContactName + "(" + callLog.ContactPhone + ")";
                }

                // Rows.Add returns the new row index, used to attach the ICallLog so later
                // handlers can recover it from Tag.
                int index = dgv_callLogs.Rows.Add(contactNameText, Time, imageTemp);
                dgv_callLogs.Rows[index].Tag = callLog;                
            }
        }

        /// <summary>
        /// 根据时间，返回对应的字符串
        /// </summary> 
        /// <param name="dateTime"></param>
        /// <returns></returns>
        private string getDateTimeStr(DateTime dateTime)
        {
            string dateTimeStr = string.Empty;
            // Today gives a time-of-day string; a date whose next day is today gives the MSG241
            // message; anything older gives a month-day string. For example, with today the 10th,
            // a call on the 9th plus one day is the 10th, so it takes the second branch.
            if (DateCompareTo(dateTime))
            {
                dateTimeStr = CommonUtil.builderFormatDate(dateTime, CommonUtil.DateFormat.HHSS);

            }
            else if (DateCompareTo(dateTime.AddDays(1)))
            {
                dateTimeStr = AppMessage.GetMessage(Resources.MSG241);
            }
            else
            {
                dateTimeStr = CommonUtil.builderFormatDate(dateTime, CommonUtil.DateFormat.MMDD_EN);
            }
            return dateTimeStr;
        }

        /// <summary>
        /// 与当天相比较，判断日期是否是今天。
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private bool DateCompareTo(DateTime date)
        {
            // Matches year, month and day separately against SystemTimer.Now, so the time of day
            // is ignored.
            if (date.Year == SystemTimer.Now.Year)
            {
                if (date.Month == SystemTimer.Now.Month)
                {
                    if (date.Day == SystemTimer.Now.Day)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 获取所有呼叫记录，绑定到视图中。
        /// </summary>
        public void BindDataToList()
        {
            // Loads recent calls of every type, the data behind the all-calls tab.
            ICallLogManager callLogManager = LogManagerFacade.CallLogManager;

            List<ICallLog> callLogs = callLogManager.Dao.GetRecentCallLog();
            BindDataToList(callLogs);
        }

        private void pbBack_Click(object sender, EventArgs e)
        {
            if (phoneCallListHandler != null)
            {
                // The event carries only the BACK type and a null argument.
                PhoneKeyBoardEventArgs eventArgs = new PhoneKeyBoardEventArgs();
                eventArgs.eventType = PhoneKeyBoardEventType.BACK;
                eventArgs.eventArg = null;
                //触发事件
                phoneCallListHandler(eventArgs);
            }
        }

        /// <summary>
        /// 更多呼叫记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void llb_moreCallLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //显示消息管理器界面，展现语音消息
            MessageManageForm.Instance.GetVoipMessage();
            // Asks the message manager singleton to load its VoIP messages before showing it.
            MessageManageForm.Instance.Show();
        }

        /// <summary>
        /// 全部通话
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_adllCallLog_ButtonClick(object sender, EventArgs e)
        {
            // Reloads all recent calls, then clears the Selected flag of the missed-calls tab so
            // only one tab appears chosen.
            BindDataToList();
            btn_notAnswerCallLog.Selected = false;
        }

        /// <summary>
        /// 未接来电
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_notAnswerCallLog_ButtonClick(object sender, EventArgs e)
        {
            ICallLogManager callLogManager = LogManagerFacade.CallLogManager;

            // Same load as BindDataToList() but filtered to CallType.IncomingNotAnswer.
            List<ICallLog> callLogs = callLogManager.Dao.GetRecentCallLog(CallType.IncomingNotAnswer);
            BindDataToList(callLogs);
            btn_adllCallLog.Selected = false;
        }

        /// <summary>
        /// 呼叫
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsm_dial_Click(object sender, EventArgs e)
        {

            // Acts on the first selected row; the right-click handler makes sure a row is selected
            // before this menu opens.
            ICallLog currentCallLog = dgv_callLogs.SelectedRows[0].Tag as ICallLog;

            ContactTools.CallTo(currentCallLog.ContactPhone);


        }
        /// <summary>
        /// 发送短信
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsm_sendSms_Click(object sender, EventArgs e)
        {
            ICallLog currentCallLog = dgv_callLogs.SelectedRows[0].Tag as ICallLog;

            // Builds a temporary contact from the log's name and puts the logged number in its
            // Mobile field for the SMS tool.
            IContact contact = new TempContact(currentCallLog.ContactName);
            contact.Mobile = currentCallLog.ContactPhone;

            ContactTools.SMSTo(contact);


        }

        /// <summary>
        /// 删除记录
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsm_del_Click(object sender, EventArgs e)
        {
            // Stops without deleting anything if the user answers No.
            if (MessageBoxHelper.Confirm(this.ParentForm, AppMessage.GetMessage(Resources.MSG048)) == DialogResult.No)//您确定要删除吗？
            {
                return;
            }

            // Deletes every selected row, not just the clicked one, since a right-click on a row
            // already in a multi-row selection keeps that selection.
            for (int i = 0; i < dgv_callLogs.SelectedRows.Count; i++)
            {
                ICallLog callLog = dgv_callLogs.SelectedRows[i].Tag as ICallLog;
                LogManagerFacade.CallLogManager.Dao.Remove(callLog.Id);
            }
            // Rebuilds from the full recent list through the parameterless overload, with the
            // deleted ids now gone.
            BindDataToList();
           
        }

        /// <summary>
        /// 修改名称
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsm_updateCallName_Click(object sender, EventArgs e)
        {
            if (dgv_callLogs.SelectedRows.Count > 0)
            {
                DataGridViewRow row = dgv_callLogs.SelectedRows[0];
                ICallLog callLog = row.Tag as ICallLog;

                UpdateCallLogForm updateCallLogForm = new UpdateCallLogForm(callLog.ContactName);
                // Keeps reopening the same dialog while it returns OK with an empty name, showing
                // MSG001 each time; any other result ends the loop.
                while (true)
                {
                    DialogFormManager.ShowDialog(updateCallLogForm);
                    if (updateCallLogForm.DialogResult == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(updateCallLogForm.ContactName))
                        {
                            break;
                        }
                        else
                        {
                            MessageBoxHelper.ShowInformation(this, AppMessage.GetMessage(Resources.MSG001));
                            continue;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                if (updateCallLogForm.DialogResult == DialogResult.OK)
                {
                    // The new name is written to the ICallLog and saved through both VoipManager
                    // and the call log manager.
                    callLog.ContactName = updateCallLogForm.ContactName;
                    ICallLogManager callLogManager = LogManagerFacade.CallLogManager;

                    VoipManager.SaveCallLog(callLog);
                    callLogManager.SaveCallLog(callLog);
                    // The cell gets just the new name, without the "(number)" suffix
                    // BindDataToList would add.
                    row.Cells[0].Value = updateCallLogForm.ContactName;
                }
                updateCallLogForm.Close();
                updateCallLogForm.Dispose();
            }
        }

        /// <summary>
        /// 保存联系人
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsm_addToAddressBook_Click(object sender, EventArgs e)
        {
            // Opens or brings up the single private-contact form before filling it.
            PrivateConatctForm privateConatctForm = SingletonFormManager<PrivateConatctForm>.Show();
            ICallLog callLog = dgv_callLogs.SelectedRows[0].Tag as ICallLog;
            // A number that passes the mobile check goes into the mobile field; any other number
            // goes into the telephone field.
            if (StringUtils.ValidateMobileNumber(callLog.ContactPhone))
            {
                privateConatctForm.SetContactMobile(callLog.ContactPhone);
                return;
            }
            else
            {
                privateConatctForm.SetContactTelephone(callLog.ContactPhone);
            }
        }

        private void dgv_callLogs_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Row index -1 is the header row, so right-clicks there do nothing.
                if (e.RowIndex >= 0)
                {
                    // Selection is replaced only when the clicked row isn't already selected, so
                    // right-clicking inside a multi-row selection keeps it for delete.
                    if (!this.dgv_callLogs.Rows[e.RowIndex].Selected)
                    {
                        this.dgv_callLogs.ClearSelection();
                        this.dgv_callLogs.Rows[e.RowIndex].Selected = true;
                    }

                    // CurrentCell is moved only for a single selection and a real cell; column -1
                    // is the row header.
                    if (this.dgv_callLogs.SelectedRows.Count == 1 && e.ColumnIndex != -1)
                    {
                        this.dgv_callLogs.CurrentCell = this.dgv_callLogs.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    }

                    ShowMenu(sender, new Point(e.X, e.Y));
                }
            }
        }

        private void ShowMenu(object sender, Point localtion)
        {
            // Item 1 is the send-SMS entry and item 5 is the save-number entry, by their order in
            // contextMenuStrip.Items.
            ICallLog currentCallLog = dgv_callLogs.SelectedRows[0].Tag as ICallLog;

            // SMS is offered only for numbers that pass the mobile check.
            if (StringUtils.ValidateMobileNumber(currentCallLog.ContactPhone))
            {
                this.contextMenuStrip.Items[1].Enabled = true;
            }
            else
            {
                this.contextMenuStrip.Items[1].Enabled = false;
            }

            //是分机时禁掉保存号码的功能按钮
            if (StringUtils.ValidateTelephoneExt(currentCallLog.ContactPhone))
            {
                this.contextMenuStrip.Items[5].Enabled = false;
            }
            else
            {
                this.contextMenuStrip.Items[5].Enabled = true;
            }

            // The menu opens at the screen cursor position, not at the point passed in.
            this.contextMenuStrip.Show(Cursor.Position.X, Cursor.Position.Y);
        }

        private void PhoneCallLogControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Releases mouse capture, then sends a message to the parent window's handle.
            WindowsAPI.ReleaseCapture();
            WindowsAPI.SendMessage(this.Parent.Handle, 274, 61458, 0);
        }

        private void dgv_callLogs_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Nothing happens when no row is selected; otherwise the first selected row's number
            // is dialed.
            if (dgv_callLogs.SelectedRows.Count <= 0)
            {
                return;
            }
            ICallLog currentCallLog = dgv_callLogs.SelectedRows[0].Tag as ICallLog;

            ContactTools.CallTo(currentCallLog.ContactPhone);
        }
    }
}
