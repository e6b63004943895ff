/*
 * Keeps a map from each chatter's bare JID to the tree node showing it, subscribing to that
 * chatter's status-change event when the node is registered and unsubscribing when it is removed
 * or the view is disposed. Status events may arrive off the UI thread, so they are marshalled onto
 * it; the node is then refreshed and its image recomputed. When a chatter crosses between offline
 * and any online state, the captions of ancestor department nodes are refreshed and the parent's
 * online count is adjusted. Subclasses register nodes and fill in the virtual count and change
 * hooks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Common.Nodes;
using AlvaLix.Resource;
using AlvaLix.Entities.Impl;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.ControlLib.Common.Trees;

namespace AlvaLix.Common.Trees
{
    public class ChatterTreeView : MessageNotifyTreeView
    {
        /// <summary>
        /// Keyed by bare JID, so there is one node per chatter whatever resource it signs in from.
        /// </summary>
        private Dictionary<string, ChatterNode> chatterNodes = new Dictionary<string, ChatterNode>();

        public ChatterTreeView()
        {
            InitializeComponent();
        }

        #region protected methods

        /// <summary>
        /// A chatter that is null is skipped. If the JID is already registered, the first node is
        /// kept and no second subscription is made, so the handler runs once per status change.
        /// </summary>
        protected void RegisterChatterNode(IChatterWrapper chatterWrapper, ChatterNode chatterNode)
        {
            if (chatterWrapper.Chatter != null &&
                !chatterNodes.ContainsKey(chatterWrapper.Chatter.Jid.Bare))
            {
                chatterNodes.Add(chatterWrapper.Chatter.Jid.Bare, chatterNode);
                // The subscription lives as long as the map entry; UnRegisterChatterNode and
                // Dispose are the only places it is undone.
                chatterWrapper.Chatter.OnStatusChanged += new EventHandler<OnlineStatusEventArgs>(HandleOnChatterChanged);
            }
        }

        /// <summary>
        /// The handler is detached before the entry is removed. A new delegate with the same target
        /// and method compares equal, so this -= removes the one added at registration. Returns the
        /// removed node, or null when the chatter is null or was never registered.
        /// </summary>
        protected ChatterNode UnRegisterChatterNode(IChatterWrapper chatterWrapper)
        {
            if (chatterWrapper.Chatter != null &&
                chatterNodes.ContainsKey(chatterWrapper.Chatter.Jid.Bare))
            {
                chatterWrapper.Chatter.OnStatusChanged -= new EventHandler<OnlineStatusEventArgs>(HandleOnChatterChanged);

                return RemoveChatterNode(chatterWrapper);
            }

            return null;
        }

        /// <summary>
        /// Used only by Dispose, which clears the whole map afterwards instead of removing entries
        /// one by one.
        /// </summary>
        private void RemoveChatterStatusChangedEvent(IChatterWrapper chatterWrapper)
        {
            if (chatterWrapper.Chatter != null &&
                chatterNodes.ContainsKey(chatterWrapper.Chatter.Jid.Bare))
            {
                chatterWrapper.Chatter.OnStatusChanged -= new EventHandler<OnlineStatusEventArgs>(HandleOnChatterChanged);
            }
        }

        /// <summary>
        /// Reads Chatter.Jid without a null check, so callers must have checked Chatter first, as
        /// UnRegisterChatterNode does.
        /// </summary>
        private ChatterNode RemoveChatterNode(IChatterWrapper chatterWrapper)
        {
            string key = chatterWrapper.Chatter.Jid.Bare;

            if (chatterNodes.ContainsKey(key))
            {
                ChatterNode ret = chatterNodes[key];
                chatterNodes.Remove(key);
                return ret;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Events for chatters that are no longer in the map are dropped here, before any
        /// cross-thread posting.
        /// </summary>
        private void HandleOnChatterChanged(object sender, OnlineStatusEventArgs e)
        {
            IChatter chatter = sender as IChatter;
            if (!chatterNodes.ContainsKey(chatter.Jid.Bare))
            {
                return;
            }

            if (InvokeRequired)
            {
                // Posts this same handler with the same arguments to the UI thread without
                // waiting; that second call takes the else branch.
                BeginInvoke(new EventHandler<OnlineStatusEventArgs>(HandleOnChatterChanged), sender, e);
                return;
            }
            else
            {
                
                ChatterNode node = chatterNodes[chatter.Jid.Bare];
                node.Refresh();

                int imageIndex = GetImageIndex(node);
                node.ImageIndex = imageIndex;
                node.SelectedImageIndex = imageIndex;

                //假如在离线与任一在线状态之间变化，则矫正top node的名字
                if ((e.NewStatus == OnlineStatus.Offline) != (e.OldStatus == OnlineStatus.Offline))
                {
                    if (node.Parent != null)
                    {
                        RecursiveUpdateNodeText(node.Parent);
                        ChangeOnlineStateCount(node.Parent, e.NewStatus != OnlineStatus.Offline);
                    }
                }

                //处理更新事件
                OnAfterChatterChanged(node, e.NewStatus, e.OldStatus);
            }
        }

        /// <summary>
        /// Climbs from the given node to the root. Only DepartmentNode and DepartmentRootNode
        /// recompute their text; any other node is passed through.
        /// </summary>
        private void RecursiveUpdateNodeText(TreeNode node)
        {
            //当是部门节点的时候
            if(node is DepartmentNode)
            {
                DepartmentNode deptNode = node as DepartmentNode;
                deptNode.UpdateText();
            }
            else if(node is DepartmentRootNode)
            {
                DepartmentRootNode rootNode = node as DepartmentRootNode;
                rootNode.UpdateText();
            }

            //递归
            TreeNode parentNode = node.Parent;

            if (parentNode != null)
            {
                RecursiveUpdateNodeText(parentNode);
            }
        }

        /// <summary>
        /// Called after every status change handled on the UI thread, including changes between two
        /// online states.
        /// </summary>
        protected virtual void OnAfterChatterChanged(TreeNode curNode, OnlineStatus newStatus, OnlineStatus oldStatus)
        {
            //empty implement here
        }

        protected virtual void DoRemove(IChatterWrapper chatterWrapper)
        {
            //empty implement here
        }

        protected virtual ChatterNode DoAdd(IChatterWrapper chatterWrapper)
        {
            //empty implement here
            return null;
        }

        /// <summary>
        /// Event-handler shaped entry point that moves the work onto the UI thread and then
        /// forwards to the virtual ChangeOnlineStateCount.
        /// </summary>
        protected void OnChangeOnlineStateCount(object sender, ChangeOnlineStateEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ChangeOnlineStateEventArgs>(OnChangeOnlineStateCount), sender, e);
                return;
            }

            ChangeOnlineStateCount(e.ParentNode, e.IfOnline);
        }
        
        /// <summary>
        /// Does nothing here; a subclass that shows online counts overrides it. ifOnline true means
        /// one more chatter is online under parentNode.
        /// </summary>
        protected virtual void ChangeOnlineStateCount(TreeNode parentNode, bool ifOnline)
        { 
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets the view's default node image index, used by nodes that have no image of their own.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            
            //
            // this
            //
            
            this.ImageIndex = 12;
            this.SelectedImageIndex = 12;
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Detaches every registered chatter's status handler and the node's message subscriptions
        /// before clearing the map. Without this, the chatter objects would keep calling into a
        /// disposed control. It runs for both values of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (ChatterNode node in chatterNodes.Values)
            {
                RemoveChatterStatusChangedEvent(node.ChatterWrapper);
                UnSubscribeMessageEvent(node);
            }
            chatterNodes.Clear();

            base.Dispose(disposing);
        }
    }
}
