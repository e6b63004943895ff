/*
 * Opens the matching detail window for the item's contact object by testing its type in order.
 */
using System;
using AlvaLix.ControlLib;
using AlvaLix.Common.ContactPerson;
using AlvaLix.ControlLib.Contact.Private;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.Entities;
using AlvaLix.Services;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 查看联系人详细资料：同事、好友打开详细资料窗口（自己打开个人资料），私人、公共联系人打开各自的联系人窗口
    /// </summary>
    public class ContactPersonDetailMenuItem : BaseMenuItem
    {
        public ContactPersonDetailMenuItem(string label)
            : base(label)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            IContactObject co = this.ContactObject;
            // Chatter wrappers are tested first, so an object that is also a private or public
            // contact takes this branch.
            if (co is IChatterWrapper)
            {
                IChatter chatter = (co as IChatterWrapper).Chatter;
                // The self check needs a chatter. A wrapper without one always opens the general
                // detail form.
                if (chatter != null && ManagerFacade.MyProfileManager.IsMyselfChatter(chatter))
                {
                    MyselfDetailForm.Show();
                }
                else
                {
                    SingletonFormManager<ContactPeronDetailForm>.Show(co as IChatterWrapper);
                }
            }
            else if (co is IPrivateContact)
            {
                SingletonFormManager<PrivateConatctForm>.Show(co as IPrivateContact);
            }
            else if (co is IPublicContact)
            {
                SingletonFormManager<PublicConatctForm>.Show(co as IPublicContact);
            }
        }

        /// <summary>
        /// The item is on for any contact object, including types that none of the branches above
        /// handle; for those, a click does nothing.
        /// </summary>
        protected override bool IsEnabled(bool enabled)
        {
            return this.ContactObject != null;
        }
    }
}
