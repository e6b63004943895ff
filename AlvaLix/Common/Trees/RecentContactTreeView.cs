/*
 * Shows the recent-contact list as a flat tree, with one node per entry whose ContactObject is
 * non-null, and keeps it in step with both the list and the chatters' online status. BuildTree
 * fills the nodes and subscribes to the list's ListChanged event. After that, additions and
 * deletions are mirrored by mapping list indexes to tree indexes through TreeIndexOf. Nodes for
 * chatters are kept in recentChatterNodes by chatter Id so that status events can restyle their
 * icons, and Dispose detaches those handlers. Handlers that arrive off the UI thread are re-posted
 * to it with BeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using AlvaLix.Common.Nodes;
using AlvaLix.ControlLib;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Util;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Resource.Properties;
using PluginImplUtil;
using AlvaLix.Entities.Impl;
namespace AlvaLix.Common.Trees
{
    public class RecentContactTreeView : TreeViewBase ,ITreeViewBulider
    {
        #region Declared at private

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;

        #endregion


        #region Declared at public

        /// <summary>
        /// Taken from the recent-contact manager in the constructor, outside design mode. Replacing
        /// it through the setter must happen before BuildTree, because BuildTree subscribes to
        /// whichever list is held at that time.
        /// </summary>
        private BindingList<RecentContact> recentContactList;

        public BindingList<RecentContact> RecentContactList
        {
            set { recentContactList = value; }
        }

        #endregion

        /// <summary>
        /// Maps a chatter Id to its node. AddRecentContactNode fills it and subscribes to the
        /// chatter's status only when the Id is first added, so a second entry for the same chatter
        /// gets no icon updates. An entry is dropped when its node is deleted.
        /// </summary>
        private Dictionary<long, RecentContactNode> recentChatterNodes = new Dictionary<long, RecentContactNode>();

        public RecentContactTreeView()
		{
			InitializeComponent();
            if (!this.DesignMode)
            {
                recentContactList= LogManagerFacade.RecentContactManager.RecentContactList;
            }
            this.ContextMenuStrip = contextMenuStrip1;
		}

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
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
            // RecentContactTreeView
            // 
            this.FullRowSelect = true;
            this.ItemHeight = 20;
            this.ShowLines = false;
            this.ShowPlusMinus = false;
            this.ShowRootLines = false;
            this.ResumeLayout(false);

        } 
        #endregion

        /// <summary>
        /// Mirrors the bound list into the tree: added and deleted items map to the tree position
        /// given by the list entries before them that have a ContactObject.
        /// </summary>
        private void recentContactList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // ListChanged may fire on another thread. The call is then re-queued on the UI thread
            // and this pass returns, because the tree's nodes are changed only on that thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ListChangedEventHandler(recentContactList_ListChanged), new object[] { sender, e });
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                RecentContact recent = (this.recentContactList[e.NewIndex] as RecentContact);
                // Entries without a contact get no node. This keeps each node's tree index equal
                // to the count of earlier non-null entries, which is what TreeIndexOf computes.
                if (recent.ContactObject == null)
                {
                    return;
                }
                RecentContactNode node = new RecentContactNode(recent);
                int imageIndex = GetImageIndex(node);
                node.SelectedImageIndex = imageIndex;
                node.ImageIndex = imageIndex;
                // New items are inserted at the tree position matching their list position.
                this.Nodes.Insert(TreeIndexOf(e.NewIndex), node);
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted) 
            {
                // Index past the end, or a node whose contact is still listed, means the deleted
                // item had no node (a skipped contact with no ContactObject); the delete is ignored.
                int treeIndex = TreeIndexOf(e.NewIndex);
                if (treeIndex >= this.Nodes.Count)
                {
                    return;
                }
                var node = this.Nodes[treeIndex] as RecentContactNode;
                var rc = node.RecentContact;
                if (recentContactList.Contains(rc as RecentContact))
                {
                    return;
                }
                // Only these contact types are tracked by chatter Id, so only they are removed
                // from recentChatterNodes.
                if (rc.Type == Entities.Help.ContactType.Chater || rc.Type == Entities.Help.ContactType.Colleague)
                {
                    IChatter chatter = ((rc.ContactObject as ChatterWrapper).Chatter as IChatter);
                    recentChatterNodes.Remove(chatter.Id);
                }
                this.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// Counts the list entries before listIndex that have a ContactObject, capped at the list
        /// length. For example, for [A, B without contact, C], listIndex 2 gives 1 and listIndex 3
        /// gives 2.
        /// </summary>
        private int TreeIndexOf(int listIndex)
        {
            int treeIndex = 0;
            for (int i = 0; i < listIndex && i < recentContactList.Count; i++)
            {
                if (recentContactList[i].ContactObject != null)
                {
                    treeIndex++;
                }
            }
            return treeIndex;
        }

        protected override void BuildContextMenu()
        {
            // The menu is cleared on every build so that items from a previously selected node do
            // not linger.
            this.contextMenuStrip1.Items.Clear();
            if (this.SelectedNode is IBindContextMenuNode)
            {
                var contextMenuNode = this.SelectedNode as IBindContextMenuNode;
                var items = contextMenuNode.GetMenuItems();
                if (items != null)
                {
                    this.contextMenuStrip1.Items.AddRange(items);
                    if (contextMenuNode.Entity is IContactObject)
                    {
                        // The contact name is put in Tag before the plugins load, so they can read
                        // which contact the menu is for. Plugins are loaded only when the node
                        // supplied items and its entity is a contact object.
                        this.contextMenuStrip1.Tag = (contextMenuNode.Entity as IContactObject).Name;
                        PluginImplUtil.Commons.LoadUserinterfacePlugins(this.contextMenuStrip1);
                    }
                }
            }
        }

        private void AddRecentContactNode(IRecentContact recent)
        {
            if (recent.ContactObject== null)
            {
                //联系人不存在
                return;
            }
            RecentContactNode rcn = new RecentContactNode(recent);
            int imageIndex = GetImageIndex(rcn);
            rcn.SelectedImageIndex = imageIndex;
            rcn.ImageIndex = imageIndex;
            this.Nodes.Add(rcn);
            // Only chatter-backed contacts get status tracking. Other contacts keep the icon set
            // here.
            if (recent.ContactObject is ChatterWrapper)
            {
                IChatter chatter = (recent.ContactObject as ChatterWrapper).Chatter as IChatter;
                if (chatter!=null && !recentChatterNodes.ContainsKey(chatter.Id))
                {
                    recentChatterNodes.Add(chatter.Id, rcn);
                    chatter.OnStatusChanged += HandleOnRecentContactChanged;
                }
            }
        }

        private void HandleOnRecentContactChanged(object sender,OnlineStatusEventArgs e)
        {
            IChatter chatter = sender as IChatter;
            // The Id check runs before marshalling, so events for chatters without a tracked node
            // are dropped on the calling thread.
            if (recentChatterNodes.ContainsKey(chatter.Id))
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new EventHandler<OnlineStatusEventArgs>(HandleOnRecentContactChanged), new object[] { sender, e });
                    return;
                }
                RecentContactNode node = recentChatterNodes[chatter.Id];
                int imageIndex = GetImageIndex(node);
                node.ImageIndex = imageIndex;
                node.SelectedImageIndex = imageIndex;
            }
        }

        /// <summary>
        /// 最近联系人
        /// </summary>
        public void BuildTree()
        {
            // Clears first so that a rebuild starts empty. BeginUpdate and EndUpdate keep the tree
            // from redrawing for each added node.
            this.Nodes.Clear();
            this.BeginUpdate();
            recentContactList.ListChanged += new ListChangedEventHandler(recentContactList_ListChanged);
            foreach (RecentContact recent in recentContactList)
            {
                if (recent.ContactObject == null)
                {
                    continue;
                }
                this.AddRecentContactNode(recent);
            }
            this.EndUpdate();
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            // Friend nodes and recent-contact nodes are both resolved to a chatter. Any other
            // node, or one without a chatter, opens nothing.
            IChatter chatter = null;
            if (e.Node is FriendNode)
            {
                var node= e.Node as FriendNode;
                var friend = node.Entity as IFriend;
                if (friend == null)
                    return;
                chatter = friend.Chatter as IChatter;
            }
            else if (e.Node is RecentContactNode)
            {
                var node = e.Node as RecentContactNode;
                var rn = node.Entity as IContactObjectRefrence;
                if (rn.ContactObject is IChatterWrapper)
                {
                    chatter = (rn.ContactObject as IChatterWrapper).Chatter as IChatter;
                }
            }
            // Double-clicking the user's own chatter opens no chat.
            if (chatter != null && !ManagerFacade.MyProfileManager.IsMyselfChatter(chatter))
            {
                SingletonFormManager<Forms.ChatForm>.Show(chatter);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Removing the status handlers stops the chatters from calling into this control after
            // disposal.
            foreach (RecentContactNode node in recentChatterNodes.Values)
            {
                if (node.ContactObj is IChatterWrapper)
                {
                    IChatter chatter = (node.ContactObj as IChatterWrapper).Chatter as IChatter;
                    if (chatter != null)
                    {
                        chatter.OnStatusChanged -= HandleOnRecentContactChanged;
                    }
                }
            }
        }
    }
}
