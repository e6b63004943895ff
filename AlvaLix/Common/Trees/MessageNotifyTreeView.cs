/*
 * Tree view that makes nodes flash when they report a new message. SubscribeMessageEvent attaches
 * to nodes implementing IMessageNotify, and an arriving message queues the sender node on the UI
 * thread. A 500 ms timer then alternates queued nodes between the message icon and their own
 * image. A node leaves the queue, with its own image restored, once its message is removed or it
 * is no longer in this tree, and the timer stops when the queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvaLix.ControlLib.Common.Trees.Nodes;

namespace AlvaLix.Common.Trees
{
    /// <summary>
    /// 有未读消息的结点闪烁“消息到达”图标，直到消息被读取
    /// </summary>
    public class MessageNotifyTreeView : TreeViewBase
    {
        private readonly List<TreeNode> flashingNodes = new List<TreeNode>();
        /// <summary>
        /// Records the nodes subscribed through this tree so that Dispose can detach from each of
        /// them.
        /// </summary>
        private readonly List<IMessageNotify> subscribed = new List<IMessageNotify>();
        private readonly Timer flashTimer = new Timer();
        private bool flashOn;

        public MessageNotifyTreeView()
        {
            flashTimer.Interval = 500;
            flashTimer.Tick += flashTimer_Tick;
        }

        /// <summary>
        /// 是否提示新消息
        /// </summary>
        public bool NeedMessageNotify { get; set; }

        public void SubscribeMessageEvent(TreeNode node)
        {
            IMessageNotify notify = node as IMessageNotify;
            if (notify != null)
            {
                notify.OnMessageArrived += OnNodeMessageArrived;
                subscribed.Add(notify);
            }
        }

        public void UnSubscribeMessageEvent(TreeNode node)
        {
            IMessageNotify notify = node as IMessageNotify;
            if (notify != null)
            {
                notify.OnMessageArrived -= OnNodeMessageArrived;
                subscribed.Remove(notify);
            }
        }

        private void OnNodeMessageArrived(object sender, EventArgs e)
        {
            // This check runs before marshalling, so a message arriving while NeedMessageNotify is
            // false is not queued.
            if (!NeedMessageNotify || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnNodeMessageArrived), sender, e);
                return;
            }
            TreeNode node = sender as TreeNode;
            // A node already flashing is not added again, so repeated messages keep a single
            // entry.
            if (node != null && !flashingNodes.Contains(node))
            {
                flashingNodes.Add(node);
                flashTimer.Start();
            }
        }

        private void flashTimer_Tick(object sender, EventArgs e)
        {
            flashOn = !flashOn;
            // Walking backwards lets RemoveAt drop entries without skipping the one after.
            for (int i = flashingNodes.Count - 1; i >= 0; i--)
            {
                TreeNode node = flashingNodes[i];
                // TreeView differs from this when the node has been removed from this tree or
                // moved to another one.
                bool read = ((IMessageNotify)node).MsgRemoved || node.TreeView != this;
                // A read node always gets its own image back, whatever phase the flash is in.
                int index = flashOn && !read ? GetImageIndex("MsgArrival") : GetImageIndex(node);
                node.ImageIndex = index;
                node.SelectedImageIndex = index;
                if (read)
                {
                    flashingNodes.RemoveAt(i);
                }
            }
            if (flashingNodes.Count == 0)
            {
                flashTimer.Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A node's subscription is held by the unread queues, which outlive the tree.
                foreach (IMessageNotify notify in subscribed.ToArray())
                {
                    notify.OnMessageArrived -= OnNodeMessageArrived;
                }
                subscribed.Clear();
                flashTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
