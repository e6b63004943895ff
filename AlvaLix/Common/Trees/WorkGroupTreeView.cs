/*
 * Shows the user's work groups under two category nodes, one for groups the user owns and one for
 * groups the user joined, and keeps them in step with WorkGroup.All. BuildTree subscribes to its
 * change events, drops old nodes together with their message and rename subscriptions, recreates
 * the two category nodes and adds a node for each group; later adds and deletes add or remove
 * single nodes. wgNodes maps each group's bare JID to its node, and removal, renaming and Dispose
 * find nodes through it. Each category label carries a child count in parentheses, which
 * ChangeNodeText rewrites.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using AlvaLix.ControlLib;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Forms;
using AlvaLix.Tools.IM;
using AlvaLix.Services;
using AlvaLix.Skin;
using AlvaLix.Common.Nodes;
using AlvaLix.ControlLib.Common.Trees;

namespace AlvaLix.Common.Trees
{
    /// <summary>
    /// 工作组树型控件类
    /// </summary>
    public class WorkGroupTreeView : MessageNotifyTreeView, ITreeViewBulider
    {
        private ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;
        Dictionary<String, WorkGroupNode> wgNodes = new Dictionary<string, WorkGroupNode>();
        private WorkGroupTypeNode createdWorkGroupNode;

        private WorkGroupTypeNode joinedWorkGroupNode;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public WorkGroupTreeView()
        {
            InitializeComponent();
            this.NeedMessageNotify = true;

            this.ContextMenuStrip = contextMenuStrip1;
        }
        #endregion

        #region 界面函数

        public void All_DicChanged(object sender, Entities.Impl.Base.DicChangedEventArgs<string, IWorkGroup> e)
        {
            if (this.InvokeRequired)
            {
                // Unlike the friend tree, Invoke makes the calling thread wait until the UI thread
                // has handled the change.
                this.Invoke(new Entities.Impl.Base.DicChangedEventHandler<string, IWorkGroup>(All_DicChanged), new object[] { sender, e });
                return;
            }
            IWorkGroup wg = e.Value;
            if (e.ChangedType == ListChangedType.ItemAdded)
            {
                AddWorkGroupNode(wg);
            }
            else if (e.ChangedType == ListChangedType.ItemDeleted)
            {
                RemoveWorkGroupNode(wg);
            }
        }

        private void AddWorkGroupNode(IWorkGroup workGroup)
        {
            // This needs CreateGroupTypeNodes to have run, since both category nodes are created
            // there.
            TreeNode parentNode = GetParentNode(workGroup);
            WorkGroupNode node = new WorkGroupNode(workGroup);

            int imageIndex = GetImageIndex(node);
            node.SelectedImageIndex = imageIndex;
            node.ImageIndex = imageIndex;

            parentNode.Nodes.Add(node);
            // The parent is expanded and the new node selected, so a newly added group is shown
            // and highlighted.
            if (!parentNode.IsExpanded)
            {
                parentNode.Expand();
            }
            SelectedNode = node;

            ChangeNodeText(parentNode);

            // The message-notification and rename handlers attached here are detached again in
            // BuildTree and Dispose by walking wgNodes.
            SubscribeMessageEvent(node);

            workGroup.OnGroupNameChanged += OnGroupNameChanged;

            // Dictionary.Add throws for a bare JID already present, so each group can be added
            // only once between rebuilds.
            wgNodes.Add(workGroup.Jid.Bare, node);
        }

        private void RemoveWorkGroupNode(IWorkGroup workGroup)
        {
            TreeNode parentNode = GetParentNode(workGroup);
            String wgBare = workGroup.Jid.Bare;
            // A group with no recorded node is ignored; otherwise its node leaves both the tree
            // and the map, and the parent's count is rewritten.
            if (wgNodes.ContainsKey(wgBare))
            {
                WorkGroupNode node = wgNodes[wgBare];
                node.Remove();
                wgNodes.Remove(wgBare);
                ChangeNodeText(parentNode);
            }
        }
        private TreeNode GetParentNode(IWorkGroup workGroup)
        {
            String myId = ManagerFacade.SessionManager.Myself.Jid.Bare;
            WorkGroupTypeNode parentNode = null;
            // Ownership is decided by comparing bare JIDs, so the resource part of either JID
            // plays no role.
            if (workGroup.OwnerJid.Bare.Equals(myId))
            {
                parentNode = createdWorkGroupNode;
            }
            else
            {
                parentNode = joinedWorkGroupNode;
            }

            return parentNode;
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.ResumeLayout(false);

        }

        protected override void BuildContextMenu()
        {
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

        protected override void Dispose(bool disposing)
        {
            WorkGroup.All.DicChanged -= All_DicChanged;

            foreach (WorkGroupNode node in wgNodes.Values)
            {
                this.UnSubscribeMessageEvent(node);
                node.Group.OnGroupNameChanged -= OnGroupNameChanged;
            }
            base.Dispose(disposing);
        }
        #endregion
        #region ITreeViewBulider Members

        public void BuildTree()
        {
            WorkGroup.All.DicChanged += All_DicChanged;

            // Handlers from a previous build are detached before the map and nodes are cleared, so
            // rebuilt nodes do not leave old subscriptions on the groups.
            foreach (WorkGroupNode node in wgNodes.Values)
            {
                this.UnSubscribeMessageEvent(node);
                node.Group.OnGroupNameChanged -= OnGroupNameChanged;
            }
            wgNodes.Clear();
            Nodes.Clear();

            this.CreateGroupTypeNodes();

            this.BeginUpdate();
            foreach (IWorkGroup wg in WorkGroup.All.Values)
            {
                AddWorkGroupNode(wg);
            }
            this.EndUpdate();

            // ExpandAll opens both category nodes once the batch update has ended.
            this.ExpandAll();
        }

        #endregion

        private void OnGroupNameChanged(object sender, EventArgs e)
        {
            IWorkGroup workGroup = sender as IWorkGroup;
            String wgBare = workGroup.Jid.Bare;
            // The rename can be raised off the UI thread, so the text update is posted with
            // BeginInvoke; the key is checked again there because the group may have been removed
            // in between.
            MethodInvoker mi = new MethodInvoker(() =>
 {
     if (wgNodes.ContainsKey(wgBare))
     {
         wgNodes[wgBare].Text = workGroup.Name;
     }
 });
            this.BeginInvoke(new MethodInvoker(mi));
        }
        private void CreateGroupTypeNodes()
        {
            this.createdWorkGroupNode = new WorkGroupTypeNode("我创建的工作组");
            this.joinedWorkGroupNode = new WorkGroupTypeNode("我加入的工作组");

            int imageIndex = GetImageIndex(this.createdWorkGroupNode);
            createdWorkGroupNode.ImageIndex = imageIndex;
            createdWorkGroupNode.SelectedImageIndex = imageIndex;

            imageIndex = GetImageIndex(this.joinedWorkGroupNode);
            this.joinedWorkGroupNode.ImageIndex = imageIndex;
            joinedWorkGroupNode.SelectedImageIndex = imageIndex;

            this.Nodes.AddRange(new TreeNode[] { createdWorkGroupNode, joinedWorkGroupNode });

        }
        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);

            //双击工作组节点，打开工作聊天窗口
            WorkGroupNode wgNode = e.Node as WorkGroupNode;
            if (wgNode == null)
            {
                return;
            }
            IWorkGroup wg = wgNode.Entity as IWorkGroup;
            if (wg == null)
            {
                return;
            }

            SingletonFormManager<WGChatForm>.Show(wg);
        }
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
        }
        private void ChangeNodeText(TreeNode node)
        {
            // The label is cut at its first '(' and a fresh count is appended: with "Mine(2)" and
            // three children, it becomes "Mine(3)". The label must already contain '('.
            String nameAndCount = node.Text.Substring(0, node.Text.IndexOf("("));
            node.Text = nameAndCount + "(" + node.Nodes.Count.ToString() + ")";
        }
    }
}
