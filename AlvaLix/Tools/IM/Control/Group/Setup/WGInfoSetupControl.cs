/*
 * Edits a work group's name, introduction and announcement on one setup page. The constructor
 * builds three labeled text rows. OnLoad fills them from the work group after the base OnLoad has
 * set canDo, and SetControlStatus makes them read-only when canDo is false. Excute reads the texts
 * on the UI thread and rejects an empty name. It then either creates a new work group under a
 * fresh room address or writes the texts back onto the existing one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using agsXMPP;
using AlvaLix.Entities;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;

namespace AlvaLix.Tools.IM.Control.Group.Setup
{
    /// <summary>
    /// 工作组资料：名称、介绍、公告。向导中执行时新建工作组（房间地址唯一），
    /// 设置窗体中执行时改写工作组，由设置窗体把改动发给服务器
    /// </summary>
    [ToolboxItem(false)]
    public class WGInfoSetupControl : WGSetupPageBase
    {
        private readonly TextBox txtName = new TextBox();
        private readonly TextBox txtIntroduction = new TextBox();
        private readonly TextBox txtAnnouncement = new TextBox();

        public WGInfoSetupControl()
        {
            InitControls();
        }

        public WGInfoSetupControl(IWorkGroup workGroup, string title)
            : base(workGroup, title)
        {
            InitControls();
        }

        private void InitControls()
        {
            // Rows sit at fixed tops inside this 320-high page: name at 44 and 22 high,
            // introduction at 76 and 90 high (ending at 166), and announcement at 176 (ending at
            // 266).
            Size = new System.Drawing.Size(342, 320);
            AddRow("名称：", txtName, 44, 22);
            AddRow("介绍：", txtIntroduction, 76, 90);
            AddRow("公告：", txtAnnouncement, 176, 90);
            txtName.MaxLength = 50;
        }

        private void AddRow(string text, TextBox box, int top, int height)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(8, top + 3, 50, 16);
            // Only rows taller than 22 become multiline, so the name box stays on one line while
            // the two 90-high boxes wrap.
            box.Multiline = height > 22;
            box.SetBounds(60, top, 270, height);
            box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Any edit marks the page changed; setting Text also fires TextChanged, which is why
            // OnLoad resets IsChanged after filling in the values.
            box.TextChanged += delegate { IsChanged = true; };
            Controls.Add(label);
            Controls.Add(box);
        }

        public override string Subject
        {
            get { return "工作组资料"; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (workGroup != null)
            {
                txtName.Text = workGroup.Name;
                txtIntroduction.Text = workGroup.Introduction;
                txtAnnouncement.Text = workGroup.Announcement;
                IsChanged = false;
            }
        }

        protected override void SetControlStatus()
        {
            txtName.ReadOnly = txtIntroduction.ReadOnly = txtAnnouncement.ReadOnly = !canDo;
        }

        /// <summary>
        /// 名称不能为空。设置窗体在后台线程中执行各页，所以文字在界面线程上读取
        /// </summary>
        public override bool Excute(ref string errorMsg)
        {
            string[] values = (string[])Invoke(new Func<string[]>(() => new string[] { txtName.Text.Trim(), txtIntroduction.Text, txtAnnouncement.Text }));
            if (values[0].Length == 0)
            {
                errorMsg = string.Format(Resources.MSG151, "工作组名称");
                return false;
            }
            if (workGroup == null)
            {
                // A new work group gets a GUID in N format (32 hex digits, no dashes) as its room
                // name on the work group service, so each group created here has its own address.
                Jid jid = new Jid(Guid.NewGuid().ToString("N"), ManagerFacade.SessionManager.WorkGroupService, null);
                workGroup = ManagerFacade.WorkGroupManager.Create(jid, ManagerFacade.SessionManager.Myself.Jid, values[0], values[2], values[1], false);
            }
            else if (canDo)
            {
                workGroup.Name = values[0];
                workGroup.Introduction = values[1];
                workGroup.Announcement = values[2];
            }
            return true;
        }
    }
}
