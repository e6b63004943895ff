/*
 * Shows the frequent contacts under a single group node and keeps them in step with the frequent
 * contact manager. BuildTree rebuilds everything in name order, while the manager's add and remove
 * events, moved onto the UI thread, insert or drop single nodes. Chatter nodes are also indexed by
 * bare Jid so that online status changes can refresh their icons. Those status subscriptions are
 * detached on rebuild and on disposal. Double-clicking a node opens the chat, public contact or
 * private contact window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Entities;
using System.ComponentModel;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Help;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.ControlLib.Contact.Private;
using AlvaLix.Util;
using AlvaLix.Common.Nodes;

namespace AlvaLix.ControlLib.Common.Trees
{
    /// <summary>
    /// 常用联系人列表
    /// </summary>
    public class FrequentContactTreeView : AlvaLix.Common.Trees.ChatterTreeView, AlvaLix.Common.Trees.ITreeViewBulider
    {
        /// <summary>
        /// Created only by BuildTree; the add, remove and status handlers all use it, so BuildTree
        /// has to run before they fire.
        /// </summary>
        private FrequentContactGroupNode fcgroupNode;

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Every insert position is computed from this sequence sorted by name, so a node is added
        /// only for contacts that appear in it.
        /// </summary>
        private IEnumerable<FrequentContact> frequentContactList;


        /// <summary>
        /// 设置常用联系人列表
        /// </summary>       
        public IEnumerable<FrequentContact> FrequentContactList
        {
            set
            {
                this.frequentContactList = value;
            }
        }

        /// <summary>
        /// Maps a chatter's bare Jid to its node. Dictionary.Add throws on a Jid that is already
        /// present, so each chatter can hold only one entry.
        /// </summary>
        private Dictionary<string, FrequentContactNode> frequentChatterNodes = new Dictionary<string, FrequentContactNode>();


        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrequentContactTreeView()
        {
            InitializeComponent();

            // Skipped in the designer so that the manager services are not touched at design time.
            if (!base.DesignMode)
            {
                //获取本地常用联系人
                this.frequentContactList = LogManagerFacade.FrequentContactManager.FrequentContactList;

                Services.Log.LogManagerFacade.FrequentContactManager.OnAddEvent += FrequentContactManager_OnAddEvent;
                Services.Log.LogManagerFacade.FrequentContactManager.OnRemoveEvent += FrequentContactManager_OnRemoveEvent;
            }
        }

        void FrequentContactManager_OnAddEvent(object sender, EventArgs e)
        {
            // Manager events may arrive off the UI thread. The handler re-posts itself with
            // BeginInvoke, returns, and then runs again on the control's thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ListChangedEventHandler(FrequentContactManager_OnAddEvent), new object[] { sender, e });
                return;
            }

            // The added frequent contact arrives as the event sender, not in the event args.
            IFrequentContact fc = sender as IFrequentContact;

            AddFrequentContactNode(fc);

        }

        void FrequentContactManager_OnRemoveEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ListChangedEventHandler(FrequentContactManager_OnRemoveEvent), new object[] { sender, e });
                return;
            }

            IFrequentContact fc = sender as IFrequentContact;
            System.Windows.Forms.TreeNode removeNode = null;

            // Chatter nodes are found through the Jid map. Other contacts are found by scanning
            // the group's children for a Tag that is the very same object as the sender.
            if (fc.ContactObject is ChatterWrapper)
            {
                IChatter chatter = (fc.ContactObject as ChatterWrapper).Chatter;
                removeNode = frequentChatterNodes[chatter.Jid.Bare];
                frequentChatterNodes.Remove(chatter.Jid.Bare);
            }
            else
            {

                foreach (System.Windows.Forms.TreeNode node in fcgroupNode.Nodes)
                {
                    if (node.Tag == fc)
                    {
                        node.Tag = null;
                        removeNode = node;
                        break;
                    }
                }
            }

            if (removeNode != null)
                fcgroupNode.Nodes.Remove(removeNode);

            // An emptied group is collapsed so that its expand state matches having no children.
            if (fcgroupNode.Nodes.Count == 0 && fcgroupNode.IsExpanded)
                fcgroupNode.Collapse();

            fcgroupNode.UpdateText();
        }
        #endregion

        #region imp
        /// <summary>
        /// 重新构造树
        /// </summary>
        public void BuildTree()
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the tree repaints once at the end
            // rather than after every node.
            base.BeginUpdate();

            this.Nodes.Clear();
            // Status handlers from the previous build are detached before the map is cleared;
            // without this, old chatters would keep calling into this view for nodes no longer
            // shown.
            foreach (FrequentContactNode oldNode in frequentChatterNodes.Values)
            {
                IFrequentContact oldFc = oldNode.Entity as IFrequentContact;
                if (oldFc != null && oldFc.ContactObject is ChatterWrapper)
                {
                    IChatter oldChatter = (oldFc.ContactObject as ChatterWrapper).Chatter;
                    if (oldChatter != null)
                        oldChatter.OnStatusChanged -= new EventHandler<OnlineStatusEventArgs>(HandleOnFrequentContactChanged);
                }
            }
            frequentChatterNodes.Clear();
            int index = GetImageIndex("treeNodeCollapse");

            fcgroupNode = new FrequentContactGroupNode();
            fcgroupNode.ImageIndex = index;
            fcgroupNode.SelectedImageIndex = index;
            this.Nodes.Add(fcgroupNode);

            fcgroupNode.ExpandAll();

            // This uses the same name ordering as GetContactNodeInsertPos, so in this loop each
            // node lands at the end. For example, the names Ann, Bob and Cy are inserted at
            // positions 0, 1 and 2 in turn.
            IEnumerable<FrequentContact> list = from f in frequentContactList orderby f.Name select f;


            foreach (FrequentContact fc in list)
            {
                if (fc.ContactObject != null)
                {
                    AddFrequentContactNode(fc);
                }
            }

            fcgroupNode.Expand();
            base.EndUpdate();
        }

        /// <summary>
        /// 双击弹出对话框
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);

            // Only a chatter defers its window until after the branches; public and private
            // contacts open their forms directly.
            IChatter chatter = null;
            if (e.Node is FrequentContactNode)
            {
                IFrequentContact fc = (e.Node as FrequentContactNode).Entity as IFrequentContact;
                if (fc.ContactObject is IChatterWrapper)
                {
                    chatter = (fc.ContactObject as IChatterWrapper).Chatter;
                }
                else if (fc.ContactObject is IPublicContact)
                {
                    IPublicContact pcf = fc.ContactObject as IPublicContact;
                    SingletonFormManager<PublicConatctForm>.Show(pcf);
                }
                else if (fc.ContactObject is IPrivateContact)
                {
                    IPrivateContact pact = fc.ContactObject as IPrivateContact;
                    SingletonFormManager<PrivateConatctForm>.Show(pact);
                }
            }

            if (chatter != null)
            {
                SingletonFormManager<AlvaLix.Forms.ChatForm>.Show(chatter);
            }


        }

        /// <summary>
        /// Builds a node for one contact: it picks the image from the node, tags the node with the
        /// contact and inserts it at the contact's sorted position. A negative position means the
        /// contact is not in frequentContactList, so the node is dropped. Chatter nodes are then
        /// registered by bare Jid and subscribed to status changes, and the group's text is
        /// refreshed.
        /// </summary>
        private void AddFrequentContactNode(IFrequentContact fc)
        {
            FrequentContactNode fcNode = new FrequentContactNode(fc);
            int index = GetImageIndex(fcNode);
            fcNode.SelectedImageIndex = index;
            fcNode.ImageIndex = index;

            fcNode.Tag = fc;

            int insertPos = GetContactNodeInsertPos(fc);

            if (insertPos < 0)
            {
                return;
            }
            fcgroupNode.Nodes.Insert(insertPos, fcNode);

            if (fc.ContactObject is ChatterWrapper)
            {
                IChatter chatter = (fc.ContactObject as ChatterWrapper).Chatter;

                if (chatter != null)
                {
                    frequentChatterNodes.Add(chatter.Jid.Bare, fcNode);
                    chatter.OnStatusChanged += new EventHandler<OnlineStatusEventArgs>(HandleOnFrequentContactChanged);
                }
            }

            fcgroupNode.UpdateText();
        }

        /// <summary>
        /// Sorts the list by name and returns the last index whose name matches the contact's, or
        /// -1 after logging an error. With the names Amy, Bo, Bo, Cy, a contact named Bo gets 2.
        /// Matching is by name only.
        /// </summary>
        private int GetContactNodeInsertPos(IFrequentContact fc)
        {
            IEnumerable<FrequentContact> tmp = from f in frequentContactList orderby f.Name select f;

            int pos = tmp.ToList().FindLastIndex((f) => (f.Name == fc.Name));

            if (pos < 0)
            {
                LogManager.AddError(string.Format("插入的【{0}】常用联系人结点不存在", fc.Name));
            }

            return pos;
        }

        private void HandleOnFrequentContactChanged(object sender, OnlineStatusEventArgs e)
        {
            IChatter chatter = sender as IChatter;

            // Status changes from chatters with no node here are ignored. The check comes before
            // the thread switch, so unrelated events are never marshalled.
            if (frequentChatterNodes.ContainsKey(chatter.Jid.Bare))
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new EventHandler<OnlineStatusEventArgs>(HandleOnFrequentContactChanged), new object[] { sender, e });
                    return;
                }

                FrequentContactNode fcNode = frequentChatterNodes[chatter.Jid.Bare];
                // The image index is recomputed from the node to show the new online state, and
                // then the group text is refreshed.
                int index = GetImageIndex(fcNode);
                fcNode.ImageIndex = index;
                fcNode.SelectedImageIndex = index;

                fcgroupNode.UpdateText();
            }
        }


        /// <summary>
        /// 构造右键上下文菜单
        /// </summary>
        protected override void BuildContextMenu()
        {
            // The menu is refilled from the selected node every time. A node that binds no menu,
            // or returns null items, leaves it empty.
            contextMenuStrip1.Items.Clear();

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


        /// <summary>
        /// Dispose方法
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Walks the contact list rather than the Jid map, detaching each chatter's status
            // handler and removing its entry before the base disposal.
            foreach (FrequentContact fc in frequentContactList)
            {
                // 这里需要去掉聊天对象的 OnStatusChange 事件
                // 因为作为聊天对象，只关注了分组结点的改变事件
                // 而并没有其他的关注
                if (fc.Type == ContactType.Chater)
                {
                    if (fc.ContactObject != null)
                    {
                        IChatter chatter = (fc.ContactObject as ChatterWrapper).Chatter;
                        if (chatter != null)
                        {
                            chatter.OnStatusChanged -= new EventHandler<OnlineStatusEventArgs>(HandleOnFrequentContactChanged);
                            frequentChatterNodes.Remove(chatter.Jid.Bare);
                        }
                    }
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the context menu owned by the components container and sets it as the control's
        /// ContextMenuStrip, which BuildContextMenu refills.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.ContextMenuStrip = contextMenuStrip1;
            this.ResumeLayout(false);
        }
    }
}
