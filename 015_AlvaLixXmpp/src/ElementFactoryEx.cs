using agsXMPP;
using agsXMPP.Factory;
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP.protocol.extensions.ibb;
using AlvaLix.Xmpp.Protocol.extensions.filetransfer;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Xmpp.Protocol.Iq.Electronalert;
using AlvaLix.Xmpp.Protocol.Iq.offline;
using AlvaLix.Xmpp.Protocol.Iq.Sms;
using AlvaLix.Xmpp.Protocol.Iq.Structure;
using AlvaLix.Xmpp.Protocol.Iq.Sys;
using AlvaLix.Xmpp.Protocol.Iq.Video;
using AlvaLix.Xmpp.Protocol.Iq.Voip;

namespace AlvaLix.Xmpp
{
    public class ElementFactoryEx : ElementFactory
    {
        /// <summary>
        /// Runs once, before the class is first used. Each entry maps a tag and namespace pair to a
        /// class, so the parser builds that class instead of a plain Element.
        /// </summary>
        static ElementFactoryEx()
        {
            ElementFactory.AddElementType("department", "jabber:x:iq:structure", typeof(DepartmentS));
            ElementFactory.AddElementType("employee", "jabber:x:iq:structure", typeof(ColleagueS));
            ElementFactory.AddElementType("position", "jabber:x:iq:structure", typeof(PositionS));
            ElementFactory.AddElementType("post", "jabber:x:iq:structure", typeof(PositionId));
            ElementFactory.AddElementType("query", "jabber:x:iq:structure", typeof(Structure));
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/sms#user", typeof(SmsQuery));
            ElementFactory.AddElementType("query", "jabber:x:iq:smscount", typeof(SmsCountQuery));
            ElementFactory.AddElementType("smscount", "jabber:x:iq:smscount", typeof(SmsCount));
            // The smstemplete spelling must match the namespace in received data exactly.
            ElementFactory.AddElementType("query", "jabber:x:iq:smstemplete", typeof(SmsTemplateQuery));
            ElementFactory.AddElementType("type", "jabber:x:iq:smstemplete", typeof(SmsTemplateTypeS));
            ElementFactory.AddElementType("template", "jabber:x:iq:smstemplete", typeof(SmsTemplateS));
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/voip#user", typeof(CallLogQuery));
            ElementFactory.AddElementType("query", "jabber:x:iq:sip", typeof(SipAccountQuery));
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/server#args", typeof(ServerArgsQuery));
            ElementFactory.AddElementType("query", "jabber:x:iq:permission", typeof(FunctionQuery));
            ElementFactory.AddElementType("permission", "jabber:x:iq:permission", typeof(FunctionItem));
            ElementFactory.AddElementType("query", "jabber:x:iq:contact", typeof(ContactQuery));
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/voip#mobile", typeof(MobileMemoryQuery));
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/user#setting", typeof(UserSettingQuery));
            ElementFactory.AddElementType("item", "jabber:x:iq:sip", typeof(SipAccount));
            // Items under jabber:x:iq:sys parse as ServerArgs, while the server args query uses
            // the server#args namespace.
            ElementFactory.AddElementType("item", "jabber:x:iq:sys", typeof(ServerArgs));
            ElementFactory.AddElementType("item", "http://x.jabber.org/protocol/voip#mobile", typeof(MobileMemory));
            ElementFactory.AddElementType("out", "jabber:x:iq:sip", typeof(OutLine));
            ElementFactory.AddElementType("file", "http://x.jabber.org/protocol/si/profile/file-transfer", typeof(FileExt));
            // Both the bytestreams query and the file under it are mapped, to OfflineQuery and
            // ShareFile.
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/bytestreams", typeof(OfflineQuery));
            ElementFactory.AddElementType("query", "jabber:x:iq:publicContactGroup", typeof(PublicContactGroupQuery));
            ElementFactory.AddElementType("group", "jabber:x:iq:publicContactGroup", typeof(PublicContactGroupS));
            // Groups under both the group namespace and the contact namespace parse as the same
            // class; the company namespaces do the same below.
            ElementFactory.AddElementType("group", "jabber:x:iq:publicContact", typeof(PublicContactGroupS));
            ElementFactory.AddElementType("query", "jabber:x:iq:publicContact", typeof(PublicContactQuery));
            ElementFactory.AddElementType("item", "jabber:x:iq:publicContact", typeof(PublicContactS));
            ElementFactory.AddElementType("query", "jabber:x:iq:companyGroup", typeof(CompanyGroupQuery));
            ElementFactory.AddElementType("group", "jabber:x:iq:companyGroup", typeof(CompanyGroupS));
            ElementFactory.AddElementType("group", "jabber:x:iq:company", typeof(CompanyGroupS));
            ElementFactory.AddElementType("query", "jabber:x:iq:company", typeof(CompanyQuery));
            ElementFactory.AddElementType("item", "jabber:x:iq:company", typeof(CompanyS));
            // Only ElectronalertQuery is registered for this pair, so ElectronalertStatusQuery is
            // never produced by parsing.
            ElementFactory.AddElementType("query", "jabber:x:iq:electronalert", typeof(ElectronalertQuery));
            ElementFactory.AddElementType("item", "jabber:x:iq:electronalert", typeof(ElectronalertS));
            ElementFactory.AddElementType("file", "http://x.jabber.org/protocol/bytestreams", typeof(ShareFile));
            ElementFactory.AddElementType("query", "jabber:x:iq:meeting", typeof(MeetingQuery));
            ElementFactory.AddElementType("item", "jabber:x:iq:meeting", typeof(MeetingS));
        }

        /// <summary>
        /// Calling this triggers the static constructor. Call it before any stanza is parsed, or
        /// the registrations are not in place.
        /// </summary>
        public static void Init()
        {

        }
    }
}
