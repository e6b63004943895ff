/*
 * Holds three settable strings with no checks or defaults beyond null.
 */
namespace AlvaLix.Hook
{
    /// <summary>
    /// Hook事件参数：要拨打的号码、联系人名和事件标识
    /// </summary>
    public class HookArgs
    {
        public string ContactNo { get; set; }
        public string ContactName { get; set; }
        public string EventId { get; set; }
    }
}
