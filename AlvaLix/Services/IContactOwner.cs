/*
 * Declares the receiver that accepts a ContactS, and a delegate whose signature matches
 * IContactManager.RequestContact(string, IContactOwner).
 */
using agsXMPP.protocol.Base;

namespace AlvaLix.Services
{
    public interface IContactOwner
    {
        void SetContact(ContactS contact);
    }

    public delegate void RequestContactHandler(string phoneNo, IContactOwner owner);
}
