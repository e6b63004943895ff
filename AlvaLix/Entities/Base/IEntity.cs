namespace AlvaLix.Entities.Base
{
    /// <summary>
    /// 实体标记接口
    /// </summary>
    public interface IEntity
    {
    }
}
