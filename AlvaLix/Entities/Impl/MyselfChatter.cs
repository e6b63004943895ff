/*
 * Represents the logged-in user as a single chatter that is rebuilt whenever GetInstance is given
 * a different local account. Its nickname, user name and data directory come from that account,
 * and its online state is set through SetOnlineState, which also raises OnStateChanged and, on
 * going offline, marks every registered chatter offline. Department lookups compare this user's
 * department coding or Id against the colleague data.
 */
using System;
using AlvaLix.Common;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 当前登录用户的聊天者对象。
    /// </summary>
    public class MyselfChatter : Chatter
    {
        public event EventHandler<OnlineStatusEventArgs> OnStateChanged;

        private MyselfChatter(AlvaLix.Setting.LocalAccount account, agsXMPP.Jid jid)
            : base(jid)
        {
            this.account = account;
            // The base state starts offline, so an account saved as offline causes no change or
            // event here; any event raised has no subscribers yet.
            SetOnlineState(account.OnlineStatus);
            userBaseSetting = AlvaLix.Setting.UserBaseSetting.GetInstance(account.UserName);
        }

        /// <summary>
        /// Reuses the cached instance while the account is equal to the stored one; a different
        /// account replaces it, and the jid is ignored when the instance is reused.
        /// </summary>
        public static MyselfChatter GetInstance(AlvaLix.Setting.LocalAccount newAccount, agsXMPP.Jid jid)
        {
            if (instance == null || !instance.Account.Equals(newAccount))
            {
                instance = new MyselfChatter(newAccount, jid);
            }
            return instance;
        }

        /// <summary>
        /// 设置在线状态，离线时所有聊天者同时置为离线
        /// </summary>
        public void SetOnlineState(OnlineStatus newState)
        {
            OnlineStatus old = OnlineState;
            if (old == newState)
                return;
            // The inherited setter raises OnStatusChanged first, then OnStateChanged follows;
            // going offline then sets each chatter in Chatter.All offline, each of which may raise
            // its own status event.
            OnlineState = newState;
            if (OnStateChanged != null)
                OnStateChanged(this, new OnlineStatusEventArgs(old, newState));
            if (newState == OnlineStatus.Offline)
            {
                foreach (IChatter chatter in Chatter.All.Values)
                {
                    chatter.OnlineState = OnlineStatus.Offline;
                }
            }
        }

        public agsXMPP.protocol.iq.vcard.Vcard Vcard
        {
            get;
            set;
        }

        public AlvaLix.Setting.LocalAccount Account
        {
            get { return account; }
        }

        public AlvaLix.Setting.UserBaseSetting UserBaseSetting
        {
            get { return userBaseSetting; }
        }

        public override string Nickname
        {
            get { return account.Nickname; }
            // Writes through to the account object, so the nickname is not kept on this chatter
            // itself.
            set { account.Nickname = value; }
        }

        public string UserName
        {
            get { return account.UserName; }
        }

        public AlvaLix.Xmpp.Protocol.Iq.Voip.SipAccount SipAccount
        {
            get;
            set;
        }

        public bool CanCallSip
        {
            get;
            set;
        }

        /// <summary>
        /// 当前用户的数据目录
        /// </summary>
        public string DirectoryPath
        {
            get
            {
                return System.IO.Path.Combine(AlvaLix.Setting.InitialSettings.Instance.AppDataDirectory, UserName);
            }
        }

        public bool IsMySelfDepartment(IDepartment department)
        {
            // Case-insensitive comparison of the codings.
            return string.Compare(DepartmentCoding, department.Coding, true) == 0;
        }

        public IDepartment GetSelfDepartment()
        {
            if (!Colleague.All.ContainsKey(Id))
                return null;
            return Colleague.All[Id].Department;
        }

        #region 私有字段
        private AlvaLix.Setting.UserBaseSetting userBaseSetting;
        private AlvaLix.Setting.LocalAccount account;
        private static MyselfChatter instance;
        #endregion
    }
}
