/*
 * Caches the server's function permissions in a lazily created singleton and answers whether a
 * contact, or a way of contacting them such as phone or SMS, may be used.
 * RequestFunctionAllowAccess sends a get IQ from the current user to the server and wraps the
 * returned query in a FunctionList. The CanContact overloads read that cached list. Until the list
 * has been requested, every tool-type check returns false.
 */
using System;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using agsXMPP.protocol.client;
using AlvaLix.Xmpp.Protocol.Iq.Sys;

namespace AlvaLix.Services.Impl
{
    /// <summary>
    /// 权限服务实现类
    /// </summary>
    internal class PermissionManagerImpl : ManagerBase, IPermissionManager
    {
        /// <summary>
        /// 权限指令管理器
        /// </summary>
        private static PermissionManagerImpl instance = null;

        /// <summary>
        /// 获取权限指令管理器实例
        /// </summary>
        public static PermissionManagerImpl Instance
        {
            get
            {
                // The single instance is built on the first read of Instance, and later reads
                // return that same object.
                if (instance == null)
                    instance = new PermissionManagerImpl();
                return instance;
            }
        }

        private PermissionManagerImpl()
        {

        }

        private FunctionList functions = null;

        /// <summary>
        /// 查询系统权限信息
        /// </summary>
        public void RequestFunctionAllowAccess()
        {
            // The request is a get IQ addressed from the current user's JID to the server, which
            // holds the permission settings.
            FunctionIq request = new FunctionIq();
            request.Type = IqType.get;
            request.From = Connection.MyJID;
            request.To = Connection.Server;

            // SendIq returns the answer IQ directly, and its query is read as a FunctionQuery.
            IQ ans = SessionManager.Session.SendIq(request);
            FunctionQuery qry = ans.Query as FunctionQuery;
            // Any earlier list is replaced, so calling this again refreshes the permissions that
            // the CanContact overloads use.
            functions = new FunctionList(qry);
        }

        /// <summary>
        /// 功能列表
        /// </summary>
        public FunctionList Functions
        {
            get { return functions; }
        }

        /// <summary>
        /// 是否可以联系
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        public bool CanContact(IContactObject contact)
        {
            // Only colleagues carry an access flag; any other kind of contact is allowed.
            if (contact is IColleague)
            {
                IColleague colleague = (contact as IColleague);
                return colleague.AllowAccess;
            }
            return true;
        }

        /// <summary>
        /// 是否可以联系
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="toolType"></param>
        /// <returns></returns>
        public bool CanContact(IContactObject contact, ContactToolType toolType)
        {
            // Both checks must pass. For example, an allowed colleague checked for Phone still
            // gets false when AllowCall is false.
            bool canContact = CanContact(contact);
            if (canContact == false)
                return false;
            return CanContact(toolType);
        }

        /// <summary>
        /// 是否可以联系
        /// </summary>
        /// <param name="toolType"></param>
        /// <returns></returns>
        public bool CanContact(ContactToolType toolType)
        {
            // Before RequestFunctionAllowAccess has filled the list, every tool type is refused,
            // including those the switch would allow.
            if (functions == null)
                return false;
            switch (toolType)
            {
                case ContactToolType.Phone:
                    return functions.AllowCall;
                case ContactToolType.SMS:
                    return functions.AllowSMS;
                // Tool types other than Phone and SMS are not limited by the function list.
                default:
                    return true;
            }
        }
    }
}
