namespace AlvaLix.Enums
{
    /// <summary>
    /// 性别
    /// </summary>
    public enum Sex
    {
        /// <summary>
        /// Neither member is 0, so a default Sex value matches no named member.
        /// </summary>
        Male = 1,   // 男性
        Female = 2  // 女性
    }
}
