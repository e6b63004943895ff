using System;

namespace SyviZo.Interface
{
    /// <summary>
    /// 文件对象
    /// </summary>
    public interface IFileObject : IPlugin
    {
        /// <summary>
        /// 名字
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        string Description { get; set; }
        /// <summary>
        /// 扩展名
        /// </summary>
        string Extension { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        DateTime CreationTime { get; }
        /// <summary>
        /// 修改日期
        /// </summary>
        DateTime ModifiedTime { get; set; }
        /// <summary>
        /// 文件内容
        /// </summary>
        byte[] Data { get; set; }
    }
}
