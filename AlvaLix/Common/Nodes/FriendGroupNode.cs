/*
 * Provides a tree node for a friend group whose text is the group name followed by the online and
 * total friend counts. For example, a group "Team" with 5 friends, 2 of them not offline, reads
 * "Team(2/5)". The constructor sets the text once, and it is recomputed only when UpdateText runs
 * again. The context menu offers one shared add-friend item whose click brings up the add-friends
 * form over the main form.
 */
using System;
using System.Windows.Forms;
using AlvaLix.ControlLib.Common.Trees.Nodes; 
using AlvaLix.Common.MenuItems;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.Nodes
{
    public class FriendGroupNode : TreeNodeBase, IUpdateNodeCount
    {
        private static readonly ToolStripSeparator toolStripSeparator1 = new ToolStripSeparator();
        /// <summary>
        /// The item is static, so one instance is shared by every group node. Its handler is static
        /// too, so a click does not depend on which group the menu was opened on.
        /// </summary>
        private static readonly BaseMenuItem addFriendMenuItem = new BaseMenuItem(AppMessage.GetMessage(Resources.MenuItemText24), addFriendMenuItem_Click);

        private IFriendGroup friendGroup;
        public IFriendGroup FriendGroup
        {
            get { return friendGroup; }
            set { friendGroup = value; }
        }
        private bool editable = true;

        public FriendGroupNode(IFriendGroup friendGroup)
            : base(friendGroup.Name)
        {
            this.friendGroup = friendGroup;

            UpdateText();
        }

        /// <summary>
        /// Reuses the single AddFriendsForm instance, restoring it from minimized or maximized to
        /// normal before showing it owned by the main form and raising it to the front.
        /// </summary>
        private static void addFriendMenuItem_Click(Object sender, System.EventArgs e)
        {
            Main.AddFriendsForm addFriendForm = Main.AddFriendsForm.Instance;
            addFriendForm.WindowState = FormWindowState.Normal;
            addFriendForm.Show(Forms.MainForm.Instance);
            addFriendForm.BringToFront();
        }

        public bool IsEditable
        {
            get
            {
                return editable;
            }
            set
            {
                editable = value;
            }
        }

        #region IUpdateNode Members

        public int OnlineCount
        {
            get
            {
                // Counts each friend whose chatter state is anything other than Offline, so
                // friends in any non-offline state count toward the online total.
                int result = 0;
                foreach (var item in friendGroup.Friends)
                {
                    // The cast to the concrete Friend type gives access to the friend's Chatter
                    // and its online state.
                    Entities.Impl.Friend friend = (Entities.Impl.Friend)item;
                    if (friend.Chatter.OnlineState != OnlineStatus.Offline)
                    {
                        result++;
                    }
                }
                return result;
            }
        }

        #endregion

        #region IDataSource Members

        public object DataSourceObject
        {
            get { return friendGroup; }
        }

        #endregion


        #region IMenuItem Members

        protected override ToolStripItem[] DoGetMenuItems()
        {
            ToolStripItem[] result = null;
            if (editable)
            {
                result = new ToolStripItem[] { addFriendMenuItem };  
            }
            else
            {
                result = new ToolStripItem[] { addFriendMenuItem};
            }
            return result;
        }

        #endregion

        #region ISelectable Members

        protected override object DoGetEntity()
        {
            return friendGroup;
        }

        #endregion
        public override bool IsGroupNode
        {
            get { return true; }
        }

        public void UpdateText()
        {
            // OnlineCount walks the whole friend list each time the text is rebuilt.
            base.Text = friendGroup.Name + "(" + OnlineCount + "/" + friendGroup.Friends.Count + ")";
            // Until the node is in a tree there is nothing to repaint. Once it is, only this
            // node's bounds are invalidated, not the whole tree.
            if (TreeView != null)
            {
                TreeView.Invalidate(this.Bounds);
            }
        }
    }
}
