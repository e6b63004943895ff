/*
 * Company as a contact object with a short name, a website and a query Restriction; it is also
 * limited and a singleton.
 */
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Security;
using AlvaLix.Enums;

namespace AlvaLix.Entities
{
    public interface ICompany : IContactObject,  IEntity,ILimited,ISingletonObject
    {
        string ShortName { get; set; }

        string Website { get; set; }

        /// <summary>
        /// 查询限制
        /// </summary>
        Restriction Restriction { get; set; }
    }
}
