/*
 * Shows company groups as top-level nodes, with each group's companies beneath them sorted by
 * name, and keeps the tree in step with the shared company and group stores. BuildTree clears
 * everything, loads the current groups and their companies, and then subscribes to the stores'
 * DicChanged events. Those events are marshalled onto the UI thread and turned into add, delete or
 * update calls on the nodes. Two dictionaries shared by these methods let nodes be found by id
 * without walking the tree: group nodes by group id, and company nodes by a "groupId-companyId"
 * key.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common.Nodes;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.ControlLib.Contact.Company;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.Daos;
using AlvaLix.Daos.Base;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Proxy;
using AlvaLix.Services.Contact;
using AlvaLix.Util;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

#endregion

namespace AlvaLix.ControlLib.Common.Trees
{
    /// <summary>
    /// 公司通讯录树
    /// </summary>
    public class CompanyTreeView : ContactCardTreeView, AlvaLix.Common.Trees.ITreeViewBulider
    {
        private ContextMenuStrip contextMenuStrip1;
        private IContainer components;
        /// <summary>
        /// Maps a group id to its top-level node, so store events can reach the node without
        /// searching Nodes.
        /// </summary>
        private Dictionary<long, CompanyGroupNode> groupNodeDictionary = new Dictionary<long, CompanyGroupNode>();

        /// <summary>
        /// Keyed by group id and company id joined with a dash, for example "7-42" for company 42
        /// under group 7. A company in several groups therefore has one entry per group.
        /// </summary>
        private Dictionary<string, CompanyNode> nodeDictionary = new Dictionary<string, CompanyNode>();

        public CompanyTreeView()
        {
            InitializeComponent();
        }

        public void BuildTree()
        {
            // The dictionaries are cleared along with Nodes so that no stale key makes the rebuilt
            // entries be skipped. BeginUpdate/EndUpdate stop the tree from repainting on every
            // insert.
            BeginUpdate();
            Nodes.Clear();
            nodeDictionary.Clear();
            groupNodeDictionary.Clear();
            LoadAllNodes();
            // Subscribing after the initial load means the handlers only see changes that come
            // after the snapshot.
            XmppDaoBase<Company, CompanyQuery, CompanyS>.All.DicChanged += Company_DicChanged;
            XmppDaoBase<CompanyGroup, CompanyGroupQuery, CompanyGroupS>.All.DicChanged +=CompanyGroup_DicChanged;
            EndUpdate();
        }

        private void CompanyGroup_DicChanged(object sender, DicChangedEventArgs<long, CompanyGroup> e)
        {
            // Store events may be raised off the UI thread, so the call is queued back onto it
            // with the same arguments before any node is touched.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, DicChangedEventArgs<long, CompanyGroup>>(CompanyGroup_DicChanged), sender, e);
            }
            else
            {
                // Change types other than added, deleted and changed are ignored.
                switch (e.ChangedType)
                {
                    case ListChangedType.ItemAdded:
                        AddGroupNode(e.Value);
                        break;
                    case ListChangedType.ItemDeleted:
                        DeleteGroupNode(e.Value);
                        break;
                    case ListChangedType.ItemChanged:
                        UpdateGroupNode(e.Value);
                        break;
                }
            }
        }
        private void Company_DicChanged(object sender, DicChangedEventArgs<long, Company> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, DicChangedEventArgs<long, Company>>(Company_DicChanged), sender, e);
            }
            else
            {
                switch (e.ChangedType)
                {
                    case ListChangedType.ItemAdded:
                        AddNode(e.Value);
                        break;
                    case ListChangedType.ItemDeleted:
                        DeleteNode(e.Value);
                        break;
                    case ListChangedType.ItemChanged:
                        UpdateNode(e.Value);
                        break;
                }
            }
        }
        private void LoadAllNodes()
        {
            ICollection<CompanyGroup> cCompanyGroups = ContactManagerFacade.CompanyGroupManager.GetAll();


            foreach (CompanyGroup cCompanyGroup in cCompanyGroups)
            {
                CompanyGroupNode cgNode = AddGroupNode(cCompanyGroup);
                LoadCompanyNodes(cgNode);
            }
        }
        private void LoadCompanyNodes(CompanyGroupNode groupNode)
        {
            CompanyGroup cCompanyGroup = groupNode.CompanyGroup;
            // Sorting by name and inserting at index i keeps the children in the same order that
            // GetContactNodeInsertPos later computes for single inserts.
            List<Company> cp = cCompanyGroup.ItemsProxy.GetValues().OrderBy(c => c.Name).ToList();
            int italls = cp.Count;
            if (italls > 0)
            {
                for (int i = 0; i < italls; i++)
                {
                    Company p = cp[i];
                    AddNode(p, i, groupNode, true);
                }
            }
        }

        private CompanyGroupNode AddGroupNode(CompanyGroup pcg)
        {
            // An existing entry for the same id is replaced, so the dictionary points at the
            // newest node. The new node is appended after any existing top-level nodes.
            if (groupNodeDictionary.ContainsKey(pcg.Id))
                groupNodeDictionary.Remove(pcg.Id);
            var groupNode = new CompanyGroupNode(pcg);
            Nodes.Add(groupNode);
            groupNodeDictionary.Add(pcg.Id, groupNode);
            return groupNode;
        }

        private void DeleteGroupNode(CompanyGroup pcg)
        {
            if (!groupNodeDictionary.ContainsKey(pcg.Id))
                return;
            CompanyGroupNode groupNode = groupNodeDictionary[pcg.Id];
            Nodes.Remove(groupNode);
        }

        private void UpdateGroupNode(CompanyGroup pcg)
        {
            if (!groupNodeDictionary.ContainsKey(pcg.Id))
                return;
            CompanyGroupNode groupNode = groupNodeDictionary[pcg.Id];
            // The name is copied onto the group object the node holds, so UpdateText shows the new
            // name without the node being rebuilt.
            groupNode.CompanyGroup.Name = pcg.Name;
            groupNode.UpdateText();
        }

        private CompanyNode AddNode(Company company, int insertPos, CompanyGroupNode groupNode, bool buildedTree)
        {
            var oriContactNode = new CompanyNode(company);

            // A negative index leaves the node with the tree's default image.
            int imgIndex = GetImageIndex(oriContactNode);
            if (imgIndex >= 0)
            {
                oriContactNode.SelectedImageIndex = imgIndex;
                oriContactNode.ImageIndex = imgIndex;
            }

            string cpKey = groupNode.CompanyGroup.Id + "-" + company.Id;
            if (!nodeDictionary.ContainsKey(cpKey))
                nodeDictionary.Add(cpKey, oriContactNode);

            groupNode.Nodes.Insert(insertPos, oriContactNode);
            groupNode.UpdateText();

            // Expanding is only done for live additions, not during BuildTree, so the initial load
            // leaves groups collapsed.
            if (!groupNode.IsExpanded && !buildedTree)
            {
                groupNode.Expand();
            }

            return oriContactNode;
        }

        public IEnumerable<CompanyNode> GetCompanyNode(Company company)
        {
            // The company id is taken as everything after the first dash in the key. If no node
            // matches, DefaultIfEmpty yields a single null rather than an empty sequence.
            return
                nodeDictionary.Where(cpkvp => cpkvp.Key.Substring(cpkvp.Key.IndexOf('-') + 1) == company.Id.ToString())
                    .Select(cpkvp => cpkvp.Value).DefaultIfEmpty();
        }

        private void AddNode(Company company)
        {
            ICollection<CompanyGroup> cgs = company.GroupsProxy.GetValues();

            BeginUpdate();

            // A node is added under every group of the company that already has a group node.
            // Groups without a node, or where no insert position is found (-1), are skipped. The
            // selection ends on the last node that was added.
            int insertPos = -1;
            if (cgs.Count > 0)
            {
                foreach (CompanyGroup cg in cgs)
                {
                    if (groupNodeDictionary.ContainsKey(cg.Id))
                    {
                        CompanyGroupNode pcgN = groupNodeDictionary[cg.Id];
                        insertPos = GetContactNodeInsertPos(pcgN, company);
                        if (insertPos >= 0)
                        {
                            CompanyNode pN = AddNode(company, insertPos, pcgN, false);
                            SelectedNode = pN;
                        }
                    }
                }
            }

            EndUpdate();
        }

        /// <summary>
        /// Every node of the company goes, under whichever groups it stood, so an update whose
        /// groups changed leaves none behind.
        /// </summary>
        private void DeleteNode(Company pc)
        {
            BeginUpdate();
            foreach (var kvp in nodeDictionary.Where(k => k.Key.EndsWith("-" + pc.Id)).ToList())
            {
                // Every company node is added directly under a group node, so its parent can be
                // cast to CompanyGroupNode.
                CompanyGroupNode cgn = (CompanyGroupNode)kvp.Value.Parent;
                // UpdateText runs after the removal, so the group text reflects the reduced child
                // list.
                cgn.Nodes.Remove(kvp.Value);
                cgn.UpdateText();
                nodeDictionary.Remove(kvp.Key);
            }
            EndUpdate();
        }
        /// <summary>
        /// An update is done as delete then re-add, so a renamed or moved company takes its new
        /// sorted place.
        /// </summary>
        private void UpdateNode(Company pc)
        {
            DeleteNode(pc);
            AddNode(pc);
        }

        private int GetContactNodeInsertPos(CompanyGroupNode groupNode, Company company)
        {
            // The group's current companies are sorted by name, and the position is the last index
            // with an equal name. For names A, B, C and company B the result is 1, which matches
            // the order used by LoadCompanyNodes. If the company is not among the group's items,
            // the result is -1 and an error is logged with the group text and the company name.
            int pos =
                groupNode.CompanyGroup.ItemsProxy.GetValues().OrderBy(c => c.Name).ToList()
                    .FindLastIndex(c => c.Name == company.Name);
            if (pos < 0)
                LogManager.AddError(string.Format("【{0}】分组下插入的【{1}】公司结点不存在", groupNode.Text, company.Name));
            return pos;
        }

        private void InitializeComponent()
        {
            components = new Container();
            contextMenuStrip1 = new ContextMenuStrip(components);
            SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // CompanyTreeView
            // 
            ContextMenuStrip = contextMenuStrip1;
            ResumeLayout(false);
        }

        protected override void BuildContextMenu()
        {
            // The menu is rebuilt for the node that is currently selected. A node that does not
            // bind a menu, or that returns null items, leaves the menu empty.
            contextMenuStrip1.Items.Clear();

            if (SelectedNode is IBindContextMenuNode)
            {
                var bindMeunNode = SelectedNode as IBindContextMenuNode;
                ToolStripItem[] strips = bindMeunNode.GetMenuItems();
                if (strips != null)
                    contextMenuStrip1.Items.AddRange(strips);
            }
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            // Base handling runs first. The node's entity is then passed to SingletonFormManager
            // for the matching form type, and other node kinds such as group nodes open nothing.
            base.OnNodeMouseDoubleClick(e);
            if (e.Node is CompanyNode)
            {
                ICompany p = (e.Node as CompanyNode).Company;
                SingletonFormManager<CompanyForm>.Show(p);
            }
            else if (e.Node is PublicContactNode)
            {
                IPublicContact pc = (e.Node as PublicContactNode).PublicContact;
                SingletonFormManager<PublicConatctForm>.Show(pc);
            }
        }

        /// <summary>
        /// The stores outlive the tree, so their handlers are detached here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                XmppDaoBase<Company, CompanyQuery, CompanyS>.All.DicChanged -= Company_DicChanged;
                XmppDaoBase<CompanyGroup, CompanyGroupQuery, CompanyGroupS>.All.DicChanged -= CompanyGroup_DicChanged;
            }
            base.Dispose(disposing);
        }
    }
}
