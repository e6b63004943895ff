/*
 * Registers application classes with the agsXMPP ElementFactory so that incoming XML under the
 * application's own namespaces is built as typed objects rather than as a plain Element. All the
 * registrations happen in the static constructor, and each one writes into the factory through its
 * static AddElementType. Init has an empty body and exists only so that calling it forces that
 * constructor to run. Because of this, startup code has to call Init before any stream is read, or
 * the registrations are not yet in place.
 */
using agsXMPP;
using agsXMPP.Factory;
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP.protocol.extensions.ibb;
using agsXMPP.protocol.Base;
using agsXMPP.protocol.iq.chatter;
using agsXMPP.protocol.x.muc.iq.user;
using AlvaLix.Xmpp.Protocol.extensions.filetransfer;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Xmpp.Protocol.Iq.Electronalert;
using AlvaLix.Xmpp.Protocol.Iq.offline;
using AlvaLix.Xmpp.Protocol.Iq.Sms;
using AlvaLix.Xmpp.Protocol.Iq.Structure;
using AlvaLix.Xmpp.Protocol.Iq.Sys;
using AlvaLix.Xmpp.Protocol.Iq.Video;
using AlvaLix.Xmpp.Protocol.Iq.Voip;
using AlvaLix.Xmpp.Protocol.Iq.WorkGroup;

