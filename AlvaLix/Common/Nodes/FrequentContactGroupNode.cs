/*
 * Tree group node that holds frequent-contact child nodes and labels itself with its title plus an
 * online/total count. The online count is recomputed from the children on each read, and the label
 * only changes when UpdateText runs; the node has no entity and no menu.
 */
using System.Windows.Forms;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.ControlLib.Common.Trees.Nodes;

using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
namespace AlvaLix.Common.Nodes
{
    public class FrequentContactGroupNode : TreeNodeBase, IUpdateNodeCount
    {
        public FrequentContactGroupNode() :
            base(AppMessage.GetMessage(Resources.NodeTitle01))
        {
            // Name keeps the bare title so UpdateText can rebuild Text without stacking earlier
            // counts.
            this.Name = this.Text;
            this.UpdateText();
        }
        public int OnlineCount
        {
            get
            {
                int iOnlineCount = 0;
                // Each child is cast to FrequentContactNode.
                foreach (FrequentContactNode node in this.Nodes)
                {
                    // Only contacts wrapping a chatter that is non-null and not Offline are
                    // counted.
                    if ((node.Entity as FrequentContact).ContactObject is IChatterWrapper)
                    {                        
                        IChatter chatter = ((node.Entity as FrequentContact).ContactObject as ChatterWrapper).Chatter;
                        if (chatter != null)
                        {
                            if (chatter.OnlineState != OnlineStatus.Offline)
                            {
                                iOnlineCount++;
                            }
                        }
                    }
                }
                return iOnlineCount;
            }
        }

        protected override ToolStripItem[] DoGetMenuItems()
        {
            return null;
        }

        protected override object DoGetEntity()
        {
            return null;
        }
        public override bool IsGroupNode
        {
            get
            {
                return true;
            }
        }
        public void UpdateText()
        {          
            // With title "Friends", 2 of 5 children online gives "Friends(2/5)".
            this.Text = Name + "(" + this.OnlineCount + "/" + Nodes.Count + ")";
            // A node not yet attached to a tree has no TreeView; otherwise only this node's bounds
            // are repainted.
            if (this.TreeView != null)
            {
                this.TreeView.Invalidate(this.Bounds);
            }
        }
    }
}
