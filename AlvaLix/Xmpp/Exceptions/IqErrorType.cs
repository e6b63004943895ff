namespace AlvaLix.Xmpp.Exceptions
{
    /// <summary>
    /// Members take the values 0 to 3 in declared order, so reordering them changes their numeric
    /// values.
    /// </summary>
    public enum IqErrorType
    {
        /// <summary>
        /// 对象不存在
        /// </summary>
        NotExists,
        /// <summary>
        /// 对象冲突，已存在
        /// </summary>
        Conflict,
        /// <summary>
        /// 没有操作权限
        /// </summary>
        Forbidden,
        /// <summary>
        /// 未知
        /// </summary>
        Undefined
    }
}
