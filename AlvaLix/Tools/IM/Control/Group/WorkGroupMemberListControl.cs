/*
 * Shows a work group's members as a flat tree of GroupMemberNode items for the chat window's side
 * panel. OnLoad subscribes to the member list and builds the tree. Each later list change queues a
 * full rebuild on the UI thread, and the subscription is removed when the handle is destroyed.
 * Double-clicking a member node opens a chat with that member.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.Trees;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Tools.IM.Control.Group
{
    /// <summary>
    /// 工作组成员列表；成员变化时重建，双击成员打开与他的聊天
    /// </summary>
    [ToolboxItem(false)]
    public class WorkGroupMemberListControl : WorkGroupPageBase
    {
        private readonly TreeViewBase tvMembers = new TreeViewBase();

        public WorkGroupMemberListControl()
        {
        }

        public WorkGroupMemberListControl(IWorkGroup workGroup)
            : base(workGroup)
        {
            Size = new Size(200, 360);
            tvMembers.Dock = DockStyle.Fill;
            tvMembers.BorderStyle = BorderStyle.None;
            tvMembers.ShowLines = false;
            tvMembers.ShowRootLines = false;
            tvMembers.NodeMouseDoubleClick += delegate(object sender, TreeNodeMouseClickEventArgs e)
            {
                GroupMemberNode node = e.Node as GroupMemberNode;
                if (node != null)
                {
                    ContactTools.ChatWith(node.GroupMember.Chatter);
                }
            };
            Controls.Add(tvMembers);
        }

        public override string Title
        {
            get { return AppMessage.GetMessage(Resources.TabPageMember); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (workGroup == null)
            {
                return;
            }
            workGroup.Members.ListChanged += Members_ListChanged;
            BuildTree();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (workGroup != null)
            {
                // Removing the handler here stops the member list from holding a reference to this
                // control and from calling back into a window that no longer exists.
                workGroup.Members.ListChanged -= Members_ListChanged;
            }
            base.OnHandleDestroyed(e);
        }

        private void Members_ListChanged(object sender, ListChangedEventArgs<IChatGroupMember> e)
        {
            // The change may arrive on another thread, so the rebuild is posted with BeginInvoke;
            // without a handle BeginInvoke cannot be used, so the change is skipped.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(BuildTree));
            }
        }

        private void BuildTree()
        {
            tvMembers.BeginUpdate();
            tvMembers.Nodes.Clear();
            // The tree is cleared and refilled from a ToArray snapshot, so the loop never walks
            // the live list while it changes; BeginUpdate/EndUpdate stop a redraw for every added
            // node.
            foreach (IChatGroupMember member in workGroup.Members.ToArray())
            {
                tvMembers.Nodes.Add(new GroupMemberNode(member));
            }
            tvMembers.EndUpdate();
        }
    }
}
