/*
 * Contact<TempContact> whose constructor only sets Name from its argument.
 */
using AlvaLix.Entities;
using AlvaLix.Entities.Proxy;

namespace AlvaLix.Entities.Impl
{
    public class TempContact : Contact<TempContact>
    {
        public TempContact(string name)
        {
            this.Name = name;
        }
    }
}
