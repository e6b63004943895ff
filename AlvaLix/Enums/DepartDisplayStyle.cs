namespace AlvaLix.Enums
{
    /// <summary>
    /// 部门列表显示方式
    /// </summary>
    public enum DepartDisplayStyle
    {
        /// <summary>
        /// All is 0, so an unset DepartDisplayStyle shows everyone in the department.
        /// </summary>
        All = 0,//显示所有人
        FirstLevel = 1,//一级部门，显示该部门主管
        SecondLevel = 2,//二级部门
        Person = 3//其他
    }
}
