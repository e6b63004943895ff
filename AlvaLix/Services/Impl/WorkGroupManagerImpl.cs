/*
 * Keeps the client's view of multi-user chat work groups in a lazily created singleton and drives
 * the XMPP traffic for them. Groups live in the shared WorkGroup.All registry, keyed by the
 * lower-cased bare JID, which Create, Find, Remove and the result callbacks read and write.
 * RequestWorkGroups discovers rooms on the work-group service. Its callback registers each new
 * room, sends presence to join it, and asks for the room's description and subject. It raises
 * OnJoinedWorkGroup when a room matches the JID that was requested. Member lists, invitations,
 * removals and changes to name, description and subject are handed to the session's MUC manager,
 * and IQ results come back through the private callback methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.x.muc.iq.admin;
using agsXMPP.protocol.x.muc.iq.user;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Setting;

namespace AlvaLix.Services.Impl
{
    /// <summary>
    /// 设计模式：单例
    /// </summary>
    internal class WorkGroupManagerImpl : ManagerBase, AlvaLix.Services.IWorkGroupManager
    {
        private static WorkGroupManagerImpl instance = null;

        private WorkGroupManagerImpl()
        {
            
        }

        public static WorkGroupManagerImpl Instance
        {
            get
            {
                // The instance is created on the first read, and every later read returns the same
                // object.
                if (instance == null)
                    instance = new WorkGroupManagerImpl();
                return instance;
            }
        }

        /// <summary>
        /// The group is built from the given fields. Only when needRegister is true is it added to
        /// WorkGroup.All under its lower-cased bare JID, which is the key Find looks up.
        /// </summary>
        public IWorkGroup Create(Jid jid, Jid owner, string name, string announcement, string description,bool needRegister)
        {
            WorkGroup workGroup = new WorkGroup(jid);
            workGroup.OwnerJid = owner;
            workGroup.Name = name;
            workGroup.Announcement = announcement;
            workGroup.Introduction = description;
            if (needRegister)
                WorkGroup.All.Add(workGroup.Jid.Bare.ToLower(), workGroup);
            return workGroup;
        }

        public void Remove(Jid wgJid)
        {
            // The group is first looked up through the facade, so nothing happens for a JID that
            // is not registered.
            IWorkGroup wg = ManagerFacade.WorkGroupManager.Find(wgJid);
            if (wg != null)
            {
                // Both registry calls use the lower-cased bare key, matching how Create registers
                // groups.
                WorkGroup.All.Remove(wgJid.Bare.ToLower());
                WorkGroup.All.ResetItem(wgJid.Bare.ToLower(), wg);
            }
        }

        public IWorkGroup Find(Jid jid)
        {
            // Looks up the lower-cased bare JID and returns null when no group has that key.
            string lowJid = jid.Bare.ToLower();
            if (WorkGroup.All.ContainsKey(lowJid))
            {
                return WorkGroup.All[lowJid];
            }
            return null;
        }

        public void Leave(Jid groupJid)
        {
            // In MUC, leaving a room means sending unavailable presence to it. The registry entry
            // is kept.
            Presence leavePres = new Presence();
            leavePres.To = groupJid; 
            leavePres.Type = PresenceType.unavailable;
            Connection.Send(leavePres);
        }

        public void LiaveAllGroup()
        {
            // A leave presence goes to every registered group, and all entries stay in
            // WorkGroup.All.
            foreach (IWorkGroup group in WorkGroup.All.Values)
            {
                Leave(group.Jid);
            }
        }

        public void Present(Jid groupJid)
        {
            // The presence reflects the current user's online state, mapped to a show value, and
            // uses their signature as the status text.
            ShowType show = PresentStatus.ToShowType(SessionManager.Myself.OnlineState);
            string status = SessionManager.Myself.Signature;
            Presence pres = new Presence();
            Jid workGroup = new Jid(groupJid.ToString());
            workGroup.Resource = SessionManager.Myself.Nickname;
            pres.To = workGroup;
            pres.Show = show;
            pres.Status = status;
            Connection.Send(pres);
        }

        /// <summary>
        /// obj is the WorkGroup passed as state to DiscoverInformation. Non-result replies are
        /// ignored. Missing form fields leave Introduction or Announcement unchanged.
        /// </summary>
        private void OnDiscoWorkGroupInfoResult(object sender, IQ iq, object obj)
        {
            WorkGroup workGroup = obj as WorkGroup;
            if (iq.Type == IqType.result)
            {
                agsXMPP.protocol.iq.disco.DiscoInfo discoInfo = iq.Query as agsXMPP.protocol.iq.disco.DiscoInfo;
                var extension = discoInfo.GetDataObj();
                if (extension != null)
                {
                    var description = extension.GetField("muc#roominfo_description");
                    if (description != null)
                    {
                        workGroup.Introduction = description.GetValue();
                    }

                    var subject = extension.GetField("muc#roominfo_subject");
                    if (subject != null)
                    {
                        workGroup.Announcement = subject.GetValue();
                    }
                }
            }
        }

        /// <summary>
        /// 请求工作间成员完毕
        /// </summary>
        public event EventHandler OnRequestMemberCompeleted;

        /// <summary>
        /// Each returned item reuses the chatter already known for its bare JID, or creates one.
        /// Only members with a newly created chatter get the item's details copied in. Members are
        /// appended rather than replaced, so a repeated request adds the items again.
        /// </summary>
        private void OnRequestWorkGroupMemberResult(object sender, IQ iq, object obj)
        {
            if (iq.Type == IqType.result)
            {
                GroupMemberQuery query = iq.Query as GroupMemberQuery;
                if (query != null)
                {
                    WorkGroup workGroup = obj as WorkGroup;
                    List<GroupMemberS> items = query.GetItemList();
                    foreach (GroupMemberS item in items)
                    {
                        ChatGroupMember member = null;
                        IChatter chatter =
                            Chatter.FindChatter(item.Jid.Bare);
                        if (chatter == null)
                        {
                            chatter = Chatter.CreateInstance(item.Jid);
                            member = new ChatGroupMember(chatter);
                            member.CopyFrom(item);
                        }
                        else
                        {
                            member = new ChatGroupMember(chatter);
                        }
                        workGroup.Members.Add(member);
                    }
                    // The event is raised once, after all items are added, with the work group as
                    // sender. It is raised only for a result that carries a GroupMemberQuery.
                    if (OnRequestMemberCompeleted != null)
                        OnRequestMemberCompeleted(workGroup, EventArgs.Empty);
                }
            }
        }
 

        /// <summary>
        /// 显示当前用户对所有群的状态变化信息
        /// </summary>
        public void PresenceAllWorkGroup()
        {
            foreach (IWorkGroup group in WorkGroup.All.Values)
            {
                Present(group.Jid);
            }
        }

        private IChatGroupMember BuildNewChatGroupMember(IChatter chatter, GroupMemberS item)
        {
            // The member's chatter is marked offline before the item's details are copied onto the
            // member.
            IChatGroupMember member = new ChatGroupMember(chatter);
            member.Chatter.OnlineState = OnlineStatus.Offline;
            member.CopyFrom(item);
            return member;
        }

        /// <summary>
        /// 请求所有当前用户所在的群
        /// </summary>
        public void RequestWorkGroups()
        {
            // No target JID is passed as state, so the callback registers and joins new rooms but
            // raises no joined event.
            SessionManager.DiscoManager.DiscoverItems(new Jid(SessionManager.WorkGroupService),
                      new IqCB(OnRequestWorkGroupsResult));
        }
        /// <summary>
        /// 请求指定的工作间
        /// </summary>
        /// <param name="workGroupJid"></param>
        public void RequestWorkGroups(Jid workGroupJid)
        {
            // The JID travels as callback state. OnRequestWorkGroupsResult compares it to each new
            // room to raise OnJoinedWorkGroup.
            SessionManager.DiscoManager.DiscoverItems(new Jid(SessionManager.WorkGroupService),
                      new IqCB(OnRequestWorkGroupsResult),workGroupJid);
        }
        private void OnRequestWorkGroupsResult(object sender, IQ iq, object obj)
        {
            agsXMPP.protocol.iq.disco.DiscoItems discoItems = iq.Query as agsXMPP.protocol.iq.disco.DiscoItems;
            // Replies without a disco items query, such as errors, are ignored.
            if (discoItems == null)
                return;
            agsXMPP.protocol.iq.disco.DiscoItem[] items = discoItems.GetDiscoItems();
            // FullJidComparer compares full JIDs, so the resource counts in the match against the
            // requested JID.
            agsXMPP.Collections.FullJidComparer comparer = new agsXMPP.Collections.FullJidComparer();

            Jid joinWorkGroup= null;
            if (obj != null && obj is Jid)
                joinWorkGroup = obj as Jid;

            foreach (agsXMPP.protocol.iq.disco.DiscoItem item in items)
            {
                // Skips rooms already in the registry, and the room whose user part equals
                // DefaultSetting.COMPANY_ROOM_NAME, ignoring case. This way, running discovery
                // again only joins rooms that are new.
                if (!WorkGroup.All.ContainsKey(item.Jid.Bare.ToLower()) 
                    && !string.Equals(item.Jid.User, DefaultSetting.COMPANY_ROOM_NAME, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The room is registered with the disco item's node as owner and its name,
                    // while announcement and description are filled later by
                    // OnDiscoWorkGroupInfoResult.
                    IWorkGroup workGroup = ManagerFacade.WorkGroupManager.Create(item.Jid, item.Node, item.Name, null, null, true);
                    Present(workGroup.Jid);
                    // 获取公告
                    SessionManager.DiscoManager.DiscoverInformation(workGroup.Jid, new IqCB(OnDiscoWorkGroupInfoResult), workGroup);
                    // The joined event fires only for a newly registered room that equals the
                    // requested JID. If that room was already registered, no event is raised.
                    if (joinWorkGroup != null && comparer.Compare(workGroup.Jid, joinWorkGroup)==0)
                    {
                        RaiseOnJoinedWorkGroup(workGroup);
                    }
                }
            }
        }
        /// <summary>
        /// 请求工作间成员
        /// </summary>
        /// <param name="workGroup"></param>
        public void ReuqestMembers(IWorkGroup workGroup)
        {
            // The group is passed as callback state so that OnRequestWorkGroupMemberResult knows
            // which Members list to fill.
            SessionManager.MucManager.RequestList(workGroup.Jid,
                new IqCB(OnRequestWorkGroupMemberResult),workGroup);
        }

        /// <summary>
        /// 解散工作组
        /// </summary>
        /// <param name="workGroup"></param>
        public void DestroyWorkGroup(IWorkGroup workGroup)
        {
            // The room is destroyed with an empty reason.
            SessionManager.MucManager.DestroyRoom(workGroup.Jid,string.Empty);
        }
        /// <summary>
        /// 邀请工作间成员
        /// </summary>
        /// <param name="workGroup"></param>
        public void InviteMembers(IWorkGroup workGroup)
        {
            // Nothing is sent when no invitations are pending.
            if (workGroup.InvitedMembers.Count <= 0)
                return;
            try
            {
                IList<Jid> list = (from m in workGroup.InvitedMembers
                                  select m.Chatter.Jid).ToList<Jid>();                
                ManagerFacade.SessionManager.MucManager.Invite(list.ToArray(), workGroup.Jid, "Welcome");
                // 如果空，说明在邀请对方参加聊天会话，对方收到邀请可以选择参加或不参加，
                // Members只有对方确认参加才在群成员中
                if (workGroup.Members.Count == 0)
                {
                    workGroup.InvitedMembers.ForEach(m => workGroup.Members.Add(m));
                }
                else
                {
                    // When the group already has members, the invitees are also added to the
                    // room's members through the MUC manager.
                    ManagerFacade.SessionManager.MucManager.AddRoomMember(workGroup.Jid, list);
                }
                // The pending list is cleared only after the calls above return. If one throws,
                // the invitees stay pending and the exception goes to the caller.
                workGroup.InvitedMembers.Clear();
            }
            catch (Exception e)
            {
                throw e;
            }       

        }

        /// <summary>
        /// 移除工作间成员
        /// </summary>
        /// <param name="workGroup"></param>
        public void RemoveMembers(IWorkGroup workGroup)
        {
            if (workGroup.RemoveMembers.Count <= 0)
                return;
            try
            {
                // One admin item is built per pending removal with affiliation none, which drops
                // that user's membership. A matching list of their JIDs is built alongside.
                Item[] removeList = new Item[workGroup.RemoveMembers.Count];
                List<Jid> jidList = new List<Jid>();
                for (int i = 0; i < removeList.Length; i++)
                {
                    IChatGroupMember member = workGroup.RemoveMembers[i];
                    jidList.Add(member.Chatter.Jid);
                    removeList[i] = new Item(
                        agsXMPP.protocol.x.muc.Affiliation.none,
                        member.Chatter.Jid);
                }
                // The affiliation change is sent first, then the JIDs go to RemoveRoomMember. The
                // pending list is cleared only if both calls return.
                ManagerFacade.SessionManager.MucManager.ModifyList(workGroup.Jid, removeList);

                ManagerFacade.SessionManager.MucManager.RemoveRoomMember(workGroup.Jid, jidList);
                workGroup.RemoveMembers.Clear();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 修改群信息
        /// </summary>
        /// <param name="workGroup"></param>
        /// <param name="cb"></param>
        public void ChangeGroupNameAndDesc(IWorkGroup workGroup, IqCB cb)
        {
            // The group's current Name and Introduction are sent. cb receives the result with the
            // group as state.
            ManagerFacade.SessionManager.MucManager.ChangeRoomNameAndDesc(workGroup.Jid, workGroup.Name, workGroup.Introduction, cb, workGroup);
        }

        /// <summary>
        /// 修改群的公告
        /// </summary>
        /// <param name="workGroup"></param>
        public void ChangeGroupSubject(IWorkGroup workGroup)
        {
            // The group's current Announcement is sent as the room subject.
            ManagerFacade.SessionManager.MucManager.ChangeSubject(workGroup.Jid, workGroup.Announcement);
        }

        /// <summary>
        /// 广播群信息被修改
        /// </summary>
        /// <param name="workGroup"></param>
        public void NotifyMemberGroupNameChanaged(IWorkGroup workGroup)
        {
            // The group's current name and introduction are passed on to the MUC manager's member
            // notification.
            ManagerFacade.SessionManager.MucManager.NotifyMemberRoomNameChanaged(workGroup.Jid, workGroup.Name, workGroup.Introduction);
        }

        /// <summary>
        /// 加入工作组成功
        /// </summary>
        public event EventHandler OnJoinedWorkGroup = null;
        /// <summary>
        /// Handlers receive the joined group as the sender.
        /// </summary>
        private void RaiseOnJoinedWorkGroup(IWorkGroup workGroup)
        {
            if (OnJoinedWorkGroup != null)
            {
                OnJoinedWorkGroup(workGroup, EventArgs.Empty);
            }
        }
    }
}
