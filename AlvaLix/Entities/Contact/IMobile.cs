/*
 * Mobile entry with a settable mobile code plus read-only real name, content and a send date held
 * as a string.
 */
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Entities.Contact
{
    public interface IMobile:ISingletonObject
    {
        string MobileCode { get; set; }

        string RealName { get; }
        string Content { get; }

        string SendDate { get; }
    }
}
