namespace AlvaLix.Enums
{
    /// <summary>
    /// 短信接收对象类型
    /// </summary>
    public enum SMSReceiverType
    {
        /// <summary>
        /// none is 0, so an unset SMSReceiverType matches no recipients.
        /// </summary>
        none = 0,
        all = 1,     // 满足某条件的用户发送
        offline = 2, // 满足某条件的账户发送
        None = none, // 不发送短信
    }
}
