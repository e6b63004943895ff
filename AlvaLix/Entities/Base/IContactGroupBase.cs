using System.ComponentModel;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;
using AlvaLix.Resource;

namespace AlvaLix.Entities.Base
{
    /// <summary>
    /// 分组基类
    /// </summary>
    public interface IContactGroupBase : IServerEntityBase, ISingletonObject
    {
        /// <summary>
        /// 分组名称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        string Description { get; set; }
    }
}
