/*
 * Connects the XMPP connection to the chat model. The constructor subscribes to the connection's
 * IQ, presence and stream-error events. Presence updates are applied to chatter objects found
 * through the friend, structure and work-group managers, and incoming SI file offers are parsed on
 * background threads into messages put on a shared queue. A stream conflict, the user's own
 * unavailable presence and the group conflict status code all lead to one conflict path, and the
 * isConflictCompleted flag stops that path from running again until ConflictProcessCompleted is
 * called. Outgoing text is sent and logged, while chatter details and vCards are fetched through
 * IQ callbacks that fill in the chatter object.
 */
using System;
using System.Collections.Generic;
using agsXMPP.Util;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.client;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.Entities.Help;
using agsXMPP.protocol.x.muc.iq.user;
using agsXMPP.protocol.iq.roster;
using AlvaLix.Entities.Impl;
using agsXMPP;
using AlvaLix.Entities.Tools.IM.Impl;
using agsXMPP.protocol.extensions.si;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services.Impl;
using AlvaLix.Services.Tools.Impl;
using AlvaLix.Daos.Local;
using agsXMPP.protocol.x.data;
using AlvaLix.Xmpp.Protocol.Iq.offline;
using agsXMPP.protocol.iq.chatter;
using AlvaLix.Setting;
using agsXMPP.protocol.iq.vcard;
using AlvaLix.Util;
using System.Drawing;
using System.Threading;
using System.IO;
using agsXMPP.Net;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Services.Log;

namespace AlvaLix.Services
{
    internal class ChatManagerImpl : ManagerBase, IChatManager
    {
        /// <summary>
        /// Holds the receive-file and custom messages built from incoming IQs, and is exposed to
        /// consumers through MessageQueue.
        /// </summary>
        private XmppMessageQueue messageQueue;

        public event ObjectHandler OnConflict;

        /// <summary>
        /// Clears isConflictCompleted first, so later stream-error or presence events caused by the
        /// same conflict are not raised again; only ConflictProcessCompleted re-arms it.
        /// </summary>
        private void RaiseConflictEvent(object obj)
        {
            lock (this)
            {
                isConflictCompleted = false;
            }

            // The session is taken offline with the conflict condition before OnConflict
            // subscribers are called.
            AlvaLix.Services.SessionManager.Instance.Offline(OfflineCondition.Conflict);
            if (OnConflict != null)
            {
                OnConflict(obj);
            }
        }

        /// <summary>
        /// Starts true so the first conflict is handled, and stays false while a conflict is being
        /// processed.
        /// </summary>
        private bool isConflictCompleted = true;
        /// <summary>
        /// Called once the conflict has been dealt with, so the next stream error or presence
        /// conflict raises OnConflict again.
        /// </summary>
        public void ConflictProcessCompleted()
        {
            lock (this)
            {
                isConflictCompleted = true;
            }
        }

        public XmppMessageQueue MessageQueue
        {
            get { return messageQueue; }
        }

        private static IChatManager instance;
        /// <summary>
        /// Built lazily on first access, and the constructor hooks the connection events, so event
        /// handling begins with that first access.
        /// </summary>
        public static IChatManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ChatManagerImpl();
                }

