/*
 * Shared contact under a query Restriction, like ICompany, which also redeclares IContact's
 * Position.
 */
using AlvaLix.Entities.Security;
using AlvaLix.Enums;
using AlvaLix.Resource;
using AlvaLix.Skin;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 公有联系人
    /// </summary>
    public interface IPublicContact : IContact,ILimited, ISingletonObject
    {
        Restriction Restriction { get; set; }

        string Position { get; set; }
    }
}
