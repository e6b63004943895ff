namespace AlvaLix.Hook
{
    /// <summary>
    /// 处理鼠标键盘事件需要实现的接口
    /// </summary>
    public interface HookCallable
    {
        /// <summary>
        /// 参数为Hook事件
        /// </summary>
        /// <param name="args"></param>
        void Call(HookArgs args);
    }
}
