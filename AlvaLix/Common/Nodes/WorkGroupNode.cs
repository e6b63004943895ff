/*
 * Shows a work group as a tree node whose context menu depends on whether the signed-in user owns
 * the group. The six menu items are static and shared by every node, so their click handlers find
 * the target group through the item's DataSource.Entity rather than through an instance field.
 * When the node is built and the group has no members loaded, the work group manager is asked for
 * them. GetContactList maps the members to their chatters. Destroying a group asks for
 * confirmation and then destroys the room through the MUC manager, and the callback drops the
 * group from WorkGroup.All.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Common.MenuItems;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Forms;
using agsXMPP;
using AlvaLix.Services;
using AlvaLix.Skin;
using AlvaLix.Tools.IM;
using agsXMPP.protocol.client;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Impl.Base;
using System.Windows.Forms;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;


namespace AlvaLix.Common.Nodes
{
    public class WorkGroupNode : MessageNotifyNode, IContactGroupNode
    {
        /// <summary>
        /// Created once for the class and shared by all work group nodes; the handlers below read
        /// the group from the item's DataSource.
        /// </summary>
        private static WGChatFormMenuItem chatMenuItem = new WGChatFormMenuItem("发送工作组消息");
        private static BaseMenuItem viewMenuItem = new BaseMenuItem("查看工作组资料", viewMenuItem_OnClick);
        private static SendBulkSmsMenuItem sendBulkSmsMenuItem = new SendBulkSmsMenuItem();
        private static SendBulkEmailMenuItem sendBulkEmailMenuItem = new SendBulkEmailMenuItem();
        private static ViewChatRecordMenuItem historyMenuItem = new ViewChatRecordMenuItem();
        private static BaseMenuItem destroyMenuItem = new BaseMenuItem("解散工作组", destroyMenuItem_OnClick);

        private IWorkGroup workGroup;

        public WorkGroupNode(IWorkGroup workGroup)
            : base(workGroup)
        {
            this.workGroup = workGroup;

            // With no members loaded the node asks the manager for them, so a group whose member
            // list is truly empty triggers the request each time a node is built for it.
            if (workGroup.Members.Count == 0)
            {
                ManagerFacade.WorkGroupManager.ReuqestMembers(workGroup);
            }
        }

        /// <summary>
        /// True when the owner's bare JID equals the signed-in user's bare JID; string.Equals
        /// compares case-sensitively.
        /// </summary>
        private bool IsMySelfCreated
        {
            get
            {
                string owerBareJid = ManagerFacade.SessionManager.Myself.Jid.Bare;
                return workGroup.OwnerJid.Bare.Equals(owerBareJid);
            }
        }

        #region IContactGroupNode 成员

        public IWorkGroup Group
        {
            get { return workGroup; }
        }

        #endregion

        protected override ToolStripItem[] DoGetMenuItems()
        {
            // Only the owner gets the destroy entry, set off by its own separator; separators are
            // created fresh per call while the other entries are the shared static items.
            if (IsMySelfCreated)
            {
                return new ToolStripItem[]
                { 
                    chatMenuItem, 
                    viewMenuItem, 
                    new ToolStripSeparator(), 
                    sendBulkSmsMenuItem,
                    sendBulkEmailMenuItem,
                    new ToolStripSeparator(), 
                    historyMenuItem, 
                    new ToolStripSeparator(),
                    destroyMenuItem                  
                };
            }
            else
            {
                return new ToolStripItem[] 
                { 
                 chatMenuItem, 
                    viewMenuItem, 
                    new ToolStripSeparator(), 
                    sendBulkSmsMenuItem,
                    sendBulkEmailMenuItem,
                    new ToolStripSeparator(), 
                    historyMenuItem
                };
            }
        }

        protected override object DoGetEntity()
        {
            return workGroup;
        }

        public override bool IsGroupNode
        {
            get { return true; }
        }

        private static void destroyMenuItem_OnClick(object sender, EventArgs e)
        {
            // The group comes from the static item's DataSource, and its name fills the
            // confirmation text.
            IWorkGroup workGroup = destroyMenuItem.DataSource.Entity as IWorkGroup;
            string msg = string.Format(AppMessage.GetMessage(Resources.MSG253), workGroup.Name);
            DialogResult result = MessageBoxHelper.Confirm(MainForm.Instance, msg);
            if (result == DialogResult.Yes)
            {
                // The group is passed as callback data so destroyCallBack knows which entry to
                // drop once the server answers.
                ManagerFacade.SessionManager.MucManager.DestroyRoom(
                    workGroup.Jid, null, string.Empty, new IqCB(destroyCallBack), workGroup);
            }
        }

        private static void destroyCallBack(object sender, IQ iq, object data)
        {
            IWorkGroup wg = data as IWorkGroup;
            // WorkGroup.All is keyed by the lower-cased bare JID, so the same key form is built
            // here before the lookup.
            string key = wg.Jid.Bare.ToLower();
            if (WorkGroup.All.ContainsKey(key))
            {
                WorkGroup.All.Remove(key);
                WorkGroup.All.ResetItem(key, wg);
            }
        }

        private static void viewMenuItem_OnClick(object sender, EventArgs e)
        {
            IWorkGroup workGroup = viewMenuItem.DataSource.Entity as IWorkGroup;
            using (WGSetupForm from = new WGSetupForm(workGroup))
            {
                DialogFormManager.ShowDialog(from, MainForm.Instance);
            }
        }
        /// <summary>
        /// 获取IContact集合
        /// </summary>
        /// <returns></returns>
        public IList<IContact> GetContactList()
        {
            IList<IContact> list = new List<IContact>();
            if (workGroup == null) { return list; }

            // Each member maps to its Chatter; a null workGroup returns the empty list created
            // above instead.
            list = workGroup.Members.ConvertAll<IContact>(ConvertGroupMemberToIContact);
            return list;
        }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private IContact ConvertGroupMemberToIContact(IChatGroupMember m)
        {         
            return m.Chatter;            
        }
    }
}
