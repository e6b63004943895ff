namespace AlvaLix.Entities
{
    /// <summary>
    /// 工作群消息提示方式
    /// </summary>
    public enum GroupMessageRemindWay
    {
        /// <summary>
        /// 接收消息并闪动提示
        /// </summary>
        ReceiveFlicker,

        /// <summary>
        /// 自动弹出消息提示
        /// </summary>
        AutoPop,

        /// <summary>
        /// 消息接收但不提示
        /// </summary>
        ReceiveNotNotify,

        /// <summary>
        /// 不提示，自动增加未读消息数
        /// </summary>
        NotNotifyShowCount,

        /// <summary>
        /// 拒收
        /// </summary>
        Rejected,
    }
}
