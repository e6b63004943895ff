using agsXMPP.protocol.Base;
using AlvaLix.Xmpp.Protocol.Iq.Ldap;

namespace AlvaLix.Services
{
    /// <summary>
    /// Receives a contact result once a requested lookup completes.
    /// </summary>
    public interface IContactOwner
    {
        void SetContact(ContactS contact);
    }

    public delegate void RequestContactHandler(string phoneNo, IContactOwner owner);
}
