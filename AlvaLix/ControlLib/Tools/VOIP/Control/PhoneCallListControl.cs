/*
 * Shows one row per phone call in a scrolling panel and keeps the rows, a LineNo-keyed table and
 * the selected row in step. AddCallToList appends a row and DelCallFromList removes one and
 * renumbers the rows after it. SetLineStatusChange refreshes a row's status text. Clicking a row
 * makes its call the softphone's current call, and clicking its status image does the same and
 * then raises HangupCallEvent.
 */
using AlvaLix.Resource;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Resource.Properties;
using AlvaLix.WinFormControl.List;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public class PhoneCallListControl : UserControl
    {
        private const int LIST_HEIGHT = 20;
        private IContainer components;
        private Panel p_callList;
        /// <summary>
        /// Y offset for the next appended row, growing by LIST_HEIGHT per row added and shrinking
        /// by it per row removed.
        /// </summary>
        private int pointY;
        /// <summary>
        /// Maps each call's LineNo to its ListItemEx row.
        /// </summary>
        private Hashtable callLists;
        public HangupCallHandler HangupCallEvent;
        private readonly Color ROW_COLOR_1 = Color.White;
        private readonly Color ROW_COLOR_2 = Color.FromArgb(219, 237, 247);
        private readonly Color ROW_SELECT_COLOR = Color.Blue;
        /// <summary>
        /// Row last chosen by a click on the row or its status image, or null before any click.
        /// </summary>
        private ListItemEx last;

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
            this.p_callList = new Panel();
            this.SuspendLayout();
            // 
            // p_callList
            // 
            this.p_callList.AutoScroll = true;
            this.p_callList.Location = new Point(3, 3);
            this.p_callList.Name = "p_callList";
            this.p_callList.Size = new Size(233, 78);
            this.p_callList.TabIndex = 0;
            // 
            // PhoneCallListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.p_callList);
            this.Name = "PhoneCallListControl";
            this.Size = new Size(239, 84);
            this.ResumeLayout(false);
        }

        public Hashtable CallLists
        {
            get { return callLists; }
            set { callLists = value; }
        }

        public PhoneCallListControl()
        {
            InitializeComponent();
            callLists = new Hashtable();
        }

        /// <summary>
        /// 将通话添加到列表中
        /// </summary>
        /// <param name="call"></param>
        public void AddCallToList(OneToOneCall call)
        {
            string userDisplayStr = string.Empty;

            Image statusImg = Resources.SIP_hold2;
            string tip = AppMessage.GetMessage(Resources.CallHangup);

            if (!string.IsNullOrEmpty(call.CallObject.CallName))
            {
                userDisplayStr = call.CallObject.CallName;
            }
            else
            {
                userDisplayStr = call.CallObject.CallNo;
            }

            // The row shows the call name, or the number when the name is null or empty, next to
            // the call's status text.
            var li = new ListItemEx(userDisplayStr, call.GetStatusLengStr(), statusImg, tip);
            // The count before adding is the new row's index, so colours alternate: with 3 rows
            // already the new one takes ROW_COLOR_2.
            li.BackColor = p_callList.Controls.Count % 2 == 0 ? ROW_COLOR_1 : ROW_COLOR_2;
            li.MouseLeaveColor = li.BackColor;
            li.Dock = DockStyle.Top;
            li.Location = new Point(0, pointY);
            li.Margin = new Padding(0);
            li.SetUserTelLeft();

            pointY += LIST_HEIGHT;

            li.Tag = call;
            li.ItemClick += li_ItemClick;
            li.StatusImgClick += StatusImgClick;
            p_callList.Controls.Add(li);

            // Hashtable.Add throws ArgumentException if a row for this LineNo already exists.
            callLists.Add(call.LineNo, li);
        }

        /// <summary>
        /// 将结束的通话从列表中移除
        /// </summary>
        /// <param name="call"></param>
        public void DelCallFromList(OneToOneCall call)
        {
            if (callLists.ContainsKey(call.LineNo))
            {
                var li = callLists[call.LineNo] as ListItemEx;
                if (li != null)
                {
                    // The index is read before removal so renumbering can start at the slot that
                    // becomes free.
                    int delIndex = p_callList.Controls.IndexOf(li);
                    callLists.Remove(call.LineNo);
                    p_callList.Controls.Remove(li);
                    pointY -= LIST_HEIGHT;

                    //调整当前剩余的行
                    for (int i = delIndex; i < p_callList.Controls.Count; i++)
                    {
                        // Removing index 1 of 4 rows moves the former rows 2 and 3 to y 20 and 40,
                        // with colours ROW_COLOR_2 and ROW_COLOR_1.
                        p_callList.Controls[i].Location = new Point(0, i * LIST_HEIGHT);
                        p_callList.Controls[i].BackColor = i % 2 == 0 ? ROW_COLOR_1 : ROW_COLOR_2;
                        (p_callList.Controls[i] as ListItemEx).MouseLeaveColor = p_callList.Controls[i].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// 设置通话行状态
        /// </summary>
        /// <param name="call"></param>
        public void SetLineStatusChange(OneToOneCall call)
        {
            // Expects the call to have been added already, since a missing LineNo gives a null
            // row.
            var li = callLists[call.LineNo] as ListItemEx;
            li.UserTel = call.GetStatusLengStr();
        }

        void li_ItemClick(object sender, EventArgs e)
        {
            var li = sender as ListItemEx;

            // Clicking the row that is already selected changes nothing.
            if (li == last)
            {
                return;
            }

            if (last != null)        //设置上次选定行为普通颜色
            {
                // The previous row gets back its unselected background and font colour before the
                // selection moves.
                last.BackColor = last.MouseLeaveColor;
                last.SetTextColor(last.CustomizeFontColor);
            }
            last = li;
            SetCurrentCall();
        }

        //设置当前激活的行
        private void SetCurrentCall()
        {
            var call = last.Tag as OneToOneCall;
            // The current call is fetched from SoftPhone's own call list by LineNo, not taken from
            // the row's Tag.
            SoftPhone.Instance.CurrentCall = SoftPhone.Instance.CallList[call.LineNo] as OneToOneCall;
        }

        private void StatusImgClick(object sender, EventArgs e)
        {
            // The image's row becomes the selection without the earlier row's colours being
            // restored.
            last = sender as ListItemEx;
            SetCurrentCall();

            if (HangupCallEvent != null)
            {
                // The handler takes no arguments, so it can only act on the call that was just
                // made current.
                HangupCallEvent();
            }
        }
    }
}
