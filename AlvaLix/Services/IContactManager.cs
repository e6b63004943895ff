/*
 * Declares contact lookup by phone number. Results go either to an IContactOwner or to an IqCB
 * callback that receives the caller's argument.
 */
namespace AlvaLix.Services
{
    using agsXMPP;
    using agsXMPP.protocol.Base;
    using AlvaLix.Entities;

    public interface IContactManager
    {
        IChatter CreateInstance(Jid jid);
        IContact GetContact(string phoneNo);
        void RequestContact(string phoneNo, IContactOwner owner);
        /// <summary>
        /// The callback form of the owner overload above; cbArg is passed through for the caller.
        /// </summary>
        void RequestContact(string phoneNo, IqCB cb, object cbArg);
        void Start();
    }
}