                return instance;
            }
        }

        private ChatManagerImpl()
        {
            this.messageQueue = new XmppMessageQueue(SessionManager);

            Connection.OnIq += new IqHandler(Connection_OnIq);
            Connection.OnPresence += new PresenceHandler(Connection_OnPresence);
            Connection.OnStreamError += new XmppElementHandler(Connection_OnStreamError);
        }

        /// <summary>
        /// Only a stream error with the Conflict condition, arriving while no conflict is pending,
        /// raises the event; any other error is only logged.
        /// </summary>
        private void Connection_OnStreamError(object sender, Element e)
        {
            if (e is agsXMPP.protocol.Error)
            {
                agsXMPP.protocol.Error err = e as agsXMPP.protocol.Error;
                AlvaLix.Util.LogManager.AddInfo("conflict : " + err.ToString());
                if (err.Condition == agsXMPP.protocol.StreamErrorCondition.Conflict && isConflictCompleted)
                {
                    RaiseConflictEvent(e);
                }
            }
        }

        void Connection_OnPresence(object sender, Presence pres)
        {
            // An unavailable presence from any resource of our own user name is treated as a
            // conflict, and it returns even when a conflict is already pending, so it never
            // updates a chatter below.
            if (pres.Type == PresenceType.unavailable && pres.From.User.Equals(((Chatter)SessionManager.Myself).Jid.User))
            {
                if (isConflictCompleted)
                {
                    RaiseConflictEvent(null);
                }

                return;
            }

            // Other presence types are ignored, and only available and unavailable presences reach
            // the lookups below.
            if (pres.Type == PresenceType.available || pres.Type == PresenceType.unavailable)
            {
                IChatterWrapper wrapper = null;
                string server = pres.From.Server;
                string resource = "";

                if (server == Connection.Server)//好友的状态发生变化
                {
                    string user = pres.From.Bare;
                    wrapper = ManagerFacade.FriendManager.Find(user);
                    resource = pres.From.Resource;
                }
                else
                {
                    // From the work-group service, the room name is the sender's user part, and
                    // the member's real JID comes from the MUC user item.
                    if (server == SessionManager.WorkGroupService)
                    {
                        string roomName = pres.From.User;

                        // Any MUC status element ends handling here: the conflict code raises a
                        // conflict, the removal code removes the group only when the removed
                        // nickname matches our user name (case-insensitive), and any other code is
                        // ignored.
                        if (pres.MucUser.Status != null)
                        {
                            if (pres.MucUser.Status.Code == StatusCode.冲突退出组)
                            {
                                if (isConflictCompleted)
                                {
                                    RaiseConflictEvent(null);
                                    return;
                                }
                            }
                            else if (pres.MucUser.Status.Code == StatusCode.你已经被移出聊天组)//for my own me
                            {
                                if (((Chatter)ManagerFacade.SessionManager.Myself).Jid.User.Equals(pres.From.Resource, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    ManagerFacade.WorkGroupManager.Remove(pres.From);
                                }
                            }

                            return;
                        }

                        // A destroy element means the room is gone, so the group of the sending
                        // room is removed.
                        Element element = pres.MucUser.SelectSingleElement("destroy");
                        if (element != null)//对方bye，删除组
                        {
                            ManagerFacade.WorkGroupManager.Remove(pres.From);
                            return;
                        }

                        // The bare member JID is lower-cased before the colleague or member
                        // lookup.
                        Jid jid1 = pres.MucUser.Item.Jid;

                        resource = jid1.Resource;
                        string user = jid1.Bare.ToLower();

                        // The company room reports colleagues, whose status text is also copied
                        // into their signature, and any other room is a discussion group whose
                        // member is looked up inside that group.
                        if (roomName == DefaultSetting.COMPANY_ROOM_NAME)//未知好友状态变化
                        {
                            wrapper = ManagerFacade.StructureManager.FindColleague(user);
                            if (wrapper != null)
                                wrapper.Chatter.Signature = pres.Status;
                        }
                        else//讨论组成员变化
                        {
                            Jid rJid = pres.From;
                            IWorkGroup workGroup = ManagerFacade.WorkGroupManager.Find(rJid);
                            if (workGroup != null)
                            {
                                wrapper = workGroup.FindMember(user);
                            }
                        }
                    }
                }

                // A presence whose sender matched no friend, colleague or group member, or came
                // from another server, changes nothing.
                if (wrapper != null)
                {
                    IChatter chatter = wrapper.Chatter;
                    if (chatter != null)
                    {
                        chatter.PresenceType = pres.Type;
                        // Replaces the stored resource with the one from this presence: the
                        // sender's resource for friends, or the item JID's resource for rooms.
                        chatter.Jid.Resource = resource;
                        if (pres.Type == PresenceType.unavailable)
                        {
                            chatter.OnlineState = OnlineStatus.Offline;
                        }
                        else
                        {
                            // Available presences map their show value to an online status, while
                            // unavailable ones always mean Offline.
                            chatter.OnlineState = PresentStatus.ToOnlineStatus(pres.Show);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only SI offers of type set are handled, whether the SI is a child of the IQ or of its
        /// query; each offer is processed on its own background thread so the lookup work stays off
        /// the connection's event handler.
        /// </summary>
        void Connection_OnIq(object sender, IQ iq)
        {
            if (iq == null)
            {
                return;
            }

            if (iq.HasTag(typeof(SI)) || (iq.Query != null && iq.Query.HasTag(typeof(SI))))
            {
                if (iq.Type == IqType.set)
                {
                    Thread thread = new Thread(ProcessFileMsg);
                    thread.IsBackground = true;
                    thread.Start(iq);
                }
            }
        }

        /// <summary>
        /// Sends a text message to the session (chat, department "user" or work group "groupchat"
        /// by scene) and stores it in the chat log as read.
        /// </summary>
        public IChatMessage SendMessage(IChatSession chatSession, ChatScene scene, string body, string bodyRtf)
        {
            Message msg = new Message();
            msg.Type = scene == ChatScene.WorkGroup ? MessageType.groupchat : (scene == ChatScene.DepartmentGroup ? MessageType.user : MessageType.chat);
            msg.From = Connection.MyJID;
            msg.To = chatSession.Jid;
            msg.Body = body;
            msg.BodyRtf = bodyRtf;
            msg.SenderName = SessionManager.Myself.Name;
            msg.SendTime = ManagerFacade.TimerManager.Now;
            // The message gets its id before it is sent.
            msg.GenerateId();
            Connection.Send(msg);
            // A group line is logged as received ones are: from the group to its sender (the history reads it so).
            if (scene != ChatScene.OneToOne)
            {
                // From and To are swapped only for group scenes, so one-to-one lines stay logged
                // with us as sender.
                msg.From = chatSession.Jid;
                msg.To = Connection.MyJID;
            }

            IChatMessage chatMessage = new TextChatMessage(msg, msg.SendTime, scene, msg.SenderName, chatSession);
            // The message is stored as read because the user wrote it, and the logged message that
            // Create returns is what the caller receives.
            chatMessage.Unread = false;
            return LogManagerFacade.ChatLogManager.Create(chatMessage);
        }

        /// <summary>
        /// Builds a custom message for an IQ whose bare sender is a known chatter and queues it,
        /// while IQs from unknown senders are dropped.
        /// </summary>
        private void ProcessCustomMsg(object obj, MessageType msgType, ChatScene chatScene, CustomMsgType customMsgType)
        {
            IQ iq = (obj as IQ);

            IChatter chatter = null;

            chatter = Chatter.FindChatter(iq.From.Bare);

            if (chatter == null)
            {
                return;
            }

            ICustomMessage chatMessage = CreateCustomMessage(chatter, iq, msgType, chatScene, customMsgType);
            chatMessage.MessageFlag = ChatMessageType.CustomMessage;
            messageQueue.Enqueue(chatMessage);
        }

        /// <summary>
        /// Copies the IQ's addressing, tag name and namespace into a message shell of the given
        /// type, timestamped by the timer manager and named after the chatter.
        /// </summary>
        private ICustomMessage CreateCustomMessage(IChatter chatter, IQ iq,
            MessageType msgType, ChatScene chatScene, CustomMsgType customMsgType)
        {
            string from = chatter.Name;
            DateTime time = ManagerFacade.TimerManager.Now;

            Message msg = new Message();
            msg.From = iq.From;
            msg.To = iq.To;
            msg.Type = msgType;
            msg.TagName = iq.TagName;
            msg.Namespace = iq.Namespace;

            ICustomMessage chatMessage = new CustomMessage(msg, time, chatScene, from, chatter, customMsgType);

            return chatMessage;
        }

        private void ProcessFileMsg(object obj)
        {
            IQ iq = (obj as IQ);

            IChatter chatter = null;
            SI si = null;

            // An offline transfer carries the SI inside an OfflineQuery and names the sender in
            // its "initiator" data field, so the chatter is looked up from that field instead of
            // from the IQ sender.
            if (iq.Query != null && (iq.Query is OfflineQuery))//offline文件传输
            {
                OfflineQuery offlineQuery = iq.Query as OfflineQuery;

                si = offlineQuery.SI;

                Jid initiator = new Jid(offlineQuery.Data.GetFieldValue("initiator"));

                chatter = Chatter.FindChatter(initiator.Bare);
            }
            else//online文件传输
            {
                // For an online transfer the SI is a direct child of the IQ and the sender is the
                // IQ's From.
                si = iq.SelectSingleElement(typeof(SI)) as SI;

                chatter = Chatter.FindChatter(iq.From.Bare);
            }

            if (chatter == null)
            {
                return;
            }

            SI fileMessageNotification = si;
            // Only an offer that describes a file becomes a receive-file message on the queue;
            // anything else is dropped.
            if (fileMessageNotification != null && fileMessageNotification.File != null)
            {
                IFileChatMessage chatMessage = CreateReceiveFileMessage(chatter, iq, si);
                chatMessage.MessageFlag = ChatMessageType.ReceiveFileMessage;
                messageQueue.Enqueue(chatMessage);
            }
        }

        /// <summary>
        /// Gets the chatter for the member's JID through Chatter.GetInstance, copies the member
        /// attributes onto the new member, and adds it to the group before returning it.
        /// </summary>
        public IChatGroupMember CreateGroupMember(IWorkGroup workGroup, GroupMemberS itm)
        {
            IChatter chatter = Chatter.GetInstance(itm.Jid);
            ChatGroupMember member = new ChatGroupMember(chatter);
            member.CopyFrom(itm);
            workGroup.Members.Add(member);
            return member;
        }

        private IFileChatMessage CreateReceiveFileMessage(IChatter chatter, IQ iq, SI si)
        {
            string from = chatter.Name;
            DateTime time = ManagerFacade.TimerManager.Now;

            IFileChatMessage chatMessage = new ReceiveFileMessage(from, time, iq, si, chatter);

            return chatMessage;
        }

        public void RequestMySelfInfo()
        {
        }

        /// <summary>
        /// The chatter is passed as callback data so OnRequestChatterResult can update that same
        /// object.
        /// </summary>
        public void RequestChatterItem(IChatter chatter)
        {
            RequestChatterItem(chatter.Jid, new IqCB(OnRequestChatterResult), chatter);
        }


        /// <summary>
        /// Copies any returned item into the chatter, clears MissingAttribute even when no item
        /// came back, then requests a vCard if none has been received yet; a reply without a
        /// ChatterQuery changes nothing.
        /// </summary>
        private void OnRequestChatterResult(object sender, IQ iq, object obj)
        {
            ChatterQuery query = iq.Query as ChatterQuery;
            if (query != null)
            {
                IChatter chatter = (obj as IChatter);
                ChatterS s = query.GetItem();
                if (s != null)
                {
                    chatter.CopyFrom(s);
                }

                chatter.MissingAttribute = false;

                if (!chatter.VcardRequested)
                {
                    RequestVcard(chatter);
                }
            }
        }

        public void RequestVcard(IChatter chatter)
        {
            Jid jid;
            // A null target asks for our own vCard, and other chatters are queried by bare JID.
            if (chatter is MyselfChatter)
            {
                jid = null;
            }
            else
            {
                jid = chatter.Jid.Bare;
            }
            VcardIq vcardIq = new VcardIq(IqType.get, jid, ((Chatter)SessionManager.Myself).Jid);
            this.SessionManager.XmppConnection.IqGrabber.SendIq(vcardIq, new IqCB(VcardResult), chatter);
        }

        private void VcardResult(object sender, IQ iq, object data)
        {
            // VcardRequested is set only when a result with a vCard arrives, so a failed fetch is
            // requested again after the next chatter-item result.
            if (iq.Type == IqType.result)
            {
                Vcard vcard = iq.Vcard;
                if (vcard != null)
                {
                    IChatter chatter = (data as IChatter);
                    chatter.VcardRequested = true;
                    chatter.Signature = vcard.Signature;

                    if (chatter is MyselfChatter)
                    {
                        (chatter as MyselfChatter).Vcard = vcard;
                    }

                    Photo photo = vcard.Photo;
                    if (photo != null)
                    {
                        chatter.HeadPhoto = vcard.Photo.Image;

                        // After a photo change, chatters other than ourselves are reset in the
                        // shared Chatter.All collection under their bare JID.
                        if (!(chatter is MyselfChatter))
                        {
                            Chatter.All.ResetItem(chatter.Jid.Bare, chatter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without a callback the request is only sent, and with one the IqGrabber passes the
        /// matching reply and cbArg to cb.
        /// </summary>
        public void RequestChatterItem(Jid jid, IqCB cb, object cbArg)
        {
            ChartterIq chatterIq = new ChartterIq();
            chatterIq.From = Connection.MyJID;
            chatterIq.Type = IqType.get;
            chatterIq.Query.AddItem(new ChatterS(jid));

            if (cb == null)
            {
                Connection.Send(chatterIq);
            }
            else
            {
                Connection.IqGrabber.SendIq(chatterIq, cb, cbArg);
            }
        }
    }
}
