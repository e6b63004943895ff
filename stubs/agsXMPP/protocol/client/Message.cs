// Stands in for the agsXMPP library part protocol.client.Message, written from this project's callers.
using System;
using agsXMPP.protocol.Base;
using agsXMPP.protocol.extensions.shim;
using agsXMPP.protocol.x;
using agsXMPP.protocol.x.muc;

namespace agsXMPP.protocol.client
{
    /// <summary>announce (bulletins, invitations) and user (department chat) are this product's own types.</summary>
    public enum MessageType
    {
        normal,
        error,
        chat,
        groupchat,
        headline,
        announce,
        user
    }

    public delegate void MessageHandler(object sender, Message msg);

    public class Message : Stanza
    {
        public Message()
        {
            TagName = "message";
            Namespace = XmppUri.CLIENT;
        }

        public MessageType Type
        {
            get { return GetAttributeEnum("type", MessageType.normal); }
            set { SetAttribute("type", value.ToString()); }
        }

        public string Body
        {
            get { return GetTag("body"); }
            set { SetTag("body", value); }
        }

        public string Subject
        {
            get { return GetTag("subject"); }
            set { SetTag("subject", value); }
        }

        /// <summary>Custom: the body as RTF, child bodyRtf.</summary>
        public string BodyRtf
        {
            get { return GetTag("bodyRtf"); }
            set { SetTag("bodyRtf", value); }
        }

        public Headers Headers
        {
            get { return SelectSingleElement<Headers>(); }
            set { ReplaceChild(value); }
        }

        public Delay XDelay
        {
            get { return SelectSingleElement<Delay>(); }
        }

        public User MucUser
        {
            get { return SelectSingleElement<User>(); }
        }

        /// <summary>Custom: the sender's display name, attribute senderName.</summary>
        public string SenderName
        {
            get { return GetAttribute("senderName"); }
            set { SetAttribute("senderName", value); }
        }

        /// <summary>Custom: the sender's local send time, attribute sendTime.</summary>
        public DateTime SendTime
        {
            get { return GetAttributeDateTime("sendTime") ?? DateTime.MinValue; }
            set { SetAttribute("sendTime", value); }
        }
    }
}