namespace AlvaLix.Xmpp
{
    /// <summary>
    /// Adds no instance members. It derives from ElementFactory but only uses the base class's
    /// static AddElementType.
    /// </summary>
    public class ElementFactoryEx : ElementFactory
    {
        /// <summary>
        /// Runs once, before the class is first used. Each entry maps a tag and namespace pair to a
        /// class, so the parser builds that class instead of a plain Element.
        /// </summary>
        static ElementFactoryEx()
        {
            // The lookup key is the tag together with the namespace. For that reason "query" can
            // appear many times below, each time with a different class, as the lines that follow
            // show. The namespace strings are compared exactly as written.
            ElementFactory.AddElementType("department", "jabber:x:iq:structure", typeof(DepartmentS));
            // Tag names need not match class names. Here "employee" builds ColleagueS.
            ElementFactory.AddElementType("employee", "jabber:x:iq:structure", typeof(ColleagueS));
            ElementFactory.AddElementType("position", "jabber:x:iq:structure", typeof(PositionS));
            // "post" builds PositionId, which is a different class from PositionS for "position"
            // in the same namespace.
            ElementFactory.AddElementType("post", "jabber:x:iq:structure", typeof(PositionId));
            ElementFactory.AddElementType("query", "jabber:x:iq:structure", typeof(Structure));
            // The sms#user query and the smscount query share the tag but differ in namespace, so
            // they parse as SmsQuery and SmsCountQuery respectively.
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/sms#user", typeof(SmsQuery));
            ElementFactory.AddElementType("query", "jabber:x:iq:smscount", typeof(SmsCountQuery));
            ElementFactory.AddElementType("smscount", "jabber:x:iq:smscount", typeof(SmsCount));
            // The smstemplete spelling must match the namespace in received data exactly.
            ElementFactory.AddElementType("query", "jabber:x:iq:smstemplete", typeof(SmsTemplateQuery));
            ElementFactory.AddElementType("type", "jabber:x:iq:smstemplete", typeof(SmsTemplateTypeS));
            ElementFactory.AddElementType("template", "jabber:x:iq:smstemplete", typeof(SmsTemplateS));
            // The voip#user query is the one that parses as CallLogQuery. The voip#mobile query at
            // a later entry parses as MobileMemoryQuery.
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/voip#user", typeof(CallLogQuery));
            ElementFactory.AddElementType("query", "jabber:x:iq:sip", typeof(SipAccountQuery));
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/server#args", typeof(ServerArgsQuery));
            ElementFactory.AddElementType("query", "jabber:x:iq:permission", typeof(FunctionQuery));
            ElementFactory.AddElementType("permission", "jabber:x:iq:permission", typeof(FunctionItem));
            ElementFactory.AddElementType("query", "jabber:x:iq:contact", typeof(ContactQuery));
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/voip#mobile", typeof(MobileMemoryQuery));
            ElementFactory.AddElementType("query", "http://x.jabber.org/protocol/user#setting", typeof(UserSettingQuery));
            // "item" maps to SipAccount under the sip namespace and to MobileMemory under
            // voip#mobile. Each class therefore depends on its own namespace.
            ElementFactory.AddElementType("item", "jabber:x:iq:sip", typeof(SipAccount));
            ElementFactory.AddElementType("item", "http://x.jabber.org/protocol/voip#mobile", typeof(MobileMemory));
            // "out" is registered only under the sip namespace.
            ElementFactory.AddElementType("out", "jabber:x:iq:sip", typeof(OutLine));
            // A "file" under the file-transfer profile namespace builds FileExt. A "file" under
            // the bytestreams namespace builds ShareFile instead.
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
            // The company entries follow the same pattern as the public contact entries: a query
            // class, a group class and an item class.
            ElementFactory.AddElementType("query", "jabber:x:iq:companyGroup", typeof(CompanyGroupQuery));
            ElementFactory.AddElementType("group", "jabber:x:iq:companyGroup", typeof(CompanyGroupS));
            ElementFactory.AddElementType("group", "jabber:x:iq:company", typeof(CompanyGroupS));
            ElementFactory.AddElementType("query", "jabber:x:iq:company", typeof(CompanyQuery));
            ElementFactory.AddElementType("item", "jabber:x:iq:company", typeof(CompanyS));
            // Only ElectronalertQuery is registered for this pair, so ElectronalertStatusQuery is
            // never produced by parsing.
            ElementFactory.AddElementType("query", "jabber:x:iq:electronalert", typeof(ElectronalertQuery));
            // Electronalert items build ElectronalertS whatever query they sit under.
            ElementFactory.AddElementType("item", "jabber:x:iq:electronalert", typeof(ElectronalertS));
            ElementFactory.AddElementType("file", "http://x.jabber.org/protocol/bytestreams", typeof(ShareFile));
            ElementFactory.AddElementType("query", "jabber:x:iq:meeting", typeof(MeetingQuery));
            ElementFactory.AddElementType("item", "jabber:x:iq:meeting", typeof(MeetingS));
            // "searchcompany" is a fourth child tag in the structure namespace, alongside
            // department, employee and position.
            ElementFactory.AddElementType("searchcompany", "jabber:x:iq:structure", typeof(SearchCompanyS));
            // The contact namespace's item entry sits apart from its query entry. Every literal
            // tag and namespace pair in this constructor is distinct.
            ElementFactory.AddElementType("item", "jabber:x:iq:contact", typeof(ContactS));
            // The private contact entries follow the same pattern as the public ones, with "group"
            // mapped under both the group namespace and the contact namespace.
            ElementFactory.AddElementType("query", "jabber:x:iq:privateContactGroup", typeof(PrivateContactGroupQuery));
            ElementFactory.AddElementType("group", "jabber:x:iq:privateContactGroup", typeof(PrivateContactGroupS));
            ElementFactory.AddElementType("group", "jabber:x:iq:privateContact", typeof(PrivateContactGroupS));
            ElementFactory.AddElementType("query", "jabber:x:iq:privateContact", typeof(PrivateContactQuery));
            ElementFactory.AddElementType("item", "jabber:x:iq:privateContact", typeof(PrivateContactS));
            // In the workgroup namespace the query builds WorkGroupList, and each "workgroup"
            // child builds WorkGroupS.
            ElementFactory.AddElementType("query", "jabber:x:iq:workgroup", typeof(WorkGroupList));
            ElementFactory.AddElementType("workgroup", "jabber:x:iq:workgroup", typeof(WorkGroupS));
            // These namespaces come from the Uri class's constants rather than from literals, so
            // their text is defined there.
            ElementFactory.AddElementType("query", Uri.X_IQ_CHATTER, typeof(ChatterQuery));
            ElementFactory.AddElementType("item", Uri.X_IQ_CHATTER, typeof(ChatterS));
            // The member query and its items under the Uri.X_MUC_MEMBER namespace build
            // GroupMemberQuery and GroupMemberS.
            ElementFactory.AddElementType("query", Uri.X_MUC_MEMBER, typeof(GroupMemberQuery));
            ElementFactory.AddElementType("item", Uri.X_MUC_MEMBER, typeof(GroupMemberS));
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
