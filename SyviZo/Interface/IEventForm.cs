namespace SyviZo.Interface
{
    /// <summary>
    /// All three members are read-only; the implementer fixes their values.
    /// </summary>
    public interface IEventForm
    {
        /// <summary>
        /// 事件名称
        /// </summary>
        string Event { get; }
        /// <summary>
        /// 事件类别
        /// </summary>
        string EventClass { get; }
        /// <summary>
        /// 事件类型
        /// </summary>
        string EventType { get; }
    }
}
