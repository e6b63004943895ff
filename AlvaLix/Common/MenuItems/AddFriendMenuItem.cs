/*
 * Context-menu item that opens the shared add-friend dialog for the clicked colleague. It is
 * enabled only for a contact that is not yet in Friend.All: either a wrapped chatter, or a
 * frequent contact of the colleague type.
 */
using System;
using System.Windows.Forms;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Main;
using AlvaLix.Forms;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 右键菜单中添加为好友菜单项
    /// </summary>
    public class AddFriendMenuItem : BaseMenuItem
    {
        /// <summary>
        /// 菜单项构造函数
        /// </summary>
        public AddFriendMenuItem()
            : base(AppMessage.GetMessage(Resources.MenuItemText17))
        {
            this.Image = Resources.user_add;
        }

        /// <summary>
        /// 菜单项单击事件响应方法
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            AddFriendsForm dialog = AddFriendsForm.Instance;

            // If there is no data source, or its entity is not an IColleague, the dialog still
            // opens, but with a null colleague.
            IColleague cc = (DataSource == null) ? null :
                           (DataSource.Entity as IColleague);
            // The colleague is set before showing or activating, so an already open dialog
            // switches to the newly clicked contact.
            dialog.Colleague = cc;
            if (dialog.Visible)
            {
                dialog.Activate();
            }
            else
            {
                // The main form owns the dialog when it is first shown.
                dialog.Show(MainForm.Instance);
            }
        }

        /// <summary>
        /// 菜单项enable
        /// </summary>		
        protected override bool IsEnabled(bool enabled)
        {
            // Starts false, so a null ContactObject or one of any other type leaves the item
            // disabled.
            bool rs =  false;
            if (ContactObject != null)
            {
                //在搜索列表加载时候加载过一次，IColleague包含IChatter类型，所以在此时进行判断菜单是否可用
                if (ContactObject is IChatterWrapper)
                {
                    var chatter = (ContactObject as IChatterWrapper).Chatter;
                    // Friends are keyed by bare JID. A wrapper with no chatter disables the item.
                    rs = chatter == null ? false : !Friend.All.ContainsKey(chatter.Jid.Bare);
                }
                //查找联系人，IChatter控件没有类型，使用默认图片，在此加载判断菜单是否可用
                //IFrequentContact包含IChatterWrapper类型，所以IChatter为判定IChatterWrapper类型，IFrequentContact为判定IFrequentContact类型
                else if (ContactObject is IFrequentContact)
                {
                    // Both checks must pass: the contact is a colleague, and its Key is not
                    // already a friend.
                    rs = ((ContactObject as IFrequentContact).Type == ContactType.Colleague) &&
                        (!Friend.All.ContainsKey((ContactObject as IFrequentContact).Key));
                }
            }
            return rs;
        }
    }
}
