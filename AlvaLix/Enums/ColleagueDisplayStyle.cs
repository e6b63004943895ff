namespace AlvaLix.Enums
{
    /// <summary>
    /// 同事分组列表显示方式
    /// </summary>
    public enum ColleagueDisplayStyle
    {
        /// <summary>
        /// All is 0, so an unset ColleagueDisplayStyle shows the account name together with the
        /// person's name.
        /// </summary>
        All = 0,//帐号名称(姓名)
        Account = 1//帐号名称
    }
}
