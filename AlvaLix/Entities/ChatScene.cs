namespace AlvaLix.Entities
{
    /// <summary>
    /// 聊天Session的场景
    /// </summary>
    public enum ChatScene
    {
        /// <summary>
        /// 一对一聊天
        /// </summary>
        OneToOne =1,

        /// <summary>
        /// 部门内聊天
        /// </summary>
        DepartmentGroup=2,

        /// <summary>
        /// 工作群聊天
        /// </summary>
        WorkGroup=3,

        /// <summary>
        /// 系统消息
        /// </summary>
        System=4,

        Plugin=5
    }
}
