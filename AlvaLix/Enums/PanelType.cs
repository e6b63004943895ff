namespace AlvaLix.Enums
{
    /// <summary>
    /// Values are explicit 0 to 7; Null names an empty panel, not a null reference.
    /// </summary>
    public enum PanelType
    {
        /// <summary>
        /// 部门面板
        /// </summary>
        Department = 0,

        /// <summary>
        /// 联系人面板
        /// </summary>
        Contact = 1,

        /// <summary>
        /// 群组
        /// </summary>
        Group = 2,

        /// <summary>
        /// 最近联系人面板
        /// </summary>
        Lately = 3,

        /// <summary>
        /// 应用面板
        /// </summary>
        Application = 4,

        /// <summary>
        /// 公共面板
        /// </summary>
        Public = 5,

        /// <summary>
        /// 业务面板
        /// </summary>
        Business = 6,
        
        /// <summary>
        /// 空面板
        /// </summary>
        Null = 7
    }
}
