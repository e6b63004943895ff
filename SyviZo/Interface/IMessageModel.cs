namespace SyviZo.Interface
{
    /// <summary>
    /// 消息模型
    /// </summary>
    public interface IMessageModel
    {
        /// <summary>
        /// 显示
        /// </summary>
        IActionInfo ActionInfo { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        string Tilte { get; set; }
    }
}
