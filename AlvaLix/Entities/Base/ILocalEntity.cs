namespace AlvaLix.Entities.Base
{
    /// <summary>
    /// 保存在本地数据库中的实体
    /// </summary>
    public interface ILocalEntity : IEntity
    {
    }
}
