namespace AlvaLix.Enums
{
    /// <summary>
    /// 回复的结果
    /// </summary>
    public enum ReplyResult
    {
        /// <summary>
        /// Neither member is 0, so a default ReplyResult matches no named member.
        /// </summary>
        Agree = 1,
        Refuse = 2
    }
}
