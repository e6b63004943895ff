/*
 * Keeps the friend roster in step with the XMPP server and handles friend requests in both
 * directions. Roster batches and presence stanzas arrive through the connection events hooked in
 * the constructor. Roster items update or create entries in Friend.All. Subscribe, subscribed and
 * unsubscribed presences become notices in NotifyMessageBox or are approved automatically.
 * Outgoing requests first add a roster item and send the subscription only once the server answers
 * that IQ with a result. The requested set ties the two directions together, so that only answers
 * to one's own requests are reported.
 */
namespace AlvaLix.Services.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using agsXMPP.protocol.client;
    using agsXMPP.protocol.iq.roster;
    using AlvaLix.Entities;
    using AlvaLix.Entities.Help;
    using AlvaLix.Entities.Impl;
    using AlvaLix.Setting;
    using AlvaLix.Util;
    using agsXMPP;
    using agsXMPP.protocol.Base;
    using AlvaLix.Services;
    using AlvaLix.Entities.Communication.IM.Impl;
    using AlvaLix.Enums;

    /// <summary>
    /// 好友管理
    /// </summary>
    internal class FriendManagerImpl : ManagerBase, IFriendManager
    {
        private static FriendManagerImpl instance;

        /// <summary>
        /// Addresses asked through RequestAddAsFriend, or still asked at log-in, whose answer has not come yet.
        /// </summary>
        private readonly HashSet<string> requested = new HashSet<string>();

        /// <summary>
        /// Created on first access. The private constructor, which hooks the connection events,
        /// runs only through here.
        /// </summary>
        public static FriendManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FriendManagerImpl();
                }
                return instance;
            }
        }

        private FriendManagerImpl()
        {
            Connection.OnPresence += Connection_OnPresence;
            Connection.OnRosterItems += Connection_OnRosterItems;
        }

        /// <summary>
        /// Applies each roster item from the server: items marked remove are dropped from
        /// Friend.All, and all others are added or updated through AddRosterItem. Friend.AllInited
        /// is set after the batch, so only the very first batch can seed requested.
        /// </summary>
        private void Connection_OnRosterItems(object sender, List<FriendS> items)
        {
            foreach (FriendS item in items)
            {
                // The first batch after log-in names the requests still unanswered (ask="subscribe"),
                // made before the program last ended; their answers are told like any other. A
                // counter-request sent with an approval already stands as "from", and is not one's own.
                if (!Friend.AllInited && item.Ask == AskType.subscribe && item.Subscription == SubscriptionType.none)
                {
                    lock (requested)
                    {
                        requested.Add(item.Jid.Bare);
                    }
                }
                if (item.Subscription != SubscriptionType.remove)
                {
                    AddRosterItem(item);
                }
                else
                {
                    // A removal for an address that is not held is simply ignored.
                    string bare = item.Jid.Bare;
                    if (Friend.All.ContainsKey(bare))
                        Friend.All.Remove(bare);
                }
            }
            Friend.AllInited = true;
        }

        /// <summary>
        /// 好友请求处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pres"></param>
        private void Connection_OnPresence(object sender, Presence pres)
        {
            // A subscribe from someone already in the roster whom we asked (Ask is subscribe), or
            // whose presence we already receive (subscription to), is approved at once without
            // asking the user. Any other request is put at the top of the notification box for the
            // user to decide.
            if (pres.Type == PresenceType.subscribe)
            {
                String bare = pres.From.Bare;
                IFriend friend;
                if (Friend.All.ContainsKey(bare))
                {
                    friend = Friend.All[bare];
                    if (friend.FriendS.Ask == AskType.subscribe || friend.Subscription == SubscriptionType.to)
                    {
                        ManagerFacade.SessionManager.PresenceManager.ApproveSubscriptionRequest(pres.From);
                        return;
                    }
                }
                SubscribeMessage subReq = new SubscribeMessage(pres);
                NotifyMessageBox.Instance.AddFirst(subReq);
            }
            else if (pres.Type == PresenceType.subscribed)
            {
                // The other side accepted, and this is reported as agreed.
                NotifyReply(pres, ReplyResult.Agree);
            }
            else if (pres.Type == PresenceType.unsubscribed)
            {
                // A refusal or withdrawal drops the friend from Friend.All before the refusal is
                // reported.
                String bare = pres.From.Bare;
                if (Friend.All.ContainsKey(bare))
                {
                    IFriend friend = Friend.All[bare];
                    Friend.All.Remove(bare);
                }
                NotifyReply(pres, ReplyResult.Refuse);
            }
        }

        /// <summary>
        /// The other side's answer to our own friend request, as a notice in the notification box.
        /// A deletion or the approval of a counter-request gives none.
        /// </summary>
        private void NotifyReply(Presence pres, ReplyResult result)
        {
            // Remove both tests for and clears the entry, so each request is reported once and a
            // second answer from the same address is ignored. The lock is shared with the roster
            // handler and RequestAddAsFriend, which also change the set.
            lock (requested)
            {
                if (!requested.Remove(pres.From.Bare))
                    return;
            }
            // The sender name falls back to the bare address when no chatter is known.
            IChatter chatter = Chatter.FindChatter(pres.From.Bare);
            NotifyMessageBox.Instance.AddFirst(new ReplySubscribeMessage
            {
                Chatter = chatter,
                SenderJid = pres.From,
                SenderName = chatter != null ? chatter.Nickname : pres.From.Bare,
                SendTime = ManagerFacade.TimerManager.Now,
                Result = result
            });
        }

        private void RemoveRosterItemCallback(object sender, IQ iq, Object data)
        {
            // data carries the Jid given when the removal was sent. Only a result reply removes
            // the entry, and an error reply leaves it in place.
            if (iq.Type == IqType.result)
            {
                Jid jid = data as Jid;

                Friend.All.Remove(jid.Bare);
            }
        }

        /// <summary>
        /// 添加好友或更新好友
        /// </summary>
        /// <param name="ritem"></param>
        /// <returns></returns>
        private IFriend AddRosterItem(FriendS ritem)
        {
            // An existing friend is updated in place, taking both the copied fields and the new
            // FriendS. ResetItem lets listeners of Friend.All see the change. An unknown address
            // goes through NewFriend instead.
            string bare = ritem.Jid.Bare;
            IFriend friend;
            if (Friend.All.ContainsKey(bare))
            {
                friend = Friend.All[bare];
                friend.CopyFrom(ritem);
                friend.FriendS = ritem;
                Friend.All.ResetItem(bare, friend);
            }
            else
            {
                friend = NewFriend(ritem);
            }
            return friend;
        }

        /// <summary>
        /// 同意好友请求，并回应对方请求
        /// </summary>
        /// <param name="jid"></param>
        /// <param name="nickName">昵称</param>
        /// <param name="groupName">分组</param>
        /// <param name="msg">请求附言</param>
        public void ApproveSubReqAndAddFriend(Jid jid, string nickName, string groupName, string msg)
        {
            // Nickname and group go into the roster item now. The request address and message ride
            // along as callback data for AddRosterItemCallback.
            FriendRegInfo friendRegInfo = new FriendRegInfo
                                              {
                                                  RequestJid = jid,
                                                  Nickname = nickName,
                                                  GroupName = groupName,
                                                  Message = msg
                                              };
            Connection.RosterManager.AddRosterItem(jid, nickName, groupName, AddRosterItemCallback, friendRegInfo);
        }

        public void ApproveSubReq(Jid jid)
        {
            // Approves their subscription without adding a roster item or sending our own
            // subscribe.
            SessionManager.PresenceManager.ApproveSubscriptionRequest(jid);
        }

        private void AddRosterItemCallback(object sender, IQ iq, object data)
        {
            // Runs only after the server has stored the roster item: first their request is
            // approved, then our own subscribe is sent, with the note when one was given. Nothing
            // is put in requested here, so the subscribed answer to this counter-request produces
            // no notice.
            if (iq.Type == IqType.result)
            {
                FriendRegInfo ftrans = (FriendRegInfo) data;
                SessionManager.PresenceManager.ApproveSubscriptionRequest(ftrans.RequestJid);
                if (string.IsNullOrEmpty(ftrans.Message))
                {
                    Connection.PresenceManager.Subscribe(ftrans.RequestJid);
                }
                else
                {
                    Connection.PresenceManager.Subscribe(ftrans.RequestJid, ftrans.Message);
                }
            }
        }

        /// <summary>
        /// 请求添加好友
        /// </summary>
        /// <param name="jid"></param>
        /// <param name="nickName">昵称</param>
        /// <param name="groupName">分组</param>
        /// <param name="msg">请求附言</param>
        public void RequestAddAsFriend(Jid jid, string nickName, string groupName, string msg)
        {
            FriendRegInfo friendRegInfo = new FriendRegInfo();
            friendRegInfo.RequestJid = jid;
            friendRegInfo.Nickname = nickName;
            friendRegInfo.GroupName = groupName;
            friendRegInfo.Message = msg;
            // Recorded before the roster IQ goes out, so NotifyReply can match the answer when it
            // comes.
            lock (requested)
            {
                requested.Add(jid.Bare);
            }

            Connection.RosterManager.AddRosterItem(jid, nickName, groupName, AddRosterItemCallback1, friendRegInfo);
            //不要上发Presence允许订阅, 对方同意订阅后系统会自动回复
        }

        private void AddRosterItemCallback1(object sender, IQ iq, object data)
        {
            // Sends the subscribe only once the roster item exists on the server. A null or empty
            // message uses the plain form.
            if (iq.Type == IqType.result)
            {
                FriendRegInfo ftrans = (FriendRegInfo) data;
                if (string.IsNullOrEmpty(ftrans.Message))
                {
                    Connection.PresenceManager.Subscribe(ftrans.RequestJid);
                }
                else
                {
                    Connection.PresenceManager.Subscribe(ftrans.RequestJid, ftrans.Message);
                }
            }
        }

        /// <summary>
        /// 获取组
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public IFriendGroup GetGroup(string groupName)
        {
            // Null or empty names map to the default friend group. A missing group is created and
            // registered under its name, so repeated calls return the same object.
            if (string.IsNullOrEmpty(groupName))
            {
                groupName = DefaultSetting.MY_FRIEND_GROUP_NAME;
            }
            IFriendGroup frdGroup;
            if (!FriendGroup.ExistsFriendGroup(groupName))
            {
                frdGroup = NewGroup(groupName);
                FriendGroup.All.Add(groupName, frdGroup);
            }
            else
            {
                frdGroup = FriendGroup.All[groupName];
            }
            return frdGroup;
        }

        private IFriend NewFriend(FriendS ritem)
        {
            // When no chatter is found, a new one is built from the roster item, flagged with
            // MissingAttribute, and its details asked for through ChatManager unless a vCard was
            // already requested.
            IChatter chatter = Chatter.FindChatter(ritem.Jid.Bare, false);
            if (chatter == null)
            {
                //从VCard中找到昵称、头像等信息
                chatter = Chatter.CreateInstance(ritem.Jid);
                chatter.CopyFrom(ritem);
                chatter.MissingAttribute = true;

                if (!chatter.VcardRequested)
                {
                    ManagerFacade.ChatManager.RequestChatterItem(chatter);
                }
            }

            // The name is always empty, so GetGroup returns the default friend group here.
            string groupName = string.Empty;
            IFriendGroup frdGroup = GetGroup(groupName);
            IFriend friend = Friend.CreatInstance(chatter, frdGroup, ritem);
            friend.CopyFrom(ritem);
            return friend;
        }


        public IFriendGroup NewGroup(string groupName)
        {
            return new MyFriendGroup();
        }

        public void RequestFriends()
        {
            // The return value of SendIq is not used; roster items are applied in
            // Connection_OnRosterItems.
            RosterIq friendReqIq = new RosterIq(IqType.get);
            SessionManager.Session.SendIq(friendReqIq);
        }

        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="searchInfo"></param>
        /// <returns></returns>
        public List<SearchResultObject> FindByCondition(string searchInfo)
        {
            List<SearchResultObject> searchresults = new List<SearchResultObject>();

            // Only visible friends are searched. The checks run in order: name, quick-search code,
            // user part, telephone, mobile. Each friend therefore appears once, under the first
            // field that contains searchInfo. The result label is the matched text, and empty for
            // a name match; for example, a mobile of 13800000000 searched with "800" is listed
            // under that number. searchInfo is compared as given against the lower-cased fields.
            foreach (IFriend friend in Friend.All.Values)
            {
                if (friend.Visible)
                {
                    if (!string.IsNullOrEmpty(friend.Name) && friend.Name.ToLower().Contains(searchInfo))
                    {
                        SearchResultObject searchResult = new SearchResultObject(string.Empty, friend, false);
                        searchresults.Add(searchResult);
                    }
                    else if (!string.IsNullOrEmpty(friend.QuickSearchCode) &&
                             friend.QuickSearchCode.ToLower().Contains(searchInfo))
                    {
                        SearchResultObject searchResult = new SearchResultObject(friend.QuickSearchCode, friend, false);
                        searchresults.Add(searchResult);
                    }
                    else if (friend.Chatter.Jid.User.ToLower().Contains(searchInfo))
                    {
                        SearchResultObject searchResult = new SearchResultObject(friend.Chatter.Jid.User, friend,
                                                                                 false);
                        searchresults.Add(searchResult);
                    }
                    else if (friend.HaveTelephone && friend.Telephone.Contains(searchInfo))
                    {
                        SearchResultObject searchResult = new SearchResultObject(friend.Telephone, friend, false);
                        searchresults.Add(searchResult);
                    }
                    else if (friend.HaveMobile && friend.Mobile.Contains(searchInfo))
                    {
                        SearchResultObject searchResult = new SearchResultObject(friend.Mobile, friend, false);
                        searchresults.Add(searchResult);
                    }
                }
            }
            return searchresults;
        }

        /// <summary>
        /// 在我的好友列表中查找
        /// </summary>
        /// <param name="bare"></param>
        /// <returns></returns>
        public IFriend Find(string bare)
        {
            // Returns null when the bare address is not a key of Friend.All.
            if (Friend.All.ContainsKey(bare))
            {
                return Friend.All[bare];
            }
            return null;
        }

        /// <summary>
        /// 添加好友回调结构体
        /// </summary>
        private struct FriendRegInfo
        {
            /// <summary>
            /// Boxed into the object data of the roster callbacks and unboxed by cast there.
            /// Nickname and GroupName are stored but never read back in these callbacks.
            /// </summary>
            public Jid RequestJid;
            public string Nickname;
            public string GroupName;
            public string Message;
        }
    }
}
