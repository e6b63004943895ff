/*
 * Stores the client connection passed at construction; the class has no other members.
 */
namespace agsXMPP.protocol.iq.chatter
{
    using agsXMPP;
    using agsXMPP.protocol;
    using agsXMPP.protocol.iq.Base;
    using agsXMPP.protocol.iq.roster;
    using agsXMPP.protocol.Base;
    using agsXMPP.protocol.iq.vcard;
    using agsXMPP.protocol.client;
    using agsXMPP.Xml;
    using agsXMPP.Xml.Dom;
    using agsXMPP.protocol.iq.privacy;
    
    public class ChatterManager
    {
        // keep the XmppClientConnection
        private XmppClientConnection m_connection;

        public ChatterManager (XmppClientConnection con) 
        {
            m_connection = con;
        }
    }
}
