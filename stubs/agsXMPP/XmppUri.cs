// Stands in for the agsXMPP library part Uri (protocol namespaces) and its built-in element registrations, written from this project's callers.
using System.Threading;
using agsXMPP.Factory;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.bytestreams;
using agsXMPP.protocol.extensions.featureneg;
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP.protocol.extensions.shim;
using agsXMPP.protocol.extensions.si;
using agsXMPP.protocol.iq.disco;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.iq.time;
using agsXMPP.protocol.iq.vcard;
using agsXMPP.protocol.x;
using agsXMPP.protocol.x.data;
using agsXMPP.protocol.x.muc;

namespace agsXMPP
{
    internal static class XmppUri
    {
        public const string CLIENT = "jabber:client";
        public const string STREAM = "http://etherx.jabber.org/streams";
        public const string SASL = "urn:ietf:params:xml:ns:xmpp-sasl";
        public const string BIND = "urn:ietf:params:xml:ns:xmpp-bind";
        public const string SESSION = "urn:ietf:params:xml:ns:xmpp-session";
        public const string STANZAS = "urn:ietf:params:xml:ns:xmpp-stanzas";
        public const string STREAMS = "urn:ietf:params:xml:ns:xmpp-streams";
        public const string ROSTER = "jabber:iq:roster";
        public const string VCARD = "vcard-temp";
        public const string DISCO_INFO = "http://jabber.org/protocol/disco#info";
        public const string DISCO_ITEMS = "http://jabber.org/protocol/disco#items";
        public const string CAPS = "http://jabber.org/protocol/caps";
        public const string TIME = "jabber:iq:time";
        public const string X_DATA = "jabber:x:data";
        public const string MUC = "http://jabber.org/protocol/muc";
        public const string MUC_USER = MUC + "#user";
        public const string MUC_ADMIN = MUC + "#admin";
        public const string MUC_OWNER = MUC + "#owner";
        public const string SI = "http://jabber.org/protocol/si";
        public const string SI_FILE = SI + "/profile/file-transfer";
        public const string FEATURE_NEG = "http://jabber.org/protocol/feature-neg";
        public const string BYTESTREAMS = "http://jabber.org/protocol/bytestreams";
        public const string IBB = "http://jabber.org/protocol/ibb";
        public const string SHIM = "http://jabber.org/protocol/shim";
        public const string X_DELAY = "jabber:x:delay";
        public const string DELAY = "urn:xmpp:delay";

        private static int lastId;

        public static string NextId()
        {
            return "alx_" + Interlocked.Increment(ref lastId);
        }

        /// <summary>
        /// Types in this table are mapped for parsing only once this is called; agsXMPP's
        /// ElementFactory registers its own element types in its static constructor, with no call
        /// needed.
        /// </summary>
        public static void RegisterLibraryTypes()
        {
            object[] table =
            {
                "iq", CLIENT, typeof(IQ), "message", CLIENT, typeof(Message), "presence", CLIENT, typeof(Presence),
                "error", CLIENT, typeof(protocol.client.Error), "error", STREAM, typeof(protocol.Error),
                "query", ROSTER, typeof(Roster), "item", ROSTER, typeof(FriendS),
                "vCard", VCARD, typeof(Vcard), "PHOTO", VCARD, typeof(Photo),
                "query", DISCO_INFO, typeof(DiscoInfo), "identity", DISCO_INFO, typeof(DiscoIdentity),
                "feature", DISCO_INFO, typeof(DiscoFeature), "query", DISCO_ITEMS, typeof(DiscoItems),
                "item", DISCO_ITEMS, typeof(DiscoItem), "query", TIME, typeof(Time),
                "x", X_DATA, typeof(Data), "field", X_DATA, typeof(Field), "option", X_DATA, typeof(Option),
                "x", MUC_USER, typeof(User), "item", MUC_USER, typeof(protocol.x.muc.iq.admin.Item),
                "status", MUC_USER, typeof(Status), "invite", MUC_USER, typeof(Invite),
                "si", SI, typeof(SI), "file", SI_FILE, typeof(File), "range", SI_FILE, typeof(Range),
                "feature", FEATURE_NEG, typeof(FeatureNeg),
                "query", BYTESTREAMS, typeof(ByteStream), "streamhost", BYTESTREAMS, typeof(StreamHost),
                "streamhost-used", BYTESTREAMS, typeof(StreamHostUsed), "activate", BYTESTREAMS, typeof(Activate),
                "headers", SHIM, typeof(Headers), "header", SHIM, typeof(Header),
                "x", X_DELAY, typeof(Delay), "delay", DELAY, typeof(Delay)
            };
            for (int i = 0; i < table.Length; i += 3)
                ElementFactory.AddElementType((string)table[i], (string)table[i + 1], (System.Type)table[i + 2]);
        }
    }
}
