/*
 * Shows a colleague as a chatter tree node and keeps the colleague so that both the context menu
 * and the selected entity come from it. When the colleague has a main position, its name is added
 * to the node's extra info text.
 */
using AlvaLix.Common.MenuItems;
using AlvaLix.Entities;
using System.Windows.Forms;

namespace AlvaLix.Common.Nodes
{
    public class ColleagueNode : ChatterNode
    {
        private IColleague colleague;
        public IColleague Colleague
        {
            get { return colleague; }
            set { colleague = value; }
        }

        public ColleagueNode(IColleague colleague)
            : base(colleague) 
        {
            this.colleague = colleague;
            // A colleague without a main position gets no extra info text.
            if (colleague.MainPosition != null)
            {
                AppendInfoForText(colleague.MainPosition.Name, string.Empty);
            }
        }

        #region IMenuItem Members

        protected override ToolStripItem[] DoGetMenuItems()
        {
            // A new ContactObjectMenuItems is built from the stored colleague on each menu
            // request.
            ContactObjectMenuItems menuItems = new ContactObjectMenuItems(colleague);
            return menuItems.GetMenuItems();
        }

        #endregion

        #region ISelectable Members

        protected override object DoGetEntity()
        {
            return colleague;
        }
        #endregion
    }
}
