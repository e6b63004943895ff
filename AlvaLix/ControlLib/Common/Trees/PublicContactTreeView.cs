/*
 * Builds a tree of public contact groups with their contacts and keeps it in step with the public
 * contact and group stores by handling their DicChanged events on the UI thread. BuildTree clears
 * the tree and both lookup dictionaries, then adds group nodes ordered by name and fills each with
 * its contacts. Group nodes are indexed by group Id and contact nodes by a group-and-contact key,
 * and later add, delete and update events find their nodes through these indexes. A contact change
 * is handled as a delete followed by an add, and a change of the display style rebuilds the whole
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.Trees;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Daos.Base;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using System.Linq;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.Enums;
using AlvaLix.Services;
using AlvaLix.Services.Contact;
using AlvaLix.Setting;
using AlvaLix.Util;

namespace AlvaLix.ControlLib.Common.Trees
{
    /// <summary>
    /// 公共联系人
    /// </summary>
    public class PublicContactTreeView : ContactCardTreeView, ITreeViewBulider
    {
        /// <summary>
        /// Group Id to its node; every later group or contact event looks its group up here.
        /// </summary>
        private Dictionary<long, PublicContactGroupNode> groupNodeDictionary = new Dictionary<long, PublicContactGroupNode>();
        /// <summary>
        /// Keyed by "groupId-contactId", e.g. group 5 and contact 12 give "5-12", so a contact
        /// placed in several groups has one entry per group.
        /// </summary>
        private Dictionary<string, PublicContactNode> nodeDictionary = new Dictionary<string, PublicContactNode>();
        private PublicDisplayStyle displayStyle;

        public PublicContactTreeView()
        {
            InitializeComponent();
            // Handlers are attached only at run time, so the designer can create the control
            // without a session; Dispose detaches the same handlers.
            if (!DesignMode)
            {
                XmppDaoBase<PublicContact, PublicContactQuery, PublicContactS>.All.DicChanged += new DicChangedEventHandler<long, PublicContact>(PublicContact_DicChanged);
                XmppDaoBase<PublicContactGroup, PublicContactGroupQuery, PublicContactGroupS>.All.DicChanged += new DicChangedEventHandler<long, PublicContactGroup>(PublicContactGroup_DicChanged);

                var myself = ManagerFacade.SessionManager.Myself;
                if (myself != null)
                {
                    UserBaseSetting setting = myself.UserBaseSetting;
                    displayStyle = setting.PublicDisplayStyle;
                    setting.PublicDisplayStyleChanged += PublicDisplayStyleChanged;
                }
            }
        }

        void PublicDisplayStyleChanged(PublicDisplayStyle style)
        {
            displayStyle = style;

            // The setting event may be raised off the UI thread, in which case the rebuild is
            // posted with BeginInvoke instead of running directly.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(BuildTree));
            }
            else
            {
                BuildTree();
            }
        }
        #region Designer
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;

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

        #region ITreeViewBulider 成员

        public void BuildTree()
        {
            // BeginUpdate holds redrawing while every node is replaced; both dictionaries are
            // cleared as well, so no node from the old tree stays indexed.
            BeginUpdate();
            Nodes.Clear();
            groupNodeDictionary.Clear();
            nodeDictionary.Clear();
            LoadAllNodes();
            EndUpdate();
        }

        private void PublicContactGroup_DicChanged(object sender, DicChangedEventArgs<long, PublicContactGroup> e)
        {
            if (InvokeRequired)
            {
                // Reposts this handler with the same arguments on the UI thread and returns, so
                // the switch below runs only on the thread that owns the control.
                BeginInvoke(new Action<object, DicChangedEventArgs<long, PublicContactGroup>>(PublicContactGroup_DicChanged), new object[] { sender, e });
                return;
            }

            // Other change types, such as a reset or a move, leave the tree unchanged.
            switch (e.ChangedType)
            {
                case System.ComponentModel.ListChangedType.ItemAdded:
                    AddGroupNode(e.Value);
                    break;
                case System.ComponentModel.ListChangedType.ItemDeleted:
                    DeleteGroupNode(e.Value);
                    break;
                case System.ComponentModel.ListChangedType.ItemChanged:
                    UpdateGroupNode(e.Value);
                    break;
            }
        }

        private void PublicContact_DicChanged(object sender, DicChangedEventArgs<long, PublicContact> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, DicChangedEventArgs<long, PublicContact>>(PublicContact_DicChanged), new object[] { sender, e });
                return;
            }

            switch (e.ChangedType)
            {
                case System.ComponentModel.ListChangedType.ItemAdded:
                    AddNode(e.Value);
                    break;
                case System.ComponentModel.ListChangedType.ItemDeleted:
                    DeleteNode(e.Value);
                    break;
                case System.ComponentModel.ListChangedType.ItemChanged:
                    UpdateNode(e.Value);
                    break;
            }
        }

        #endregion

        #region 公共联系人
        private void LoadAllNodes()
        {
            // Each group is filled right after it is added, so groups stay in name order and
            // contacts in the order LoadChildNodes gives them.
            var groups = ContactManagerFacade.PublicContactGroupManager.GetAll().OrderBy(g => g.Name);
            foreach (PublicContactGroup group in groups)
            {
                PublicContactGroupNode groupNode = AddGroupNode(group);
                LoadChildNodes(groupNode);
            }
        }

        private void LoadChildNodes(PublicContactGroupNode groupNode)
        {
            PublicContactGroup pcg = groupNode.ContactGroup;

            // Sorts by short company name, then full company name, then an empty string,
            // descending, and then by contact name ascending; e.g. companies "B" and "A" put B's
            // contacts first.
            var contacts = (from c in pcg.ItemsProxy.GetValues()
                            orderby c.CompanyShortName ?? c.CompanyName ?? string.Empty descending, c.Name
                            select c).ToList();
            int count = contacts.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    PublicContact contact = contacts[i];
                    // Passing true marks a full build, so AddNode does not expand the group for
                    // each contact.
                    AddNode(contact, i, groupNode, true);
                }
            }
        }
        #endregion

        #region 分组结点

        /// <summary>
        /// 加载普通自定义分组结点，处理复用的情况
        /// </summary>
        /// <param name="pcg"></param>
        /// <returns></returns>
        private PublicContactGroupNode AddGroupNode(PublicContactGroup pcg)
        {
            //④移除普通分组结点
            if (groupNodeDictionary.ContainsKey(pcg.Id)) { groupNodeDictionary.Remove(pcg.Id); }

            //③增加普通分组
            PublicContactGroupNode groupNode = null;
            // An earlier entry under the same Id was dropped just above, so the Add below replaces
            // the index entry instead of throwing; the new node is appended at the end of the top
            // level, not in name order.
            groupNode = new PublicContactGroupNode(pcg);
            Nodes.Add(groupNode);
            //⑤把新组加入Dictionary
            groupNodeDictionary.Add(pcg.Id, groupNode);
            return groupNode;
        }

        private void DeleteGroupNode(PublicContactGroup pcg)
        {
            if (!groupNodeDictionary.ContainsKey(pcg.Id)) { return; }

            PublicContactGroupNode groupNode = groupNodeDictionary[pcg.Id];
            Nodes.Remove(groupNode);
        }

        private void UpdateGroupNode(PublicContactGroup pcg)
        {
            if (!groupNodeDictionary.ContainsKey(pcg.Id)) { return; }

            PublicContactGroupNode groupNode = groupNodeDictionary[pcg.Id];
            // The name is copied onto the group held by the node before UpdateText refreshes its
            // label.
            groupNode.ContactGroup.Name = pcg.Name;
            groupNode.UpdateText();
        }
        #endregion

        #region 公共联系人结点
        private PublicContactNode AddNode(PublicContact pc, int insertPos, PublicContactGroupNode groupNode, bool buildedTree)
        {
            PublicContactNode node = new PublicContactNode(pc);
            // A negative index from GetImageIndex leaves the node's default images in place.
            int imageIndex = GetImageIndex(node);
            if (imageIndex >= 0)
            {
                node.SelectedImageIndex = imageIndex;
                node.ImageIndex = imageIndex;
            }

            var groupId0 = groupNode.ContactGroup.Id;
            // Group Id and contact Id joined by a dash, the same form DeleteNode matches by
            // suffix.
            string nodeKey = groupId0 + "-" + pc.Id;
            if (!nodeDictionary.ContainsKey(nodeKey))
            {
                nodeDictionary.Add(nodeKey, node);
            }
            //插入结点
            groupNode.Nodes.Insert(insertPos, node);

            //更新文本
            groupNode.UpdateText();

            //展开
            if (!groupNode.IsExpanded && !buildedTree) { groupNode.Expand(); }
            // Returned so the single-contact add can select it; a node added outside a full build
            // also expands its group.
            return node;
        }

        /// <summary>
        /// 新增函数
        /// </summary>
        /// <param name="pc"></param>
        private void AddNode(PublicContact pc)
        {
            //获取相关的分组
            var groups = pc.GroupsProxy.GetValues();
            // The contact is inserted under each of its groups that has a node; groups without a
            // node, or a contact with no groups, add nothing.
            SuspendLayout();
            int pos = -1;
            if (groups.Count > 0)
            {
                foreach (PublicContactGroup def in groups)
                {
                    //在组中
                    if (groupNodeDictionary.ContainsKey(def.Id))
                    {
                        PublicContactGroupNode groupNode = groupNodeDictionary[def.Id];
                        //查找插入到的位置
                        pos = GetContactNodeInsertPos(groupNode, pc);
                        if (pos >= 0)
                        {
                            PublicContactNode node = AddNode(pc, pos, groupNode, false);
                            // The last inserted node stays selected, so with several groups the
                            // selection lands under the last one in the groups order.
                            SelectedNode = node;
                        }
                    }
                }
            }
            ResumeLayout();
        }

        /// <summary>
        /// 查找插入的位置
        /// </summary>
        /// <returns></returns>
        private int GetContactNodeInsertPos(PublicContactGroupNode groupNode, PublicContact pc)
        {
            // Sorts the group's current contacts together with the new one, as LoadChildNodes
            // does; e.g. with companies C and A present and the new contact from B, the list is C,
            // B, A and the position is 1.
            var list = (from c in groupNode.Nodes.Cast<PublicContactNode>().Select(n => n.PublicContact).Concat(new IPublicContact[] { pc })
                        orderby c.CompanyShortName ?? c.CompanyName ?? string.Empty descending, c.Name
                        select c).ToList();
            // The contact is sorted among the nodes already under the group, so the position never
            // passes their count; it goes after any node that sorts equal to it.
            int pos = list.FindLastIndex(c => c == pc);
            // A negative result is logged and makes the caller skip the insert.
            if (pos < 0)
            {
                LogManager.AddError(string.Format("【{0}】分组下插入的【{1}】公共联系人结点不存在", groupNode.Text, pc.Name));
            }
            return pos;
        }

        private void DeleteNode(PublicContact pc)
        {
            BeginUpdate();
            // Every node of the contact goes, under whichever groups it stood (a contact with no
            // groups is under group Id 0), so an update whose groups changed leaves none behind.
            foreach (string nodeKey in nodeDictionary.Keys.Where(k => k.EndsWith("-" + pc.Id)).ToList())
            {
                RemoveNode(nodeKey);
            }
            EndUpdate();
        }

        private void RemoveNode(string nodeKey)
        {
            if (!nodeDictionary.ContainsKey(nodeKey)) { return; }

            PublicContactNode node = nodeDictionary[nodeKey];
            // Once the child is removed, UpdateText refreshes the label of the group node that
            // held it.
            PublicContactGroupNode pcg = node.Parent as PublicContactGroupNode;
            pcg.Nodes.Remove(node);
            pcg.UpdateText();

            nodeDictionary.Remove(nodeKey);
        }

        private void UpdateNode(PublicContact pc)
        {
            // Delete then add re-sorts the contact into place under its current groups; the add
            // also expands the group and selects the node.
            DeleteNode(pc);
            AddNode(pc);
        }
        #endregion

        protected override void BuildContextMenu()
        {
            // The menu is rebuilt from the selected node each time and stays empty when that node
            // binds no menu or returns null.
            contextMenuStrip1.Items.Clear();

            if (this.SelectedNode is IBindContextMenuNode)
            {
                IBindContextMenuNode menuNode = this.SelectedNode as IBindContextMenuNode;
                ToolStripItem[] items = menuNode.GetMenuItems();
                if (items != null)
                {
                    contextMenuStrip1.Items.AddRange(items);
                }
            }
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            if (e.Node is PublicContactNode)
            {
                PublicContactNode node = e.Node as PublicContactNode;
                IPublicContact contact = node.PublicContact;

                // Double-clicking a contact opens its form through the singleton manager and hides
                // the contact card form.
                SingletonFormManager<PublicConatctForm>.Show(contact);

                ConatctCardForm.Instance.Hide();
            }
        }

        /// <summary>
        /// The stores and the setting outlive the tree, so their handlers are detached here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                XmppDaoBase<PublicContact, PublicContactQuery, PublicContactS>.All.DicChanged -= PublicContact_DicChanged;
                XmppDaoBase<PublicContactGroup, PublicContactGroupQuery, PublicContactGroupS>.All.DicChanged -= PublicContactGroup_DicChanged;
                // Checked again because the constructor subscribed to the setting only when Myself
                // was set.
                if (ManagerFacade.SessionManager.Myself != null)
                {
                    ManagerFacade.SessionManager.Myself.UserBaseSetting.PublicDisplayStyleChanged -= PublicDisplayStyleChanged;
                }
            }
            base.Dispose(disposing);
        }
    }
}
