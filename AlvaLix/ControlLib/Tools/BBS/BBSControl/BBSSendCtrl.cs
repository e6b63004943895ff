/*
 * Lets the user write a bulletin with a title and content and send it to everyone, to chosen
 * colleagues, or to checked departments. Three radio buttons pick the receiver mode, and a shared
 * handler shows only the list that mode uses. OnLoad fills the department list from the structure
 * manager. Send checks the input, turns the chosen receivers into a comma-separated string on an
 * Electronalert and passes it to the BBS manager, clearing the form only after a successful send.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Common.Select;
using AlvaLix.ControlLib.Contact.Select;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.BBS.Impl;
using AlvaLix.Enums;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Services.Communication;
using AlvaLix.Skin;

namespace AlvaLix.ControlLib.Tools.BBS.BBSControl
{
    /// <summary>
    /// 发送公告：标题、内容，接收人为全体人员、选定的同事或选定的部门
    /// </summary>
    public class BBSSendCtrl : UserControl
    {
        private readonly TextBox txtTitle = new TextBox();
        private readonly TextBox txtContent = new TextBox();
        private readonly RadioButton rbAll = new RadioButton { Text = "全体人员", Checked = true };
        private readonly RadioButton rbColleague = new RadioButton { Text = "同事" };
        private readonly RadioButton rbDepartment = new RadioButton { Text = "部门" };
        /// <summary>
        /// Filled through FormUtil.SelectColleaguesInto; Send casts each item to IColleague, so
        /// only colleagues may be added.
        /// </summary>
        private readonly ListBox lstColleagues = new ListBox { DisplayMember = "Name" };
        /// <summary>
        /// CheckOnClick toggles a department's check with a single click; only checked departments
        /// are sent.
        /// </summary>
        private readonly CheckedListBox lstDepartments = new CheckedListBox { DisplayMember = "Name", CheckOnClick = true };

        public BBSSendCtrl()
        {
            Label lblTitle = new Label { Text = "标题：", Location = new Point(8, 11), AutoSize = true };
            txtTitle.SetBounds(60, 8, 470, 21);
            Label lblReceiver = new Label { Text = "接收人：", Location = new Point(8, 38), AutoSize = true };
            rbAll.SetBounds(60, 35, 80, 20);
            rbColleague.SetBounds(145, 35, 60, 20);
            rbDepartment.SetBounds(210, 35, 60, 20);
            Button btnSelect = new Skin.ButtonBase { Text = "选择同事...", Location = new Point(280, 33), Size = new Size(90, 23) };
            btnSelect.Click += delegate { SelectColleagues(); };
            lstColleagues.SetBounds(60, 60, 470, 80);
            // Both lists share the same bounds, and the receiver handler keeps at most one of them
            // visible.
            lstDepartments.SetBounds(60, 60, 470, 80);
            EventHandler receiverChanged = delegate
            {
                lstColleagues.Visible = btnSelect.Enabled = rbColleague.Checked;
                lstDepartments.Visible = rbDepartment.Checked;
            };
            rbAll.CheckedChanged += receiverChanged;
            rbColleague.CheckedChanged += receiverChanged;
            rbDepartment.CheckedChanged += receiverChanged;
            // Run once so the starting state matches the default "全体人员" choice: both lists hidden
            // and the select button disabled.
            receiverChanged(this, EventArgs.Empty);
            Label lblContent = new Label { Text = "内容：", Location = new Point(8, 148), AutoSize = true };
            txtContent.SetBounds(60, 146, 470, 240);
            txtContent.Multiline = true;
            txtContent.ScrollBars = ScrollBars.Vertical;
            Button btnSend = new Skin.ButtonBase { Text = "发送(&S)", Location = new Point(455, 394), Size = new Size(75, 25) };
            btnSend.Click += delegate { Send(); };
            Controls.AddRange(new Control[] { lblTitle, txtTitle, lblReceiver, rbAll, rbColleague, rbDepartment, btnSelect,
                lstColleagues, lstDepartments, lblContent, txtContent, btnSend });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                // Skipped in the designer, so the structure manager is not called there.
                AddDepartments(ManagerFacade.StructureManager.GetRootDepartments());
            }
        }

        private void AddDepartments(IEnumerable<IDepartment> departments)
        {
            foreach (IDepartment department in departments)
            {
                lstDepartments.Items.Add(department);
                // Recursion lists each department before its children, depth-first, in one flat
                // list; root A with child B and grandchild C gives A, B, C.
                AddDepartments(department.Children);
            }
        }

        private void SelectColleagues()
        {
            FormUtil.SelectColleaguesInto(lstColleagues, ParentForm);
        }

        private void Send()
        {
            if (string.IsNullOrEmpty(txtTitle.Text.Trim()))
            {
                MessageBoxHelper.ShowWarning(ParentForm, string.Format(AppMessage.GetMessage(Resources.MSG151), "标题"));
                return;
            }
            // 接收人：同事的帐号或部门编号，以逗号分隔；为空时发给全体人员
            IEnumerable<string> receivers = rbColleague.Checked ? lstColleagues.Items.Cast<IColleague>().Select(c => c.Chatter.Jid.User)
                : rbDepartment.Checked ? lstDepartments.CheckedItems.Cast<IDepartment>().Select(d => d.Id.ToString()) : new string[0];
            // With "全体人员" the receiver list is empty on purpose and this check is skipped. Any
            // other mode needs at least one colleague or checked department.
            if (!rbAll.Checked && !receivers.Any())
            {
                MessageBoxHelper.ShowWarning(ParentForm, AppMessage.GetMessage(Resources.MSG078));
                return;
            }
            Electronalert alert = new Electronalert();
            alert.Title = txtTitle.Text.Trim();
            alert.Content = txtContent.Text;
            alert.Created = ManagerFacade.SessionManager.Myself.UserName;
            alert.CreateDate = DateTime.Now;
            // Holds colleague user names or department ids joined by commas, so ids 3 and 7 give
            // "3,7"; IsDepart tells which kind the string holds.
            alert.Receiver = string.Join(",", receivers);
            alert.IsDepart = rbDepartment.Checked;
            alert.SmsToReceiverType = SMSReceiverType.None;
            try
            {
                ContactToolsFacade.BBSManager.Send(alert);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowFailure(ParentForm, ex.Message);
                // Returning here keeps the title and content so the user can try again.
                return;
            }
            txtTitle.Clear();
            txtContent.Clear();
            MessageBoxHelper.ShowInformation(ParentForm, "公告已发送！");
        }
    }
}
