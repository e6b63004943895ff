using System.Collections.Generic;
using System.Threading;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Daos;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services.Impl;

namespace AlvaLix.Services.Log.Impl
{
    /// <summary>
    /// Builds and stores chat messages in the local ChatMessage table and puts unread ones back
    /// into their sessions after a login.
    /// </summary>
    public class ChatLogManagerImpl : LocalEntityManagerBase<IChatMessage, MessageDao>, IChatLogManager
    {
        public IChatMessage Create(Message messageS, ChatScene scene, string senderName, IChatSession chatSession)
        {
            return Create(new TextChatMessage(messageS, ManagerFacade.TimerManager.Now, scene, senderName, chatSession));
        }

        public IChatMessage Create(Message messageS, ChatScene scene, IChatter chatter)
        {
            return Create(messageS, scene, GetSenderName(chatter), chatter);
        }

        public IChatMessage Create(IChatMessage chatMessage)
        {
            Dao.Create(chatMessage);
            return chatMessage;
        }

        public IChatMessage Create(IFileChatMessage fileMessage, IChatter chatter)
        {
            fileMessage.ChatSession = chatter;
            fileMessage.SenderName = GetSenderName(chatter);
            return Create(fileMessage);
        }

        /// <summary>
        /// The colleague's or friend's name when the chatter has a wrapper, else its nickname.
        /// </summary>
        public string GetSenderName(IChatter chatter)
        {
            IChatterWrapper wrapper = chatter.GetWrapper();
            return wrapper != null ? wrapper.Name : chatter.Nickname;
        }

        public void ChangeUnread(IChatMessage message, bool unread)
        {
            message.Unread = unread;
            if (message.Id > 0)
            {
                Dao.Save(message.Id, message);
            }
        }

        /// <summary>
        /// Runs during start-up before the structure is loaded, so the sessions are looked up on a
        /// background thread that waits for it; messages whose session is not known stay unread.
        /// </summary>
        public void LoadUnreadChatMessage()
        {
            IList<IChatMessage> unreads = Dao.GetUnreads();
            if (unreads.Count == 0)
            {
                return;
            }
            Thread thread = new Thread(() =>
            {
                Chatter.WaitWhenNotLoad();
                foreach (IChatMessage message in unreads)
                {
                    IChatSession session = FindChatSession(message.Scene, message.ChatterBare);
                    if (session != null)
                    {
                        message.ChatSession = session;
                        session.AppendMessage(message);
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private static IChatSession FindChatSession(ChatScene scene, string bare)
        {
            if (scene == ChatScene.WorkGroup)
            {
                return WorkGroup.FindWorkGroup(bare);
            }
            if (scene == ChatScene.DepartmentGroup)
            {
                long id;
                if (long.TryParse(new Jid(bare).User, out id) && Department.All.ContainsKey(id))
                {
                    return Department.All[id];
                }
                return null;
            }
            return Chatter.FindChatter(bare);
        }
    }
}
