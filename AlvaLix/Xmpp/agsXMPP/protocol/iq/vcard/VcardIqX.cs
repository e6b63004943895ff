using agsXMPP.protocol.client;

namespace agsXMPP.protocol.iq.vcard
{
    /// <summary>
    /// A vCard request to the server itself; its Vcard's TITLE names the colleague id whose PHOTO comes back.
    /// </summary>
    public class VcardIqX : VcardIq
    {
        public VcardIqX(IqType type, Jid to) : base(type, to, null)
        {
        }
    }
}
