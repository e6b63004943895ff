/*
 * Keeps one chatter object per bare XMPP address in a static shared dictionary, filled on demand
 * by the GetInstance and CreateInstance factories and read by FindChatter, which can first block
 * until the colleague list has loaded. Each chatter holds profile data copied from a server
 * record, plus online state, signature and head photo whose setters raise change events only on a
 * real change. Incoming chat messages go to an attached message view or else wait in the chatter's
 * unread queue.
 */
using System;
using AlvaLix.Common;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 聊天者对象。
    /// </summary>
    public class Chatter : Contact<Chatter>, IChatter
    {
        public event EventHandler<OnlineStatusEventArgs> OnStatusChanged;
        public event EventHandler OnSignatureChanged;
        public event EventHandler OnHeadPhotoChanged;

        /// <summary>
        /// Protected so that callers go through the factories, which register the new instance in
        /// the shared dictionary; the unread queue gets a back reference to this chatter.
        /// </summary>
        protected Chatter(agsXMPP.Jid jid)
        {
            this.jid = jid;
            unreadMessageQueue = new ChatUnreadMessageQueue(this);
        }

        /// <summary>
        /// Polls every 100 milliseconds until Colleague.AllInited is true, blocking the calling
        /// thread with no time limit; an interrupt during the sleep is swallowed and the loop keeps
        /// checking.
        /// </summary>
        public static void WaitWhenNotLoad()
        {
            while (!Colleague.AllInited)
            {
                try
                {
                    System.Threading.Thread.Sleep(100);
                }
                catch (System.Threading.ThreadInterruptedException)
                {
                }
            }
        }
        /// <summary>
        /// Lookup only, never creates a chatter, and returns null when the bare address is not
        /// registered; waiting is optional here, while the one-argument overload always waits.
        /// </summary>
        public static IChatter FindChatter(string bare, bool waitAllLoaded)
        {
            if (waitAllLoaded)
                WaitWhenNotLoad();
            if (all.ContainsKey(bare))
            {

                return all[bare];
            }
            return null;
        }

        public static IChatter FindChatter(string bare)
        {
            WaitWhenNotLoad();
            if (all.ContainsKey(bare))
            {
                return all[bare];
            }
            return null;
        }



        /// <summary>
        /// Keys on the bare part of the address, so addresses that differ only in resource map to
        /// the same object; an unknown address is created and registered.
        /// </summary>
        public static IChatter GetInstance(agsXMPP.Jid jid)
        {
            if (jid == null)
                return null;
            IChatter dest;
            string bare = jid.Bare;
            if (all.ContainsKey(bare))
            {
                dest = all[bare];
            }
            else
            {
                dest = CreateInstance(jid);
            }
            return dest;
        }

        /// <summary>
        /// Constructs and registers under the bare address without looking for an existing entry
        /// first; GetInstance does that lookup before calling here.
        /// </summary>
        public static Chatter CreateInstance(agsXMPP.Jid jid)
        {
            Chatter chatter = new Chatter(jid);
            all.Add(jid.Bare, chatter);
            return chatter;
        }

        /// <summary>
        /// Same lookup-or-create path, but keyed directly by the given string, which also becomes
        /// the new chatter's address; null or empty input yields null.
        /// </summary>
        public static IChatter GetInstance(string bare)
        {
            if (string.IsNullOrEmpty(bare))
                return null;
            IChatter dest;
            if (all.ContainsKey(bare))
            {
                dest = all[bare];
            }
            else
            {
                dest = new Chatter(new agsXMPP.Jid(bare));
                all.Add(bare, dest);
            }
            return dest;
        }

        public static Base.InstanceDic<string, IChatter> All
        {
            get { return Chatter.all; }
        }

        #region 实现 Chatter

        /// <summary>
        /// Copies the base contact data and then the chat profile fields, and clears
        /// MissingAttribute, which starts out true, to mark the profile as filled.
        /// </summary>
        public void CopyFrom(agsXMPP.protocol.iq.chatter.ChatterS obj)
        {
            base.CopyFrom(obj);
            Nickname = obj.Nickname;
            Signature = obj.Signature;
            DepartmentName = obj.DepartmentName;
            DepartmentCoding = obj.DepartmentCoding;
            PositionNames = obj.PostNames;
            SipExt = obj.SipExt;
            SipServerId = obj.SipServerId;
            ShortNO = obj.ShortNO;
            missingAttribute = false;
        }

        public virtual string Nickname
        {
            // Falls back from the stored nickname to Name and then to the full address text; e.g.
            // with no nickname and Name "A" it returns "A".
            get
            {
                if (string.IsNullOrEmpty(nickname))
                {
                    if (string.IsNullOrEmpty(Name))
                    {
                        return Jid.ToString();
                    }
                    else
                        return Name;
                }
                else
                    return nickname;
            }
            set { nickname = value; }
        }

        public OnlineStatus OnlineState
        {
            get { return status; }
            // Setting the current state again is a no-op; only a real change raises
            // OnStatusChanged with the old and new states.
            set
            {
                if (status == value)
                    return;
                OnlineStatus old = status;
                status = value;
                if (OnStatusChanged != null)
                    OnStatusChanged(this, new OnlineStatusEventArgs(old, value));
            }
        }

        public string Signature
        {
            get { return signature; }
            set
            {
                if (signature != value)
                {
                    signature = value;
                    if (OnSignatureChanged != null)
                        OnSignatureChanged(this, null);
                }
            }
        }

        public System.Drawing.Image HeadPhoto
        {
            get { return headPhoto; }
            set
            {
                // Compares by reference, so a different image object with the same picture still
                // raises OnHeadPhotoChanged.
                if (headPhoto == value)
                    return;
                headPhoto = value;
                if (OnHeadPhotoChanged != null)
                    OnHeadPhotoChanged(this, null);
            }
        }

        public agsXMPP.Jid Jid
        {
            get { return jid; }
        }

        public bool IsOnline
        {
            get { return OnlineState != OnlineStatus.Offline; }
        }

        public bool SameWith(IChatter obj)
        {
            // Exact, case-sensitive match on bare addresses, so resources are ignored.
            return Jid.Bare.Equals(obj.Jid.Bare);
        }

        /// <summary>
        /// With an open message view the message is processed at once; otherwise it waits in the
        /// unread queue.
        /// </summary>
        public void AppendMessage(IChatMessage message)
        {
            if (MessageTaskView != null)
                MessageTaskView.ProcessMessage(message);
            else
                unreadMessageQueue.Enqueue(message);
        }

        public IMessageTaskView MessageTaskView
        {
            get;
            set;
        }

        public UnreadMessageQueue UnreadMessageQueue
        {
            get { return unreadMessageQueue; }
        }

        public string DepartmentName
        {
            get;
            set;
        }

        public bool MissingAttribute
        {
            get { return missingAttribute; }
            set { missingAttribute = value; }
        }

        public agsXMPP.protocol.client.PresenceType PresenceType
        {
            get;
            set;
        }

        public System.Collections.Generic.List<IChatterWrapper> Wrappers
        {
            get { return wrappers; }
        }

        /// <summary>
        /// Returns the first wrapper in list order that is a T, or null.
        /// </summary>
        public T GetWrapper<T>() where T : class ,IChatterWrapper
        {
            foreach (IChatterWrapper unit in wrappers)
            {
                if (unit is T)
                {
                    return unit as T;
                }
            }
            return null;
        }

        public string DepartmentCoding
        {
            get;
            set;
        }

        public string PositionNames
        {
            get;
            set;
        }

        /// <summary>
        /// A colleague wrapper wins; a friend wrapper is used only when no colleague wrapper is
        /// attached.
        /// </summary>
        public IChatterWrapper GetWrapper()
        {
            IChatterWrapper wrapper = GetWrapper<IColleague>();
            if (wrapper == null)
            {
                wrapper = GetWrapper<IFriend>();
            }
            return wrapper;
        }

        public bool VcardRequested
        {
            get;
            set;
        }

        public string SipExt
        {
            get { return sipExt; }
            set { sipExt = value; }
        }


        public string FormId
        {
            get
            {
                if (jid == null)
                    return null;
                return jid.ToString();
            }
        }

        public long SipServerId
        {
            get;
            set;
        }

        public string ChatterName
        {
            get
            {
                return Name;
            }
        }

        public string ShortNO
        {
            get;
            set;
        }
        #endregion

        #region 私有字段及方法
        private OnlineStatus status = OnlineStatus.Offline;

        /// <summary>
        /// Shared by every instance and keyed by bare address; MyselfChatter walks it to force
        /// everyone offline.
        /// </summary>
        private static AlvaLix.Entities.Impl.Base.InstanceDic<string, IChatter> all = new AlvaLix.Entities.Impl.Base.InstanceDic<string, IChatter>();
        private agsXMPP.Jid jid;
        private ChatUnreadMessageQueue unreadMessageQueue;
        private bool missingAttribute = true;
        private System.Collections.Generic.List<IChatterWrapper> wrappers = new System.Collections.Generic.List<IChatterWrapper>();
        private string nickname;
        private string signature;
        private System.Drawing.Image headPhoto;
        private string sipExt;
        #endregion
    }
}
