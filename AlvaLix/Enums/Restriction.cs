namespace AlvaLix.Enums
{
    public enum Restriction
    {
        /// <summary>
        /// None is 0, so an unset Restriction means no limit applies.
        /// </summary>
        None = 0,//无限制
        Inherit = 1,//继承他所在的部门
        Independent = 2,//他有自己的设置
        Read = 3//只读
    }
}
