/*
 * Shows the user's friends as a tree with one root group node and a child node for each visible
 * friend, and keeps it in step with the shared friend dictionary. BuildTree clears the tree,
 * creates the root from a new MyFriendGroup, adds the visible friends of every friend group under
 * it, then subscribes to Friend.All.DicChanged; Dispose unsubscribes. Change events are moved to
 * the UI thread and turned into add, remove or remove-then-add calls, which keep the root's
 * Friends list, the registered chatter nodes and the root text in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using agsXMPP;
using agsXMPP.protocol.client;

using AlvaLix.Common.MenuItems;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Forms;
using AlvaLix.Resource;
using AlvaLix.Services;
using AlvaLix.Skin;
using AlvaLix.Common.Nodes;
using AlvaLix.ControlLib;

namespace AlvaLix.Common.Trees
{
    /// <summary>
    /// 好友树形控件类
    /// </summary>
    public class FriendTreeView : ChatterTreeView, IContactsToBeSelected, ITreeViewBulider
    {
        private ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FriendTreeView()
        {
            InitializeComponent();
            // The control's own strip serves as its context menu; BuildContextMenu refills it from
            // the selected node.
            this.ContextMenuStrip = contextMenuStrip1;
        }

        #endregion

        #region IContactsToBeSelected 成员
        private BindingList<FrequentContact> frequentContactList;
        public BindingList<FrequentContact> FrequentContactList
        {
            set { this.frequentContactList = value; }
        }
        #endregion

        #region 公共字段
        private XmppClientConnection connection = ManagerFacade.SessionManager.XmppConnection;

        /// <summary>
        /// 好友组节点
        /// </summary>
        private FriendGroupNode friendGroupNode;
        #endregion
        #region 界面函数
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // FriendTreeView
            // 
            this.FullRowSelect = true;
            this.ItemHeight = 20;
            this.ShowLines = false;
            this.ShowPlusMinus = false;
            this.ShowRootLines = false;
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Does nothing for a friend that has no registered node. The node is removed from the group
        /// node it sits under.
        /// </summary>
        private void RemoveFirendNode(IFriend friend)
        {
            // A friend that AddFriendNode skipped because it was not Visible was never registered,
            // so it takes the null branch.
            ChatterNode removedNode = UnRegisterChatterNode(friend);
            if (removedNode != null)
            {
                FriendGroupNode friendGroupNode = removedNode.Parent as FriendGroupNode;
                // When this is the group's last child and the group is expanded, the group is
                // collapsed before the child goes, so an emptied group is left collapsed.
                if (friendGroupNode.Nodes.Count == 1 && friendGroupNode.IsExpanded)
                {
                    friendGroupNode.Collapse();
                }
                friendGroupNode.Nodes.Remove(removedNode);
                // The friend is also dropped from the group's own Friends list, mirroring what
                // AddFriendNode adds, and UpdateText then refreshes the group label from the new
                // state.
                friendGroupNode.FriendGroup.Friends.Remove(friend);

                friendGroupNode.UpdateText();
            }
        }
        /// <summary>
        /// 根据指定的好友组创建相应的树型节点
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        private FriendGroupNode CreateGroupNode(IFriendGroup group)
        {
            FriendGroupNode node = new FriendGroupNode(group);
            node.IsEditable = !group.IsFixed;
            return node;
        }

        /// <summary>
        /// 得到所有选中的联系人，当前好友树中最多为1个
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IContact> GetSelectedContacts()
        {
            // A tree has at most one selected node, so the result holds one contact when a friend
            // node is selected and is empty otherwise, including when a group node is selected.
            if (SelectedNode != null && SelectedNode is FriendNode)
            {
                IContact contact = (SelectedNode as FriendNode).Friend;
                return new IContact[] { contact };
            }
            return new IContact[] { };
        }
        protected override void BuildContextMenu()
        {
            // Items are cleared on every call, so a selected node that is not
            // IBindContextMenuNode, or that returns null items, leaves the menu empty.
            contextMenuStrip1.Items.Clear();
            //单击单位节点，弹出相应的上下文菜单
            if (SelectedNode is IBindContextMenuNode)
            {
                IBindContextMenuNode node = SelectedNode as IBindContextMenuNode;
                ToolStripItem[] items = node.GetMenuItems();
                if (items != null)
                {
                    contextMenuStrip1.Items.AddRange(items);
                }
            }
        }

        #endregion

        #region 公共方法
        /// <summary>
        /// 构建好友树
        /// </summary>
        public void BuildTree()
        {
            IEnumerable<IFriendGroup> groups = FriendGroup.All.Values;

            BeginUpdate();
            Nodes.Clear();

            // Every friend, whatever group it belongs to, goes under this one root node; the
            // groups from FriendGroup.All only supply the friends.
            friendGroupNode = CreateGroupNode(new MyFriendGroup());
            int imageIndex = GetImageIndex("treeNodeCollapse");
            friendGroupNode.SelectedImageIndex = imageIndex;
            friendGroupNode.ImageIndex = imageIndex;
            this.Nodes.Add(friendGroupNode);

            foreach (IFriendGroup group in groups)
            {
                IList<IFriend> friends = group.Friends;

                foreach (IFriend friend in friends)
                {
                    AddFriendNode(friend, friendGroupNode);
                }
            }
            EndUpdate();

            // The handler is attached only after friendGroupNode exists, because added friends are
            // placed under it; Dispose detaches it.
            Friend.All.DicChanged += Friend_DicChanged;
        }

        protected override void Dispose(bool disposing)
        {
            Friend.All.DicChanged -= Friend_DicChanged;
            base.Dispose(disposing);
        }

        private void Friend_DicChanged(object sender, Entities.Impl.Base.DicChangedEventArgs<string, IFriend> e)
        {
            if (this.InvokeRequired)
            {
                // Events can arrive off the UI thread; BeginInvoke queues the same handler on the
                // control's thread without waiting, and the early return keeps the off-thread pass
                // from touching the tree.
                this.BeginInvoke(new Entities.Impl.Base.DicChangedEventHandler<string, IFriend>(Friend_DicChanged), new object[] { sender, e });
                return;
            }
            IFriend friend = e.Value;
            if (e.ChangedType == ListChangedType.ItemAdded)
            {
                AddFriendNode(friend);
            }
            else if (e.ChangedType == ListChangedType.ItemDeleted)
            {
                RemoveFirendNode(friend);
            }
            else if (e.ChangedType == ListChangedType.ItemChanged)
            {
                //如果好友的Visible改变了，那么需要先删除节点再增加节点
                RemoveFirendNode(friend);
                // Re-adding places the node under the single MyFriendGroup root, as BuildTree
                // does.
                AddFriendNode(friend);
            }
        }

        /// <summary>
        /// 添加好友节点
        /// </summary>
        /// <param name="friend"></param>
        private void AddFriendNode(IFriend friend)
        {
            AddFriendNode(friend, this.friendGroupNode);
        }

        private void AddFriendNode(IFriend friend, FriendGroupNode friendGroupNode)
        {
            // An invisible friend gets no node and is neither added to the group's Friends list
            // nor registered, so a later removal finds nothing for it.
            if (friend.Visible)
            {
                FriendNode friendNode = new FriendNode(friend);
                int imageIndex = GetImageIndex(friendNode);
                friendNode.SelectedImageIndex = imageIndex;
                friendNode.ImageIndex = imageIndex;
                friendGroupNode.Nodes.Add(friendNode);
                friendGroupNode.FriendGroup.Friends.Add(friend);
                RegisterChatterNode(friend, friendNode);

                friendGroupNode.UpdateText();
            }
        }
        #endregion

        #region 重写事件函数
        /// <summary>
        /// 双击后打开聊天窗口
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);

            IChatter chatter = null;
            if (e.Node is FriendNode)
            {
                // The friend comes from the node's Entity; a node without an IFriend entity, or a
                // friend without a Chatter, opens nothing.
                IFriend friend = (e.Node as FriendNode).Entity as IFriend;
                if (friend == null)
                    return;
                chatter = friend.Chatter;
            }
            else
                return;

            if (chatter != null)
            {
                SingletonFormManager<ChatForm>.Show(chatter);
            }
        }

        #endregion

        public void RemoveRosterCallback(object sender, IQ iq, object data)
        {
            //此处有可能是线程调用，再次确认执行线程与Form线程的一致性;
            if (this.InvokeRequired)
            {
                // The callback may run on another thread, so it is posted back to the UI thread
                // before any message box is shown.
                this.BeginInvoke(new IqCB(RemoveRosterCallback), new object[] { sender, iq, data });
                return;
            }
            // Only an error reply produces feedback, a failure box owned by MainForm.Instance;
            // other replies are ignored.
            if (iq.Type == IqType.error)
            {
                MessageBoxHelper.ShowFailure(MainForm.Instance, AppMessage.GetMessage(Resource.Properties.Resources.MSG029));
            }
        }
        protected override void ChangeOnlineStateCount(TreeNode parentNode, bool ifOnline)
        {
            base.ChangeOnlineStateCount(parentNode, ifOnline);
            // After the base updates its counts, a FriendGroupNode parent also refreshes its
            // label; other parents are left as the base leaves them.
            if (parentNode != null && parentNode is FriendGroupNode)
            {
                FriendGroupNode fgNode = parentNode as FriendGroupNode;
                fgNode.UpdateText();
            }
        }
    }
}
