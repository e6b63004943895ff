/*
 * A tree node for a friend. The friend is passed to ChatterNode as its chatter wrapper and is also
 * kept here with its IFriend type.
 */
using System.Windows.Forms;
using AlvaLix.Common.MenuItems;
using AlvaLix.Entities;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 好友结点
    /// </summary>
    public class FriendNode : ChatterNode
    {
        private readonly IFriend friend;

        public FriendNode(IFriend friend)
            : base(friend)
        {
            this.friend = friend;
        }

        public IFriend Friend
        {
            get { return friend; }
        }

        protected override ToolStripItem[] DoGetMenuItems()
        {
            // Menu items are built fresh from the friend on each call.
            return new ContactObjectMenuItems(friend).GetMenuItems();
        }

        protected override object DoGetEntity()
        {
            return friend;
        }
    }
}
