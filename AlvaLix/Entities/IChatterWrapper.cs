/*
 * Role view of a chatter as a contact, pointing back to its IChatter; ToString is redeclared with
 * new.
 */
using agsXMPP.protocol.Base;

namespace AlvaLix.Entities
{
    public interface IChatterWrapper : IContactWrapper,ISingletonObject
    {
        IChatter Chatter { get; }
        new string ToString();
        void Invalid();

        string SipExt { get; set; }
    }
}
