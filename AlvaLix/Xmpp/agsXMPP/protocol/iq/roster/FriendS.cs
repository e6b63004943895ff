using agsXMPP.protocol.iq.chatter;

namespace agsXMPP.protocol.iq.roster
{
    /// <summary>
    /// A roster &lt;item&gt; (jabber:iq:roster) read as a chatter: jid, name, subscription, ask.
    /// </summary>
    public class FriendS : ChatterS
    {
        public FriendS()
        {
            Namespace = "jabber:iq:roster";
        }
    }
}
