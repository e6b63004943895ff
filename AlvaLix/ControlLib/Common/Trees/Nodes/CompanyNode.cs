/*
 * Tree node for a company, with the company name read once in the constructor as its text. Each
 * menu request builds fresh items from ContactObjectMenuItems, and the company is returned as the
 * node's entity.
 */
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Common.MenuItems;
using AlvaLix.Common.Nodes;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
    /// <summary>
    /// 往来单位结点
    /// </summary>
    public class CompanyNode : TreeNodeBase
    {
        private readonly ICompany company;

        public CompanyNode(ICompany company)
            : base(company.Name)
        {
            this.company = company;
        }

        public ICompany Company
        {
            get { return company; }
        }

        protected override ToolStripItem[] DoGetMenuItems()
        {
            return new ContactObjectMenuItems(company).GetMenuItems();
        }

        protected override object DoGetEntity()
        {
            return company;
        }
    }
}
