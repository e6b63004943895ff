/*
 * Friend subscription request built from an incoming Presence: it records the sender's JID and a
 * display name, and formats a localized notification title from them.
 */
using System.Text;
using AlvaLix.Entities.Tools.IM.Impl;

using agsXMPP.protocol.Base;
using agsXMPP.protocol.client;
using agsXMPP.protocol.x.muc;
using agsXMPP.protocol.extensions.chatstates;
using agsXMPP.Xml.Dom;
using agsXMPP;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.IM;

using AlvaLix.Common;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 好友订阅请求消息
    /// </summary>
    public class SubscribeMessage : RequestMessage, ISubscribeMessage
    {
        private Presence presence;
        #region 构造方法
        /// <summary>
        /// Leaves presence, Chatter and the sender fields unset.
        /// </summary>
        public SubscribeMessage() { }

        public SubscribeMessage(Presence presence)
        {
            this.presence = presence;


            // Looked up by bare JID, so any resource part of the sender is ignored for the match.
            this.Chatter = Entities.Impl.Chatter.FindChatter(presence.From.Bare);
            SenderJid = presence.From;
            if (Chatter != null)
            {
                SenderName = Chatter.Nickname; 
            }
            else
            {
                // With no known chatter the bare JID itself serves as the name, for example
                // "u@host".
                SenderName = presence.From.Bare; 
            }
        }
        #endregion

        #region ISubscribeMessage 成员

        public Presence Presence
        {
            get 
            { return presence; }
        }

        #endregion

        public override string GetNotifyTitle()
        {   //MSG219 = "来自{0}（{1}）的好友请求" ;
            string str = Resources.ResourceManager.GetString("MSG219", new System.Globalization.CultureInfo(LanguageManager.CurrentLanguageName));
            // {0} gets SenderName and {1} the user part of the JID, for example "u" for
            // "u@host/res".
            str = string.Format(str, SenderName, SenderJid.User);
            return str;
        }
    }
}
