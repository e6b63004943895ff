using AlvaLix.Entities.Security;

namespace AlvaLix.Entities.Base
{
    /// <summary>
    /// 带权限的联系人组
    /// </summary>
    public interface IPublicContactGroupBase : IContactGroupBase, ILimited
    {
    }
}
