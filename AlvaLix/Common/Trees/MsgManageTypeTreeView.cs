/*
 * Fills the view with one of several category trees for browsing message history: SMS, call
 * records or IM scenes. Each node is a MessageManageTypeNode carrying a history type and a filter
 * value, and a matching method fills a caller-supplied ToolStrip with controls. Department and
 * colleague, friend-group and work-group trees are appended with a Tag naming the node kind. Their
 * images are taken from a temporary node of the contact's own type. A single left click toggles
 * expansion, and node images are recomputed after each expand or collapse. The tool strip controls
 * are created here without any event handlers attached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Common.Nodes;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services;
using AlvaLix.Tools;
using AlvaLix.Tools.History;
namespace AlvaLix.Common.Trees
{
    public class MsgManageTypeTreeView : TreeViewBase
    {
        public MsgManageTypeTreeView() {  }

        /// <summary>
        /// 构造短信分类树
        /// </summary>
        public void BuildSmsTree()
        {
            // Each category tree replaces whatever tree was shown before.
            Nodes.Clear();
            // SMSType.ALL acts as the no-filter choice, listed first.
            AlvaLix.Common.Nodes.MessageManageTypeNode allSMSNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(HistoryEnum.HistoryType.SMS, 
                HistoryEnum.SMSType.ALL, Resources.TEXT_TREE_NODE_CALL_ALL);
            AlvaLix.Common.Nodes.MessageManageTypeNode sendedNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(HistoryEnum.HistoryType.SMS, 
                HistoryEnum.SMSType.SMS_SEND_SUCCESS, Resources.TEXT_TREE_NODE_SMS_SEND_SUCCESS);
            AlvaLix.Common.Nodes.MessageManageTypeNode faildNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(HistoryEnum.HistoryType.SMS, 
                HistoryEnum.SMSType.SMS_SEND_FAILED, Resources.TEXT_TREE_NODE_SMS_SEND_FAILED);
            // The nodes are added flat at the root, in display order.
            Nodes.AddRange(new TreeNode[] { allSMSNode, sendedNode, faildNode });

            // 展开TreeView中的所有节点
            ExpandAll();
        }
        /// <summary>
        /// 构造短信工具条
        /// </summary>
        /// <param name="toolStrip"></param>
        public void BuildSmsToolStrip(ToolStrip toolStrip) {
            //清空Items
            toolStrip.Items.Clear();
            // Items are created in the order they are added below; the ones marked Right are laid
            // out from the right edge.
            ToolStripButton btn_BackupSMS = new ToolStripButton();
            btn_BackupSMS.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn_BackupSMS.Text = AppMessage.GetMessage(Resources.ToolStripText01);//备份信息

            ToolStripButton btn_Restore = new ToolStripButton();
            btn_Restore.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn_Restore.Text = AppMessage.GetMessage(Resources.ToolStripText02); //还原信息
            // Restore starts disabled, and nothing here enables it.
            btn_Restore.Enabled = false;
            ToolStripButton btn_Delete = new ToolStripButton();
            btn_Delete.Text = AppMessage.GetMessage(Resources.ToolStripText03) /*删除选中的项*/;
            btn_Delete.Alignment = ToolStripItemAlignment.Right;
            ToolStripTextBox txt_Search = new ToolStripTextBox();
            txt_Search.Alignment = ToolStripItemAlignment.Right;

            ToolStripComboBox cmb_KL = new ToolStripComboBox();
            //姓名
            cmb_KL.Items.Add(AppMessage.GetMessage(Resources.ToolStripText04));
            //手机号
            cmb_KL.Items.Add(AppMessage.GetMessage(Resources.ToolStripText05));
            // Index 0 selects the first entry, the name search.
            cmb_KL.SelectedIndex = 0;
            cmb_KL.Alignment = ToolStripItemAlignment.Right;
            cmb_KL.FlatStyle = FlatStyle.Standard;
            // Items aligned Right are placed from the right edge in collection order, so the
            // delete button ends up rightmost, with the search box and then the combo box to its
            // left.
            ToolStripItem[] strips = new ToolStripItem[] {btn_BackupSMS, btn_Restore,btn_Delete,
            txt_Search,cmb_KL};
            toolStrip.Items.AddRange(strips);
        }
        #region 通信记录
        /// <summary>
        /// 构造通信记录树
        /// </summary>
        public void BuildCallDataTree()
        {
            // Clears the previous category tree before the four call filters are added.
            Nodes.Clear();
            // CallType.None is used as the "all records" filter value for the VOIP category.
            AlvaLix.Common.Nodes.MessageManageTypeNode allCallDataNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(HistoryEnum.HistoryType.VOIP, CallType.None, Resources.TEXT_TREE_NODE_CALL_ALL);
            AlvaLix.Common.Nodes.MessageManageTypeNode noAnswerNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(HistoryEnum.HistoryType.VOIP, CallType.IncomingNotAnswer, Resources.TEXT_TREE_NODE_CALL_NO_ANSWER);
            AlvaLix.Common.Nodes.MessageManageTypeNode yesAnswerNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(HistoryEnum.HistoryType.VOIP, CallType.Incoming, Resources.TEXT_TREE_NODE_CALL_YES_ANSWER);
            AlvaLix.Common.Nodes.MessageManageTypeNode outgoingNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(HistoryEnum.HistoryType.VOIP, CallType.Outgoing, Resources.TEXT_TREE_NODE_CALL_DIAL);
            // Order: all calls, missed, answered, dialled.
            Nodes.AddRange(new TreeNode[] { allCallDataNode, noAnswerNode, yesAnswerNode, outgoingNode });

            // 展开TreeView中的所有节点
            ExpandAll();
        }
        /// <summary>
        /// 构造通信记录工具条
        /// </summary>
        /// <param name="toolStrip"></param>
        public void BuildCallToolStrip(ToolStrip toolStrip) {
            //清空Items
            toolStrip.Items.Clear();
            // Update, insert and delete all start disabled, and nothing here enables them.
            ToolStripButton btn_Update = new ToolStripButton();
            btn_Update.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn_Update.Text = AppMessage.GetMessage(Resources.ToolStripText06);
            btn_Update.Enabled = false;
            ToolStripButton btn_Insert = new ToolStripButton();
            btn_Insert.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn_Insert.Text = AppMessage.GetMessage(Resources.ToolStripText07);
            btn_Insert.Enabled = false;
            ToolStripButton btn_Delete = new ToolStripButton();
            btn_Delete.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn_Delete.Text = AppMessage.GetMessage(Resources.ToolStripText08);
            btn_Delete.Enabled = false;
            ToolStripComboBox cmb_SmsType = new ToolStripComboBox();
            cmb_SmsType.Items.Add(AppMessage.GetMessage(Resources.ToolStripText09));//所有记录
            cmb_SmsType.Items.Add(AppMessage.GetMessage(Resources.ToolStripText10));//已接电话
            cmb_SmsType.Items.Add(AppMessage.GetMessage(Resources.ToolStripText11));//未接电话
            cmb_SmsType.Items.Add(AppMessage.GetMessage(Resources.ToolStripText12));//呼出电话
            // Index 3 selects the fourth entry added above. With DropDownList the user can only
            // pick one of those entries, not type text.
            cmb_SmsType.SelectedIndex = 3;
            cmb_SmsType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_SmsType.Alignment = ToolStripItemAlignment.Right;
            cmb_SmsType.FlatStyle = FlatStyle.Standard;
            ToolStripTextBox txt_Search = new ToolStripTextBox();
            txt_Search.Alignment = ToolStripItemAlignment.Right;
            ToolStripButton btn_SearchLbl = new ToolStripButton();
            // Uses the same text resource as the delete button in the SMS strip.
            btn_SearchLbl.Text = AppMessage.GetMessage(Resources.ToolStripText03);
            btn_SearchLbl.Alignment = ToolStripItemAlignment.Right;

            ToolStripComboBox cmb_KL = new ToolStripComboBox();
            cmb_KL.Items.Add(AppMessage.GetMessage(Resources.ToolStripText13));//姓名
            cmb_KL.Items.Add(AppMessage.GetMessage(Resources.ToolStripText14));//手机号
            cmb_KL.SelectedIndex = 0;
            cmb_KL.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_KL.Alignment = ToolStripItemAlignment.Right;
            cmb_KL.FlatStyle = FlatStyle.Standard;
            // The first three buttons sit on the left. The four right-aligned items appear from
            // the right edge in this order: label, text box, name/number combo, call-type combo.
            ToolStripItem[] strips = new ToolStripItem[] { btn_Update, btn_Insert,btn_Delete,
            btn_SearchLbl,txt_Search,cmb_KL, cmb_SmsType
            };
            toolStrip.Items.AddRange(strips);
        }
        #endregion

        #region 聊天记录
        /// <summary>
        /// 构造IM分类树
        /// </summary>
        public void BuildIMTree()
        {
            // BeginUpdate and EndUpdate stop the view from repainting during the clear and the
            // three adds; every BeginUpdate needs a matching EndUpdate.
            BeginUpdate();
            Nodes.Clear();
            //同事
            AlvaLix.Common.Nodes.MessageManageTypeNode colleagueNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(
                HistoryEnum.HistoryType.IM, ChatScene.OneToOne, AppMessage.GetMessage(Resources.ContactType_Colleague));
            //工作圈
            AlvaLix.Common.Nodes.MessageManageTypeNode workGroupNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(
                    HistoryEnum.HistoryType.IM, ChatScene.WorkGroup, AppMessage.GetMessage(Resources.TEXT_TREE_NODE_WORKGROUP));
            //群
            AlvaLix.Common.Nodes.MessageManageTypeNode groupNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(
                HistoryEnum.HistoryType.IM, ChatScene.DepartmentGroup, AppMessage.GetMessage(Resources.TEXT_TREE_NODE_GROUP));
            // The casts show that MessageManageTypeNode derives from TreeNode.
            Nodes.Add((TreeNode)colleagueNode);
            Nodes.Add((TreeNode)workGroupNode);
            Nodes.Add((TreeNode)groupNode);
            // Unlike the SMS and call trees, the IM tree is not expanded after it is built.
            EndUpdate();
        }

        /// <summary>
        /// 构造IM工具条
        /// </summary>
        /// <param name="toolStrip"></param>
        public void BuildIMToolStrip(ToolStrip toolStrip)
        {
            //清空Items
            toolStrip.Items.Clear();

            // A label, not a button, so it only shows text.
            ToolStripLabel btn_SearchLbl = new ToolStripLabel();
            btn_SearchLbl.Text = AppMessage.GetMessage(Resources.ToolStripText15);
            btn_SearchLbl.Alignment = ToolStripItemAlignment.Right;
            ToolStripTextBox txt_Search = new ToolStripTextBox();
            txt_Search.Alignment = ToolStripItemAlignment.Right;
            ToolStripLabel btn_SelectLbl = new ToolStripLabel();
            btn_SelectLbl.Text = AppMessage.GetMessage(Resources.ToolStripText16);
            btn_SelectLbl.Alignment = ToolStripItemAlignment.Right;
            ToolStripComboBox cmb_ChatType = new ToolStripComboBox();
            cmb_ChatType.Items.Add(AppMessage.GetMessage(Resources.ToolStripText17));//所有会话
            cmb_ChatType.Items.Add(AppMessage.GetMessage(Resources.ToolStripText18));//私聊
            cmb_ChatType.Items.Add(AppMessage.GetMessage(Resources.ToolStripText19));//群聊
            // Index 0 selects the first scene entry.
            cmb_ChatType.SelectedIndex = 0;
            cmb_ChatType.Alignment = ToolStripItemAlignment.Right;
            cmb_ChatType.FlatStyle = FlatStyle.Standard;
            ToolStripComboBox cmb_KL = new ToolStripComboBox();
            // The second combo gets the same four text resources as the call-type combo in the
            // call tool strip.
            cmb_KL.Items.Add(AppMessage.GetMessage(Resources.ToolStripText09));//所有记录
            cmb_KL.Items.Add(AppMessage.GetMessage(Resources.ToolStripText10));//已接电话
            cmb_KL.Items.Add(AppMessage.GetMessage(Resources.ToolStripText11));//未接电话
            cmb_KL.Items.Add(AppMessage.GetMessage(Resources.ToolStripText12));//呼出电话
            cmb_KL.SelectedIndex = 0;
            cmb_KL.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_KL.Alignment = ToolStripItemAlignment.Right;
            cmb_KL.FlatStyle = FlatStyle.Standard;
            ToolStripButton btn_Delete = new ToolStripButton();
            btn_Delete.Text = AppMessage.GetMessage(Resources.ToolStripText03)/*"删除选中的"*/;
            btn_Delete.Alignment = ToolStripItemAlignment.Right;
            // Every item except the delete button's position is right-aligned, so these are placed
            // from the right edge in this order.
            ToolStripItem[] strips = new ToolStripItem[] { btn_Delete, 
            txt_Search,btn_SelectLbl,cmb_KL,cmb_ChatType,btn_SearchLbl};
            toolStrip.Items.AddRange(strips);
        }
        #endregion
        /// <summary>
        /// 构建部门和员工树结构
        /// </summary>
        /// <param name="departments">存放部门的列表</param>
        public void BuildDepartmentAndEmpTree(IEnumerable<IDepartment> departments,
            HistoryEnum.HistoryType nodeType)
        {
            // Nodes are appended to the existing root collection without clearing it, so a caller
            // that wants a fresh tree must clear it first.
            AlvaLix.Common.Nodes.MessageManageTypeNode deptNode;
            foreach (IDepartment dept in departments)
            {
                // The filter value for a department node is its bare JID.
                deptNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(nodeType, dept.Jid.Bare, dept.Name);
                deptNode.Tag = HistoryEnum.IMType.DEPARTMENT;
                // The department node serves as its own image source.
                SetNodeImage(deptNode, deptNode);
                this.Nodes.Add(deptNode);

                // 递归地构造部门树
                RecursiveDeptmentTree(deptNode, dept, nodeType);
                
                // Only top-level departments are expanded; subdepartments keep their default
                // collapsed state.
                deptNode.Expand();
            }
        }

        /// <summary>
        /// 递归构造部门八员工树的方法
        /// </summary>
        /// <param name="department"></param>
        private void RecursiveDeptmentTree(AlvaLix.Common.Nodes.MessageManageTypeNode parentNode, IDepartment department,
            HistoryEnum.HistoryType nodeType)
        {
            // Guards the recursion entry, although every caller shown passes a node it has just
            // created.
            if (parentNode == null)
            {
                return;
            }
            // A department's colleagues are added before its subdepartments, so staff appear above
            // child departments under each parent.
            BuildColleagues(parentNode, department, nodeType);

            // 添加子部门的节点
            AlvaLix.Common.Nodes.MessageManageTypeNode childNode;
            foreach (IDepartment dept in department.Children)
            {
                // Same construction as a top-level department: filter value is the bare JID, Tag
                // is DEPARTMENT.
                childNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(nodeType, dept.Jid.Bare, dept.Name);
                SetNodeImage(childNode, childNode);
                childNode.Tag = HistoryEnum.IMType.DEPARTMENT;
                parentNode.Nodes.Add(childNode);
                // Depth-first; the recursion ends at departments whose Children collection is
                // empty.
                RecursiveDeptmentTree(childNode, dept, nodeType);
            }
        }

        private void BuildColleagues(AlvaLix.Common.Nodes.MessageManageTypeNode parentNode, IDepartment department,
            HistoryEnum.HistoryType nodeType) 
        {
            // A department without access gets no colleague nodes, but its subdepartments are
            // still added by the caller.
            if (department.AllowAccess)
            {
                AlvaLix.Common.Nodes.MessageManageTypeNode employeeNode;
                ColleagueNode colleagueNode;
                foreach (IColleague emp in department.Colleagues)
                {
                    // Compares only the user part of the JIDs, so the signed-in user is left out
                    // of their own contact list whatever their bare JID's domain.
                    if (emp.Chatter.Jid.User.Equals(ManagerFacade.SessionManager.Myself.Jid.User))
                    {
                        continue;
                    }
                    employeeNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(nodeType, emp.Chatter.Jid.Bare, emp.Name);
                    // A ColleagueNode is built only so that GetImageIndex can pick an image for a
                    // colleague; that image is copied onto the history node, and the ColleagueNode
                    // is never added to the tree.
                    colleagueNode = new ColleagueNode(emp);
                    SetNodeImage(colleagueNode, employeeNode);
                    // Colleague nodes are tagged EMPLOYEE, the same tag friend nodes get.
                    employeeNode.Tag = HistoryEnum.IMType.EMPLOYEE;
                    parentNode.Nodes.Add(employeeNode);
                }
            }
        }

        /// <summary>
        /// 目前客户不分层次（在UI端看来）
        /// </summary>
        ///<param name="nodeType"></param> 
        public void BuildFriendTree( HistoryEnum.HistoryType nodeType)
        {
            // Friend groups become root nodes directly, with no enclosing category node, and
            // existing root nodes are kept.
            IEnumerable<IFriendGroup> friendGroups = FriendGroup.All.Values;
            AlvaLix.Common.Nodes.MessageManageTypeNode friendGroupNode;
            IList<IFriend> friends;
            AlvaLix.Common.Nodes.MessageManageTypeNode friendNode;
            FriendNode friendNodeInNodeType;

            foreach (IFriendGroup fg in friendGroups)
            {
                // A group node has filter value 0 rather than a JID, so only its friend children
                // carry a contact filter.
                friendGroupNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(nodeType, 0, fg.Name);
                friendGroupNode.Tag = HistoryEnum.IMType.FRIENDGROUP;
                SetNodeImage(friendGroupNode, friendGroupNode);
                this.Nodes.Add(friendGroupNode);
                friends = fg.Friends;
                foreach (IFriend friend in friends)
                {
                    friendNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(nodeType, friend.Chatter.Jid.Bare, friend.Name);
                    friendNodeInNodeType = new FriendNode(friend);
                    // The same image trick as for colleagues: a FriendNode exists only to choose
                    // the image.
                    SetNodeImage(friendNodeInNodeType, friendNode);
                    // Friends carry the EMPLOYEE tag, so Tag alone does not tell friends from
                    // colleagues.
                    friendNode.Tag = HistoryEnum.IMType.EMPLOYEE;
                    friendGroupNode.Nodes.Add(friendNode);
                }
            }
        }

        /// <summary>
        /// 构造工作圈树
        /// </summary>
        ///<param name="nodeType"></param> 
        public void BuildWorkGroupTree(HistoryEnum.HistoryType nodeType)
        {
            // One root node with filter value HistoryEnum.NONE groups every work group.
            AlvaLix.Common.Nodes.MessageManageTypeNode sessionNode = new AlvaLix.Common.Nodes.MessageManageTypeNode(nodeType, HistoryEnum.NONE, AppMessage.GetMessage(Resources.NodeTitle03));
            sessionNode.Tag = HistoryEnum.IMType.WORKGROUPROOT;
            SetNodeImage(sessionNode, sessionNode);
            IDictionary<string, IWorkGroup> workGroupDictionary = WorkGroup.All;
            IEnumerable<IWorkGroup> conversations = workGroupDictionary.Values;
            AlvaLix.Common.Nodes.MessageManageTypeNode sessionNodes;
            WorkGroupNode sessionNodeInNodeType;
            // Each work group becomes a child of that root, filtered by its bare JID; its image is
            // chosen by a temporary WorkGroupNode.
            foreach (IWorkGroup session in conversations)
            {

                sessionNodes = new AlvaLix.Common.Nodes.MessageManageTypeNode(nodeType, session.Jid.Bare, session.Name);
                sessionNodeInNodeType = new WorkGroupNode(session);
                SetNodeImage(sessionNodeInNodeType, sessionNodes);
                sessionNodes.Tag = HistoryEnum.IMType.WORKGROUP;
                sessionNode.Nodes.Add(sessionNodes);
            }
            // The root is added only after its children exist, and it is added even when there are
            // no work groups.
            Nodes.Add(sessionNode);
        }

        #region Handle Events

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            // The expanded node serves as its own image source, so its image is re-evaluated
            // whenever its state changes.
            this.SetNodeImage(e.Node, e.Node);
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            this.SetNodeImage(e.Node, e.Node);
        }

        /// <summary>
        /// The image is chosen from the first node and applied to the second. A negative index
        /// leaves the second node's current image unchanged.
        /// </summary>
        private void SetNodeImage(TreeNode nodeType, TreeNode orientNode)
        {
            int index = GetImageIndex(nodeType);
            if (index >= 0)
            {
                orientNode.ImageIndex = index;
                orientNode.SelectedImageIndex = index;
            }
        }

        #endregion

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            /*设计实现是：单击左键就直接展开，单击右键负责处理ContextMenu
             * 因此直接把单击左键的事件拿出来处理。
             */
            base.OnNodeMouseClick(e);
            // Toggles only on a single left click on a node with children. Double clicks and right
            // clicks are left to the base handling, which runs first.
            if (e.Button == MouseButtons.Left && e.Clicks == 1 &&
                e.Node.Nodes != null && e.Node.Nodes.Count > 0)
            {

                if (e.Node.IsExpanded)
                {
                    e.Node.Collapse();
                }
                else
                {
                    e.Node.Expand();
                }
            }
        }

    }
}
