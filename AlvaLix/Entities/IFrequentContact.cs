using AlvaLix.Entities.Base;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 常用联系人
    /// </summary>
    public interface IFrequentContact : IContactObjectRefrence, IStandardLocalEntity
    {
    }
}
