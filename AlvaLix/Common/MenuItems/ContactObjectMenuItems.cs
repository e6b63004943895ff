/*
 * Builds the right-click menus for entries in the contact trees and holds the click handlers
 * behind those menu items. An instance wraps one selected object, and GetMenuItems picks a builder
 * by the object's interface type. Each builder returns an array of ToolStripItem, drawn mostly
 * from static items that all menus share. When an item is clicked, its handler reads the target
 * entity from the sender item's DataSource, usually asks for confirmation, and then calls a
 * manager facade or opens a form. Menu building and click handling are linked through each item's
 * DataSource, which must wrap the clicked entity before the handler runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Resource.Properties;
using AlvaLix.Entities;
using AlvaLix.Entities.Security;
using AlvaLix.Entities.Help;
using AlvaLix.ControlLib;
using AlvaLix.ControlLib.Common.MenuItems;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Entities.Impl;
using agsXMPP.protocol.iq.roster;
using AlvaLix.Forms;
using AlvaLix.Resource;
using AlvaLix.ControlLib.Contact.Company;
using AlvaLix.Services.Contact;
using AlvaLix.ControlLib.Contact.Private;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Common.Trees;
using AlvaLix.Skin;
using agsXMPP;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 联系人项的菜单功能。
    /// </summary>
    public class ContactObjectMenuItems
    {
        #region 属性

        /// <summary>
        /// These items are static, so one instance of each is reused by every menu built here that
        /// lists it. A ToolStripItem has a single owner, so adding it to a newly built menu removes
        /// it from the menu it was last shown in. The public fields can also be reached from
        /// outside this class.
        /// </summary>
        public static ChatMenuItem chatMenuItem = new ChatMenuItem(Resources.MenuItemText10);
        public static CallTelephoneMenuItem callTelephoneMenuItem = new CallTelephoneMenuItem(Resources.MenuItemText11);
        public static CallMobileMenuItem callMobileMenuItem = new CallMobileMenuItem(Resources.MenuItemText12);
        public static SendEmailMenuItem sendEmailMenuItem = new SendEmailMenuItem(Resources.MenuItemText13);
        public static SendSmsMenuItem sendSmsMenuItem = new SendSmsMenuItem(Resources.MenuItemText14);
        /// <summary>
        /// The bulk SMS and bulk e-mail items take no constructor arguments. They appear only in
        /// the department, private-group and public-group menus.
        /// </summary>
        private static SendBulkSmsMenuItem sendBulkSmsMenuItem = new SendBulkSmsMenuItem();
        private static SendBulkEmailMenuItem sendBulkEmailMenuItem = new SendBulkEmailMenuItem();
        public static ViewChatRecordMenuItem viewContactHistoryMenuItem = new ViewChatRecordMenuItem();
        /// <summary>
        /// Both detail fields use the same resource key. This one takes the resource text directly
        /// and is listed for colleagues, friends, chat group members and chatter wrappers. The next
        /// one passes the text through AppMessage.GetMessage and is used only in the private and
        /// public contact branch of GetMarkContactMenuItems.
        /// </summary>
        public static ContactPersonDetailMenuItem viewContactDetailMenuItem = new ContactPersonDetailMenuItem(Resources.MenuItemText16);
        public static ContactPersonDetailMenuItem viewPersonContactDetailMenuItem = new ContactPersonDetailMenuItem(AppMessage.GetMessage(Resources.MenuItemText16));
        private static AddFriendMenuItem addAsFriendMenuItem = new AddFriendMenuItem();
        private static FrequentContactMenuItem setFrequentContactMenuItem = new FrequentContactMenuItem(Resources.MenuItemText18);
        /// <summary>
        /// BaseMenuItem takes the display text, an optional image and the click handler. These
        /// handlers are static methods of this class, so the delegates can be bound in the static
        /// field initializers.
        /// </summary>
        private static BaseMenuItem cancelFrequentContactMenuItem = new BaseMenuItem(Resources.MenuItemText19, cancelFrequentContact_Click);
        private static BaseMenuItem deleteFriendMenuItem = new BaseMenuItem(Resources.MenuItemText20, Resources.user_delete, deleteFriend_Click);
        private static BaseMenuItem deleteCardMenuItem = new BaseMenuItem(Resources.MenuItemText21, deleteCard_Click);
        private static BaseMenuItem deleteRecentContactMenuItem = new BaseMenuItem(Resources.MenuItemText22, deleteRecentContact_Click);
        /// <summary>
        /// The company add item and the public contact add and delete items use their own
        /// subclasses and pass null for the image. GetCompanyGroupMenuItems builds a new
        /// AddCompanyMenuItem instead of using this field.
        /// </summary>
        private static AddCompanyMenuItem addCompanyMenuItem = new AddCompanyMenuItem(Resources.MenuItemText26, null, addCompanyMenuItem_Click);
        public static DeleteCompanyMenuItem deleteCompanyMenuItem = new DeleteCompanyMenuItem(Resources.MenuItemText27, Resources.deleteHome, deleteCompanyMenuItem_Click);
        public static BaseMenuItem viewCompanyMenuItem = new BaseMenuItem(Resources.MenuItemText28, Resources.deleteHome, viewCompanyMenuItem_Click);
        private static BaseMenuItem addPrivateContactGroupMenuItem = new BaseMenuItem(Resources.MenuItemText29, addPrivateContactGroupMenuItem_Click);
        private static BaseMenuItem renamePrivateContactGroupMenuItem = new BaseMenuItem(Resources.MenuItemText30, renamePrivateContactGroupMenuItem_Click);
        private static BaseMenuItem deletePrivateContactGroupMenuItem = new BaseMenuItem(Resources.MenuItemText31, deletePrivateContactGroupMenuItem_Click);
        private static BaseMenuItem addPrivateContactMenuItem = new BaseMenuItem(Resources.MenuItemText32, addPrivateContactMenuItem_Click);
        private static BaseMenuItem deletePrivateContactMenuItem = new BaseMenuItem(Resources.MenuItemText33, deletePrivateContactMenuItem_Click);
        private static BaseMenuItem viewPrivateContactMenuItem = new BaseMenuItem(Resources.MenuItemText34, viewPrivateContactMenuItem_Click);
        private static BaseMenuItem sharePrivateContactMenuItem = new BaseMenuItem(Resources.MenuItemText35, sharePrivateContactMenuItem_Click);
        /// <summary>
        /// The public add, delete and view items reuse the same resource keys as the private ones
        /// (MenuItemText32, 33 and 34). Only the click handler tells them apart.
        /// </summary>
        private static AddPublicContactMenuItem addPublicContactMenuItem = new AddPublicContactMenuItem(Resources.MenuItemText32, null, addPublicContactMenuItem_Click);
        private static DeletePublicContactMenuItem deletePublicContactMenuItem = new DeletePublicContactMenuItem(Resources.MenuItemText33, null, deletePublicContactMenuItem_Click);
        private static BaseMenuItem viewPublicContactMenuItem = new BaseMenuItem(Resources.MenuItemText34, viewPublicContactMenuItem_Click);

        #endregion

        #region 方法

        #region 我的好友菜单

        /// <summary>
        /// Asks for confirmation, with the friend's name filled into the message, and only then
        /// removes the friend's roster entry. When the sender is not a BaseMenuItem, nothing
        /// happens.
        /// </summary>
        public static void deleteFriend_Click(object sender, EventArgs e)
        {
            BaseMenuItem _bmenuItem = sender as BaseMenuItem;
            if (_bmenuItem != null)
            {
                // The item's DataSource must wrap an IFriend, because Name and Chatter.Jid are
                // read from it directly.
                IFriend _friend = _bmenuItem.DataSource.Entity as IFriend;
                string _msg = string.Format(AppMessage.GetMessage(Resources.MSG018), _friend.Name);
                if (MessageBoxHelper.Confirm(MainForm.Instance, _msg) == DialogResult.Yes)
                {
                    // Only the roster item is removed through the XMPP connection; the local
                    // friend list follows the server's roster push. A failure is reported by the
                    // friend tree the item was opened from.
                    FriendTreeView tree = ((TreeNode)_bmenuItem.DataSource).TreeView as FriendTreeView;
                    // The callback is wrapped only when the node's TreeView is a FriendTreeView.
                    // In any other case null is passed, so no callback is attached to this removal
                    // request. The last argument is also passed as null.
                    ManagerFacade.SessionManager.XmppConnection.RosterManager.RemoveRosterItem(_friend.Chatter.Jid, tree == null ? null : new IqCB(tree.RemoveRosterCallback), null);
                }
            }
        }

        private static void deleteCard_Click(object sender, EventArgs e)
        {
            
        }

        #endregion

        #region 最近联系人菜单

        /// <summary>
        /// Takes the entry off the recent-contact list at once, with no confirmation step. The
        /// sender must be a BaseMenuItem whose entity is a RecentContact.
        /// </summary>
        private static void deleteRecentContact_Click(object sender, EventArgs e)
        {
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            RecentContact recentContact = bmenuItem.DataSource.Entity as RecentContact;
            // NotMake is the same call the frequent-contact handlers use to drop an entry; here it
            // goes to the recent-contact manager.
            LogManagerFacade.RecentContactManager.NotMake(recentContact);
        }

        #endregion

        #region 常用联系人菜单

        /// <summary>
        /// Drops the clicked frequent contact after a Yes in the confirmation box, which shows the
        /// contact's name. Any other answer leaves the list unchanged.
        /// </summary>
        private static void cancelFrequentContact_Click(object sender, EventArgs e)
        {
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            FrequentContact frequentContact = bmenuItem.DataSource.Entity as FrequentContact;

            string _msg = string.Format(AppMessage.GetMessage(Resources.MSG019), frequentContact.Name);
            DialogResult _result = MessageBoxHelper.Confirm(MainForm.Instance, _msg);
            if (_result == DialogResult.Yes)
            {
                LogManagerFacade.FrequentContactManager.NotMake(frequentContact);
            }
        }

        #endregion

        #region 公司联系人菜单

        #region 公司菜单

        /// <summary>
        /// Opens the company form for a new company and tries to preselect the clicked group. If
        /// the sender is not a BaseMenuItem, or its entity is not a CompanyGroup, the form opens
        /// with no group chosen.
        /// </summary>
        public static void addCompanyMenuItem_Click(object sender, EventArgs e)
        {
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            CompanyGroup selectCompanyGroup = null;
            if (bmenuItem != null)
            {
                selectCompanyGroup = bmenuItem.DataSource.Entity as CompanyGroup;
            }

            // Show is called with null, and the form it returns is adjusted afterwards.
            // SetSelectedContactGroup needs that returned instance, so the form must be shown
            // first.
            CompanyForm companyForm = SingletonFormManager<CompanyForm>.Show(null);
            // The default group is skipped, so when the click came from it, the form keeps its own
            // initial group.
            if (selectCompanyGroup != null && !(selectCompanyGroup is CompanyDefaultGroup))
            {
                companyForm.SetSelectedContactGroup(selectCompanyGroup);
            }
        }

        /// <summary>
        /// Deletes a company only when it holds no contacts. Otherwise it warns and returns before
        /// any confirmation. A company with no contacts is removed by Id after a Yes.
        /// </summary>
        public static void deleteCompanyMenuItem_Click(object sender, EventArgs e)
        {
            BaseMenuItem _bmenuItem = sender as BaseMenuItem;
            if (_bmenuItem == null)
            {
                return;
            }
            Company _company = _bmenuItem.DataSource.Entity as Company;
            // For example, a company with 3 contacts stops here with a warning naming it. With 0
            // contacts, control moves on to the confirmation at MSG157.
            if (_company.ContactsProxy.Count > 0)
            {
                string _msg = string.Format(AppMessage.GetMessage(Resources.MSG156), _company.Name);
                MessageBoxHelper.ShowWarning(MainForm.Instance, _msg);
                return;
            }
            string msg = string.Format(AppMessage.GetMessage(Resources.MSG157), _company.Name);
            if (MessageBoxHelper.Confirm(MainForm.Instance, msg) == DialogResult.Yes)
            {
                ContactManagerFacade.CompanyManager.Remove(_company.Id);
            }
        }

        /// <summary>
        /// Opens the same CompanyForm as the add handler, but passes the clicked company instead of
        /// null.
        /// </summary>
        public static void viewCompanyMenuItem_Click(object sender, EventArgs e)
        {
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            if (bmenuItem == null)
            {
                return;
            }
            Company _company = bmenuItem.DataSource.Entity as Company;
            SingletonFormManager<CompanyForm>.Show(_company);
        } 
        #endregion

        #endregion

        #region 自己的好友菜单

        /// <summary>
        /// 添加好友分组
        /// </summary>
        public static void addPrivateContactGroupMenuItem_Click(object sender, EventArgs e)
        {
            // The group form is opened with null here. The rename handler opens the same form with
            // the clicked group instead.
            SingletonFormManager<PrivateGroupForm>.Show(null);
        }

        /// <summary>
        /// 重命名好友分组
        /// </summary>
        public static void renamePrivateContactGroupMenuItem_Click(object sender, EventArgs e)
        {
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            if (bmenuItem == null)
            {
                return;
            }
            // The entity must be a PrivateContactGroup, since it is handed straight to
            // PrivateGroupForm as its argument.
            PrivateContactGroup group = bmenuItem.DataSource.Entity as PrivateContactGroup;
            SingletonFormManager<PrivateGroupForm>.Show(group);
        }

        /// <summary>
        /// 删除个人联系人分组
        /// </summary>
        public static void deletePrivateContactGroupMenuItem_Click(object sender, EventArgs e)
        {
            // Follows the same pattern as deleting a company: a non-empty group is refused with a
            // warning, and an empty one is removed by Id after a Yes.
            BaseMenuItem _bmenuItem = sender as BaseMenuItem;
            if (_bmenuItem == null)
            {
                return;
            }
            PrivateContactGroup pcg = _bmenuItem.DataSource.Entity as PrivateContactGroup;
            string _msg = string.Empty;
            // The group's item count comes from ItemsProxy.GetValues(). Any count above zero shows
            // a warning with the group's name and stops, so only an empty group reaches the
            // confirmation.
            if (pcg.ItemsProxy.GetValues().Count > 0)
            {
                _msg = string.Format("{0}的分组下存在联系人，删除操作失败！", pcg.Name);
                MessageBoxHelper.ShowWarning(MainForm.Instance, _msg);
                return;
            }
            _msg = string.Format("您是否删除{0}联系人分组？", pcg.Name);
            if (MessageBoxHelper.Confirm(MainForm.Instance, _msg) == DialogResult.Yes)
            {
                ContactManagerFacade.PrivateContactGroupManager.Remove(pcg.Id);
            }
        }

        /// <summary>
        /// 添加个人联系人
        /// </summary>
        public static void addPrivateContactMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the private contact form for a new contact, preselecting the clicked group
            // unless it is the default group. If the sender is not a BaseMenuItem, no group is
            // set.
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            PrivateContactGroup selectPrivateContactGroup = null;
            if (bmenuItem != null)
            {
                selectPrivateContactGroup = bmenuItem.DataSource.Entity as PrivateContactGroup;
            }
            // The form returned by Show is the one that receives the preselected group, so Show
            // has to run first.
            PrivateConatctForm privateContactForm = SingletonFormManager<PrivateConatctForm>.Show(null);
            if (selectPrivateContactGroup != null && !(selectPrivateContactGroup is PrivateContactDefaultGroup))
            {
                privateContactForm.SetSelectedContactGroup(selectPrivateContactGroup);
            }
        }

        /// <summary>
        /// 删除个人联系人
        /// </summary>
        public static void deletePrivateContactMenuItem_Click(object sender, EventArgs e)
        {
            // After a Yes, removes the contact's frequent-contact entry, if there is one, and then
            // removes the contact itself by Id.
            BaseMenuItem _bmenuItem = sender as BaseMenuItem;
            if (_bmenuItem == null)
            {
                return;
            }
            PrivateContact privateContact = _bmenuItem.DataSource.Entity as PrivateContact;
            string _msg = string.Format("您是否删除{0}？", privateContact.Name);
            if (MessageBoxHelper.Confirm(MainForm.Instance, _msg) == DialogResult.Yes)
            {
                ICollection<FrequentContact> FrequentContactList = LogManagerFacade.FrequentContactManager.FrequentContactList;
                // Frequent entries are matched by string key and type. The contact's Id must equal
                // Key after ToString, and Type must be ContactType.Friend; for example, Id 42
                // matches an entry with Key "42" and type Friend. SingleOrDefault returns null
                // when nothing matches and throws when more than one entry does.
                FrequentContact exisit = FrequentContactList.Where(fc => fc.Key == privateContact.Id.ToString() &&
                                                 fc.Type == ContactType.Friend).SingleOrDefault();
                if (exisit != null)//从常用联系人里面删除
                {
                    // This branch runs only when an entry was found. A contact that was never
                    // marked frequent goes straight to Remove.
                    LogManagerFacade.FrequentContactManager.NotMake(exisit);
                }

                ContactManagerFacade.PrivateContactManager.Remove(privateContact.Id);
            }
        }

        /// <summary>
        /// 查看个人联系人详细信息
        /// </summary>
        private static void viewPrivateContactMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the same PrivateConatctForm that the add handler opens with null, here with
            // the clicked contact.
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            if (bmenuItem == null)
            {
                return;
            }
            PrivateContact privateContact = bmenuItem.DataSource.Entity as PrivateContact;
            SingletonFormManager<PrivateConatctForm>.Show(privateContact);
        }

        private static void sharePrivateContactMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a share dialog for the clicked contact, owned by the main form. A sender that
            // is not a BaseMenuItem does nothing.
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            if (bmenuItem == null)
            {
                return;
            }
            // The using block disposes the dialog form once DialogFormManager.ShowDialog returns.
            using (ShareContactForm form = new ShareContactForm(bmenuItem.DataSource.Entity as PrivateContact))
            {
                DialogFormManager.ShowDialog(form, MainForm.Instance);
            }
        }

        #endregion

        #region 公共联系人菜单

        /// <summary>
        /// Accepts either a PublicContactGroup or a Company as the clicked entity. The two are
        /// tested in turn, so at most one selection is set, and any other entity leaves both null.
        /// </summary>
        public static void addPublicContactMenuItem_Click(object sender, EventArgs e)
        {
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            PublicContactGroup selectPublicContactGroup = null;//当前被选择的公共联系人分组
            Company selectCompany = null;//当前被选择的公司

            if (bmenuItem != null)
            {
                object entity = bmenuItem.DataSource.Entity;
                if (entity is PublicContactGroup)
                {
                    selectPublicContactGroup = entity as PublicContactGroup;
                }
                else if (entity is Company)
                {
                    selectCompany = entity as Company;
                }
            }
            // The form is shown with null first, and the selections are applied to the instance it
            // returns.
            PublicConatctForm publicContactForm = SingletonFormManager<PublicConatctForm>.Show(null);
            // The default public group is never preselected.
            if (selectPublicContactGroup != null && !(selectPublicContactGroup is PublicContactDefaultGroup))
            {
                publicContactForm.SetSelectedContactGroup(selectPublicContactGroup);
            }
            // A company is passed on whenever one was clicked, as from the company menu, which
            // also lists the add-public-contact item.
            if (selectCompany != null)
            {
                publicContactForm.SetSelectedCompany(selectCompany);
            }
        }

        /// <summary>
        /// Mirrors the private contact delete after a Yes: the frequent entry is dropped first,
        /// then the public contact is removed by Id.
        /// </summary>
        public static void deletePublicContactMenuItem_Click(object sender, EventArgs e)
        {
            BaseMenuItem _bmenuItem = sender as BaseMenuItem;
            if (_bmenuItem == null)
            {
                return;
            }
            PublicContact _publicContact = _bmenuItem.DataSource.Entity as PublicContact;
            string _msg = string.Format("您是否删除{0}？", _publicContact.Name);
            if (MessageBoxHelper.Confirm(MainForm.Instance, _msg) == DialogResult.Yes)
            {
                ICollection<FrequentContact> FrequentContactList = LogManagerFacade.FrequentContactManager.FrequentContactList;
                // The key comparison works as in the private case, but the entry type must be
                // ContactType.PublicContact. For example, Id 7 matches Key "7" only when its type
                // is PublicContact. More than one match makes SingleOrDefault throw.
                FrequentContact exisit = FrequentContactList.Where(fc => fc.Key == _publicContact.Id.ToString() &&
                                                 fc.Type == ContactType.PublicContact).SingleOrDefault();
                if (exisit != null)//从常用联系人里面删除
                {
                    LogManagerFacade.FrequentContactManager.NotMake(exisit);
                }

                ContactManagerFacade.PublicContactManager.Remove(_publicContact.Id);
            }
        }

        /// <summary>
        /// Shows PublicConatctForm for the clicked contact. The add handler opens the same form
        /// with null.
        /// </summary>
        private static void viewPublicContactMenuItem_Click(object sender, EventArgs e)
        {
            BaseMenuItem bmenuItem = sender as BaseMenuItem;
            if (bmenuItem == null)
            {
                return;
            }
            PublicContact _publicContact = bmenuItem.DataSource.Entity as PublicContact;
            SingletonFormManager<PublicConatctForm>.Show(_publicContact);
        }

        #endregion

        #region 其他菜单

        /// <summary>
        /// Stores the selected object without checking it. Null or an unsupported type is only
        /// found out in GetMenuItems, which then returns null.
        /// </summary>
        public ContactObjectMenuItems(object contactObject)
        {
            this.contactObject = contactObject;
        }
        private object contactObject;
        /// <summary>
        /// The public way in: the builders run only when this is called, so each call builds a new
        /// array from the stored object.
        /// </summary>
        public ToolStripItem[] GetMenuItems()
        {
            return this.GetMenuItems(this.contactObject);
        }
        /// <summary>
        /// 获取联系人菜单项
        /// </summary>
        private ToolStripItem[] GetMenuItems(object contactObject)
        {
            // Order matters: the first interface that matches wins, so an object that implements
            // more than one of these gets the menu of the earlier check.
            if (contactObject is IColleague)//通讯录
            {
                return GetColeagueMenuItems(contactObject as IColleague);
            }
            if (contactObject is IFriend)//好友
            {
                return GetFriendMenuItems(contactObject as IFriend);
            }

            if (contactObject is IDepartment)
            {
                return GetDepartmentMenuItems(contactObject as IDepartment);
            }
            if (contactObject is IFrequentContact)
            {
                return GetFrequentContactMenuItems(contactObject as IFrequentContact);
            }
            if (contactObject is IRecentContact)
            {
                return GetRecentContactMenuItems(contactObject as IRecentContact);
            }
            if (contactObject is IChatGroupMember)
            {
                return GetChatGroupMemberMenuItems(contactObject as IChatGroupMember);
            }
            if (contactObject is IPublicContactGroup)
            {
                return GetPublicContactGroupMenuItems(contactObject as IPublicContactGroup);
            }
            if (contactObject is IPublicContact)
            {
                return GetPublicContactMenuItems(contactObject as IPublicContact);
            }
            if (contactObject is IPrivateContactGroup)
            {
                return GetPrivateContactGroupMenuItems(contactObject as IPrivateContactGroup);
            }
            if (contactObject is IPrivateContact)
            {
                return GetPrivateContactMenuItems(contactObject as IPrivateContact);
            }
            if (contactObject is ICompanyGroup)
            {
                return GetCompanyGroupMenuItems(contactObject as ICompanyGroup);
            }
            if (contactObject is ICompany)
            {
                return GetCompanyMenuItems(contactObject as ICompany);
            }
            // Reached for null, since an is-test on null is false, and for any object that matches
            // none of the interfaces. Callers must handle a null array.
            return null;
        }

        /// <summary>
        /// Departments get only the two bulk-sending items, with no single-contact actions.
        /// </summary>
        private ToolStripItem[] GetDepartmentMenuItems(IDepartment department)
        {
            return new ToolStripItem[]{
                sendBulkSmsMenuItem,
                sendBulkEmailMenuItem
            };
        }

        /// <summary>
        /// Colleagues get a shorter menu when the entry is the logged-in user: no frequent-contact
        /// item and no chat history item.
        /// </summary>
        private ToolStripItem[] GetColeagueMenuItems(IColleague colleague)//通讯录选中项菜单
        {
            // Comparison is on bare JIDs, which drop the resource part, so any session of the same
            // account counts as yourself. A colleague with no Chatter always gets the full menu.
            string _jid = ManagerFacade.SessionManager.Myself.Jid.Bare;
            if (colleague.Chatter != null && colleague.Chatter.Jid.Bare == _jid)
            {
                return new ToolStripItem[]{
                sendSmsMenuItem,
                sendEmailMenuItem,
                new ToolStripSeparator(),
                viewContactDetailMenuItem,
                 };
            }
            else
            {
                return new ToolStripItem[]{
                sendSmsMenuItem,
                sendEmailMenuItem,
                new ToolStripSeparator(),
                setFrequentContactMenuItem,
                new ToolStripSeparator(),
                viewContactHistoryMenuItem,
                viewContactDetailMenuItem
            };
            }
        }

        /// <summary>
        /// The friend menu is the one that lists deleteFriendMenuItem. Like the chatter-wrapper
        /// menu, it starts with the chat item.
        /// </summary>
        public ToolStripItem[] GetFriendMenuItems(IFriend friend)//我的好友选中项菜单
        {
            return new ToolStripItem[]{
                chatMenuItem,
                callTelephoneMenuItem,
                callMobileMenuItem,
                sendSmsMenuItem,
                sendEmailMenuItem,
                new ToolStripSeparator(),
                setFrequentContactMenuItem,
                deleteFriendMenuItem,
                new ToolStripSeparator(),
                viewContactHistoryMenuItem,
                viewContactDetailMenuItem
            };
        }

        /// <summary>
        /// 获取标记的联系人菜单
        /// </summary>
        private ToolStripItem[] GetMarkContactMenuItems(IContactObject contactObject, ToolStripItem stripItem)
        {
            // Builds a menu for a marked contact, with stripItem being the item that removes the
            // mark: cancel-frequent or delete-recent. In each branch, stripItem comes last.
            if (contactObject != null)
            {
                // Chatter wrappers are tested first and get chat and history items along with
                // calling and messaging.
                if (contactObject is IChatterWrapper)
                {
                    return new ToolStripItem[]{
                        chatMenuItem,
                        callTelephoneMenuItem,
                        callMobileMenuItem,
                        sendSmsMenuItem,
                        sendEmailMenuItem,
                        new ToolStripSeparator(),
                        viewContactHistoryMenuItem,
                        viewContactDetailMenuItem,
                        new ToolStripSeparator(),
                        stripItem
                    };
                }

                // Private and public contacts get calling, messaging and the person detail item,
                // but no chat or history item.
                if (contactObject is IPrivateContact || contactObject is IPublicContact)
                {
                    return new ToolStripItem[]{
                        callTelephoneMenuItem,
                        callMobileMenuItem,
                        sendSmsMenuItem,
                        sendEmailMenuItem,
                        new ToolStripSeparator(),
                        viewPersonContactDetailMenuItem, 
                        new ToolStripSeparator(),
                        stripItem
                    };
                }
            }

            // A null contact object, or any other kind, yields a menu holding just the
            // mark-removal item.
            return new ToolStripItem[] { stripItem };
        }

        public ToolStripItem[] GetFrequentContactMenuItems(IFrequentContact frequentContact)//常用联系人选中项菜单
        {
            // The menu follows the wrapped contact object, with cancel-frequent as the
            // mark-removal item.
            IContactObject co = frequentContact.ContactObject;
            return GetMarkContactMenuItems(co, cancelFrequentContactMenuItem);
        }

        public ToolStripItem[] GetRecentContactMenuItems(IRecentContact recentContact)//最近联系人选中项菜单
        {
            IContactObject co = recentContact.ContactObject;
            // Same as for frequent contacts, but with the delete-recent item as the one that
            // removes the mark.
            return GetMarkContactMenuItems(co, deleteRecentContactMenuItem);
        }

        public ToolStripItem[] GetChatGroupMemberMenuItems(IChatGroupMember chatGroupMember)//聊天群组成员选中项菜单
        {
            // Chat group members get SMS, e-mail and detail items, with no chat or call item.
            return new ToolStripItem[]{
               sendSmsMenuItem,
               sendEmailMenuItem,
               new ToolStripSeparator(),
               viewContactDetailMenuItem
            };
        }

        //公司联系人菜单
        public ToolStripItem[] GetCompanyGroupMenuItems(ICompanyGroup companyGroup)
        {
            // The result of CheckPermission for FunctionWeight.AddItem sets Enabled on the new
            // item. A disabled item still shows, greyed out, rather than being left out.
            var isHaveRight = companyGroup.CheckPermission(FunctionWeight.AddItem);
            // Enabled is set on an item of this menu only, so the permission result does not
            // stay on the shared addCompanyMenuItem used by the company menu.
            AddCompanyMenuItem groupAddCompanyMenuItem = new AddCompanyMenuItem(Resources.MenuItemText26, null, addCompanyMenuItem_Click);
            groupAddCompanyMenuItem.Enabled = isHaveRight;
            return new ToolStripItem[] { groupAddCompanyMenuItem };
        }

        public ToolStripItem[] GetCompanyMenuItems(ICompany company)
        {
            // Company actions come first, then the add-public-contact item, which preselects this
            // company in its form, then calling and messaging. The shared addCompanyMenuItem here
            // keeps whatever Enabled state it has, since nothing in this class sets it.
            return new ToolStripItem[]
                    { 
                    addCompanyMenuItem,
                    deleteCompanyMenuItem, 
                    viewCompanyMenuItem, 
                    new ToolStripSeparator(),
                    addPublicContactMenuItem,
                    new ToolStripSeparator(),
                    callTelephoneMenuItem, 
                    callMobileMenuItem,
                    new ToolStripSeparator(),
                    sendSmsMenuItem, 
                    sendEmailMenuItem
                     };
        }

        //私人联系人菜单
        public ToolStripItem[] GetPrivateContactGroupMenuItems(IPrivateContactGroup privateContactGroup)
        {
            // The default private group leaves out the rename and delete items, so it can't be
            // renamed or removed from this menu.
            if (privateContactGroup is PrivateContactDefaultGroup)
            {
                return new ToolStripItem[]{
                    addPrivateContactGroupMenuItem,
                    new ToolStripSeparator(),
                    addPrivateContactMenuItem,
                    new ToolStripSeparator(),
                    sendBulkSmsMenuItem,
                    sendBulkEmailMenuItem
               };
            }
            // Any other private group gets rename and delete. The delete handler still refuses a
            // group that has contacts.
            return new ToolStripItem[]{
                addPrivateContactGroupMenuItem,
                renamePrivateContactGroupMenuItem,
                deletePrivateContactGroupMenuItem,
                new ToolStripSeparator(),
                addPrivateContactMenuItem,
                new ToolStripSeparator(),
                sendBulkSmsMenuItem,
                sendBulkEmailMenuItem
            };
        }
        private ToolStripItem[] GetPrivateContactMenuItems(IPrivateContact privateContact)
        {
            // Private contacts get add, delete, view, share and set-frequent items. Deleting
            // through this menu also clears the contact's frequent entry of type Friend.
            return new ToolStripItem[]{
                addPrivateContactMenuItem,
                deletePrivateContactMenuItem,
                viewPrivateContactMenuItem,
                new ToolStripSeparator(),
                sharePrivateContactMenuItem,
                new ToolStripSeparator(),
                setFrequentContactMenuItem,
                new ToolStripSeparator(),
                callTelephoneMenuItem,
                callMobileMenuItem,
                new ToolStripSeparator(),
                sendSmsMenuItem,
                sendEmailMenuItem
            };
        }

        //公共联系人菜单
        public ToolStripItem[] GetPublicContactGroupMenuItems(IPublicContactGroup publicContactGroup)
        {
            // Public groups can add a contact and send in bulk. The add handler preselects the
            // clicked group unless it is the default group.
            return new ToolStripItem[]{
               addPublicContactMenuItem,
               new ToolStripSeparator(),
               sendBulkSmsMenuItem,
               sendBulkEmailMenuItem
            };
        }
        private ToolStripItem[] GetPublicContactMenuItems(IPublicContact publicContact)
        {
            // Public contacts get the same layout as private ones, minus the share item. Deleting
            // clears their frequent entry of type PublicContact.
            return new ToolStripItem[]{
               addPublicContactMenuItem,
               deletePublicContactMenuItem,
               viewPublicContactMenuItem,
               new ToolStripSeparator(),
               setFrequentContactMenuItem,
               new ToolStripSeparator(),
               callTelephoneMenuItem,
               callMobileMenuItem,
               new ToolStripSeparator(),
               sendSmsMenuItem,
               sendEmailMenuItem
           };
        }
        #endregion

        #endregion
    }
}
