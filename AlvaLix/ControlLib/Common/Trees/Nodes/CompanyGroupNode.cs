/*
 * Tree node for a company group: it shows the group name with a count in brackets, builds its
 * context menu items from the group and hands the group back as its entity.
 */
using System.Windows.Forms;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;

using AlvaLix.Common.MenuItems;
using AlvaLix.Common.Nodes;

using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
    /// <summary>
    /// 单位的分组结点
    /// </summary>
    public class CompanyGroupNode : TreeNodeBase, IUpdateNodeCount
    {
        public CompanyGroup cg;

        public CompanyGroupNode(CompanyGroup cg)
            : base(cg.Name)
        {
            this.cg = cg;
            // The first count comes from the group's items, e.g. "Sales (3)" for three items,
            // while UpdateText counts child nodes, so the two can differ until children are
            // loaded.
            this.Text = this.cg.Name + " (" + this.cg.ItemsProxy.Count + ")";
        }

        public CompanyGroup CompanyGroup
        {
            get { return this.cg; }
        }

        #region 编辑

        protected override ToolStripItem[] DoGetMenuItems()
        {
            var co = new ContactObjectMenuItems(cg);

            return co.GetMenuItems();
        }

        #endregion

        protected override object DoGetEntity()
        {
            return cg;
        }

        public override bool IsGroupNode
        {
            get { return true; }
        }


        /// <summary>
        /// Call after children are added or removed so the bracketed number matches the child node
        /// count.
        /// </summary>
        public virtual void UpdateText()
        {
            this.Text = this.cg.Name + " (" + this.Nodes.Count + ")";
        }

    }
}
