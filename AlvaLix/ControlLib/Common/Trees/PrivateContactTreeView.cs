/*
 * Keeps a tree of private contact groups and their contacts in step with the stored data.
 * BuildTree clears the tree, loads every group in name order with its contacts, appends a default
 * group node for contacts without a group, and subscribes to the change events of the contact and
 * group stores. Those events are handed to the UI thread and add, rebuild or remove nodes. Two
 * dictionaries map group ids to group nodes and "groupId-contactId" keys to contact nodes, so a
 * contact in several groups has one node per group. Dispose detaches the store handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows.Forms;

using AlvaLix.Util;

using AlvaLix.Daos.Base;

using AlvaLix.Xmpp.Protocol.Iq.Contact;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Impl.Base;

using AlvaLix.Common.Nodes;
using AlvaLix.Common.MenuItems;

using AlvaLix.Forms;

using AlvaLix.Services.Contact;

using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.ControlLib.Contact.Private;

namespace AlvaLix.ControlLib.Common.Trees
{
    /// <summary>
    /// 私有联系人容器
    /// </summary>
    public class PrivateContactTreeView : ContactCardTreeView, AlvaLix.Common.Trees.ITreeViewBulider
    {
        /// <summary>
        /// Holds contacts that belong to no group; it is created after all named groups in
        /// LoadAllNodes, so it sits last, and it is null until BuildTree has run.
        /// </summary>
        private PrivateContactDefaultGroupNode defaultGroupNode;
        private ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 用来存储分组
        /// </summary>
        private Dictionary<long, PrivateContactGroupNode> groupNodeDictionary = new Dictionary<long, PrivateContactGroupNode>();
        /// <summary>
        /// 用来存储联系人结点
        /// </summary>
        private Dictionary<String, PrivateContactNode> nodeDictionary = new Dictionary<String, PrivateContactNode>();

        public PrivateContactTreeView()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds from scratch: both dictionaries are cleared along with the nodes so no key
        /// points at a removed node, and BeginUpdate/EndUpdate stop repainting for each inserted
        /// node.
        /// </summary>
        public void BuildTree()
        {
            this.BeginUpdate();
            this.Nodes.Clear();
            this.nodeDictionary.Clear();
            this.groupNodeDictionary.Clear();
            this.LoadAllNodes();
            XmppDaoBase<PrivateContact, PrivateContactQuery, PrivateContactS>.All.DicChanged += new DicChangedEventHandler<long, PrivateContact>(PrivateContact_DicChanged);
            XmppDaoBase<PrivateContactGroup, PrivateContactGroupQuery, PrivateContactGroupS>.All.DicChanged += new DicChangedEventHandler<long, PrivateContactGroup>(PrivateContactGroup_DicChanged);
            this.EndUpdate();
        }

        /// <summary>
        /// Store events may come from another thread; the handler re-posts itself to the control's
        /// thread with BeginInvoke and returns, so the tree is only changed on the UI thread.
        /// </summary>
        private void PrivateContactGroup_DicChanged(object sender, DicChangedEventArgs<long, PrivateContactGroup> e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<object, DicChangedEventArgs<long, PrivateContactGroup>>(PrivateContactGroup_DicChanged), new object[] { sender, e });
                return;
            }

            switch (e.ChangedType)
            {
                case System.ComponentModel.ListChangedType.ItemAdded:
                    // A new group goes to its name-sorted index among all groups and becomes
                    // selected; a negative position means the name was not found and the insert is
                    // skipped.
                    int insertPos = this.GetGroupNodeInsertPos(e.Value);
                    if (insertPos >= 0)
                    {
                        PrivateContactGroupNode newGroupNode = AddGroupNode(e.Value, insertPos);
                        this.SelectedNode = newGroupNode;
                    }
                    break;
                case System.ComponentModel.ListChangedType.ItemChanged:
                    UpdateGroupNode(e.Value);
                    break;
                case System.ComponentModel.ListChangedType.ItemDeleted:
                    DeleteGroupNode(e.Value);
                    break;
            }
        }

        /// <summary>
        /// Same thread hand-off as the group handler; each change maps to adding, rebuilding or
        /// removing all nodes of the contact.
        /// </summary>
        private void PrivateContact_DicChanged(object sender, DicChangedEventArgs<long, PrivateContact> e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<object, DicChangedEventArgs<long, PrivateContact>>(PrivateContact_DicChanged), new object[] { sender, e });
                return;
            }

            switch (e.ChangedType)
            {
                case System.ComponentModel.ListChangedType.ItemAdded:
                    AddNode(e.Value);
                    break;
                case System.ComponentModel.ListChangedType.ItemChanged:
                    UpdateNode(e.Value);
                    break;
                case System.ComponentModel.ListChangedType.ItemDeleted:
                    DeleteNode(e.Value);
                    break;
            }
        }

        /// <summary>
        /// Groups are sorted by name here and GetGroupNodeInsertPos sorts the same list, so with
        /// distinct names each position equals the loop index and nodes are appended in order, e.g.
        /// groups B, A give position 0 for A and then 1 for B.
        /// </summary>
        private void LoadAllNodes()
        {
            IEnumerable<PrivateContactGroup> groups = ContactManagerFacade.PrivateContactGroupManager.GetAll().OrderBy(g => g.Name);

            int insertPos;
            PrivateContactGroupNode groupNode;
            foreach (var g in groups)
            {
                insertPos = this.GetGroupNodeInsertPos(g);
                if (insertPos >= 0)
                {
                    groupNode = AddGroupNode(g, insertPos);
                    this.LoadChildNodes(groupNode);
                }

            }

            // Added after every named group so it stays at the end of the top level.
            defaultGroupNode = new PrivateContactDefaultGroupNode();
            this.Nodes.Add(defaultGroupNode);
            this.LoadChildNodes(defaultGroupNode);
        }

        /// <summary>
        /// Contacts are inserted in name order at their loop index, which is always the end of the
        /// child list; passing true keeps the group collapsed during the initial load.
        /// </summary>
        private void LoadChildNodes(PrivateContactGroupNode groupNode)
        {
            PrivateContactGroup pcg = groupNode.ContactGroup;
            List<PrivateContact> pcs = pcg.ItemsProxy.GetValues().OrderBy(c => c.Name).ToList();
            int len = pcs.Count;
            if (len > 0)
            {
                for (int i = 0; i < len; i++)
                {
                    PrivateContact pc = pcs[i];

                    this.AddNode(pc, i, groupNode, true);
                }
            }
        }

        #region 分组管理
        /// <summary>
        /// An earlier entry for the same group id is replaced, so the dictionary points at the
        /// newest node; an older node is not taken out of the tree here.
        /// </summary>
        private PrivateContactGroupNode AddGroupNode(PrivateContactGroup pcg, int insertPos)
        {
            PrivateContactGroupNode groupNode = new PrivateContactGroupNode(pcg);
            this.Nodes.Insert(insertPos, groupNode);
            if (this.groupNodeDictionary.ContainsKey(pcg.Id))
            {
                this.groupNodeDictionary.Remove(pcg.Id);
            }
            this.groupNodeDictionary.Add(pcg.Id, groupNode);
            return groupNode;
        }

        /// <summary>
        /// Only the tree node is removed; the dictionary entry stays until AddGroupNode overwrites
        /// it for the same id, and a group without an entry is ignored.
        /// </summary>
        private void DeleteGroupNode(PrivateContactGroup pcg)
        {
            if (!this.groupNodeDictionary.ContainsKey(pcg.Id)) { return; }

            PrivateContactGroupNode groupNode = this.groupNodeDictionary[pcg.Id];
            this.Nodes.Remove(groupNode);
        }

        /// <summary>
        /// Copies the new name onto the node's group object and refreshes the label; the node keeps
        /// its place and is not re-sorted under the new name.
        /// </summary>
        private void UpdateGroupNode(PrivateContactGroup pcg)
        {
            if (!this.groupNodeDictionary.ContainsKey(pcg.Id)) { return; }

            PrivateContactGroupNode groupNode = this.groupNodeDictionary[pcg.Id];
            groupNode.ContactGroup.Name = pcg.Name;

            groupNode.UpdateText();
        }

        /// <summary>
        /// Gives the last index of a group with this name in the name-sorted list of all groups,
        /// e.g. Alpha, Beta, Gamma give 1 for Beta; -1 is logged and tells callers to skip the
        /// insert.
        /// </summary>
        private int GetGroupNodeInsertPos(PrivateContactGroup group)
        {
            int insertPos = ContactManagerFacade.PrivateContactGroupManager.GetAll()
                        .OrderBy(c => c.Name)
                        .ToList()
                        .FindLastIndex(g => g.Name == group.Name);
            if (insertPos < 0)
            {
                LogManager.AddError(String.Format("插入【{0}】分组结点不存在", group.Name));
            }

            return insertPos;
        }
        #endregion

        #region 联系人管理
        /// <summary>
        /// Builds the node, sets both images when GetImageIndex gives a non-negative index,
        /// registers it, inserts it under the group and refreshes the group's count text.
        /// buildedTree true is for the initial load and leaves the group collapsed; false expands
        /// it so the new contact can be seen.
        /// </summary>
        private PrivateContactNode AddNode(PrivateContact pc, int insertPos, PrivateContactGroupNode groupNode, bool buildedTree)
        {
            PrivateContactNode pcNode = new PrivateContactNode(pc);
            int imgIndex = GetImageIndex(pcNode);
            if (imgIndex >= 0)
            {
                pcNode.SelectedImageIndex = imgIndex;
                pcNode.ImageIndex = imgIndex;
            }

            //将该联系人添加到分组缓存使用的字典中，nodeDictionary
            //结点的key是由：分组id和'-'和联系人id组成
            string nodeKey;
            // E.g. group 12 and contact 7 give "12-7"; when the key already exists, the earlier
            // node stays in the dictionary although the new node is still inserted.
            nodeKey = groupNode.ContactGroup.Id + "-" + pc.Id;
            if (!this.nodeDictionary.ContainsKey(nodeKey))
            {
                this.nodeDictionary.Add(nodeKey, pcNode);
            }

            groupNode.Nodes.Insert(insertPos, pcNode);
            groupNode.UpdateText();

            if (!groupNode.IsExpanded && !buildedTree)
            {
                groupNode.Expand();
            }

            return pcNode;
        }

        /// <summary>
        /// Adds one node under each of the contact's groups that has a node in the tree, or one
        /// under the default group when it has no groups; groups missing from groupNodeDictionary
        /// are skipped, and each added node is selected in turn, so the last one stays selected.
        /// </summary>
        private void AddNode(PrivateContact pc)
        {
            var belongGroups = pc.GroupsProxy.GetValues();
            this.BeginUpdate();

            int insertPos = -1;
            if (belongGroups.Count > 0)
            {
                PrivateContactGroupNode groupNode;
                PrivateContactNode pcNode;
                foreach (PrivateContactGroup group in belongGroups)
                {
                    if (this.groupNodeDictionary.ContainsKey(group.Id))
                    {
                        groupNode = this.groupNodeDictionary[group.Id];
                        insertPos = GetContactNodeInsertPos(groupNode, pc);
                        if (insertPos >= 0)
                        {
                            pcNode = this.AddNode(pc, insertPos, this.groupNodeDictionary[group.Id], false);
                            this.SelectedNode = pcNode;
                        }
                    }
                }
            }
            else
            {
                insertPos = this.GetContactNodeInsertPos(this.defaultGroupNode, pc);
                if (insertPos >= 0)
                {
                    PrivateContactNode pcNode = this.AddNode(pc, insertPos, this.defaultGroupNode, false);
                    this.SelectedNode = pcNode;
                }
            }

            this.EndUpdate();
        }

        /// <summary>
        /// E.g. existing children Ann and Carl plus the new Bob sort to Ann, Bob, Carl, giving
        /// position 1.
        /// </summary>
        private int GetContactNodeInsertPos(PrivateContactGroupNode groupNode, PrivateContact pc)
        {
            // The contact is sorted by name among the nodes already under the group, so the
            // position never passes their count; it goes after any node with the same name.
            int insertPos = groupNode.Nodes.Cast<PrivateContactNode>().Select(n => n.PrivateContact)
                                .Concat(new IPrivateContact[] { pc })
                                .OrderBy(c => c.Name)
                                .ToList()
                                .FindLastIndex(c => c == pc);

            if (insertPos < 0)
            {
                LogManager.AddError("【" + groupNode.Text + "】分组下插入的【" + pc.Name + "】私有联系人结点不存在");
            }
            return insertPos;
        }

        private void DeleteNode(PrivateContact pc)
        {
            // E.g. contact 7 matches "12-7" and "0-7" but not "12-17", because the suffix includes
            // the dash.
            this.BeginUpdate();
            // Every node of the contact goes, under whichever groups it stood (default-group nodes
            // use group id 0 in their key), so an update whose groups changed leaves none behind.
            foreach (string nodeKey in this.nodeDictionary.Keys.Where(k => k.EndsWith("-" + pc.Id)).ToList())
            {
                // The keys were copied with ToList, so removing entries inside RemoveNode does not
                // disturb the loop.
                this.RemoveNode(nodeKey);
            }
            this.EndUpdate();
        }

        /// <summary>
        /// Detaches the node from its parent group, refreshes that group's count and drops the key;
        /// a key not in the dictionary is ignored.
        /// </summary>
        private void RemoveNode(string nodeKey)
        {
            if (!this.nodeDictionary.ContainsKey(nodeKey)) { return; }

            PrivateContactNode pcNode = this.nodeDictionary[nodeKey];
            PrivateContactGroupNode groupNode = pcNode.Parent as PrivateContactGroupNode;
            groupNode.Nodes.Remove(pcNode);
            groupNode.UpdateText();
            this.nodeDictionary.Remove(nodeKey);
        }

        /// <summary>
        /// An update is handled as remove plus add, so the contact's nodes are rebuilt under its
        /// current groups and placed by its current name.
        /// </summary>
        private void UpdateNode(PrivateContact pc)
        {
            this.DeleteNode(pc);
            this.AddNode(pc);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The menu is refilled from the selected node each time it is built; a node that does not
        /// implement IBindContextMenuNode, or that returns null items, leaves it empty.
        /// </summary>
        protected override void BuildContextMenu()
        {
            this.contextMenuStrip1.Items.Clear();
            if (this.SelectedNode is IBindContextMenuNode)
            {
                var node = this.SelectedNode as IBindContextMenuNode;
                var items = node.GetMenuItems();
                if (items != null)
                {
                    this.contextMenuStrip1.Items.AddRange(items);
                }
            }
        }

        /// <summary>
        /// Double-clicking a contact node opens the contact form through SingletonFormManager; any
        /// other node gets only the base behaviour.
        /// </summary>
        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);

            if (e.Node is PrivateContactNode)
            {
                IPrivateContact pc = (e.Node as PrivateContactNode).PrivateContact;
                SingletonFormManager<PrivateConatctForm>.Show(pc);
            }
        }

        /// <summary>
        /// The stores outlive the tree, so their handlers are detached here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Handlers are detached only on the disposing path; the finalizer path goes straight
            // to the base class.
            if (disposing)
            {
                XmppDaoBase<PrivateContact, PrivateContactQuery, PrivateContactS>.All.DicChanged -= PrivateContact_DicChanged;
                XmppDaoBase<PrivateContactGroup, PrivateContactGroupQuery, PrivateContactGroupS>.All.DicChanged -= PrivateContactGroup_DicChanged;
            }
            base.Dispose(disposing);
        }
    }
}
