/*
 * Holds event data for a tree node's online state change: the affected node, exposed as
 * ParentNode, and a flag telling whether it is online. Both values are fixed in the constructor
 * and can only be read afterwards.
 */
using System;

namespace AlvaLix.Common.Trees
{
    public class ChangeOnlineStateEventArgs : EventArgs
    {
        private System.Windows.Forms.TreeNode node;
        private bool ifOnline;

        /// <summary>
        /// 变化的结点
        /// </summary>
        public System.Windows.Forms.TreeNode ParentNode { get { return node; } }

        /// <summary>
        /// 是否为联机的
        /// </summary>
        public bool IfOnline { get { return ifOnline; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="ifOnline"></param>
        public ChangeOnlineStateEventArgs(System.Windows.Forms.TreeNode parentNode, bool ifOnline)
        {
            node = parentNode;
            this.ifOnline = ifOnline;
        }
    }
}
