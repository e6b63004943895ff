namespace AlvaLix.Enums
{
    /// <summary>
    /// 公司列表显示方式
    /// </summary>
    public enum CompanyDisplayStyle
    {
        /// <summary>
        /// Group is 0, so an unset CompanyDisplayStyle shows the region together with the company.
        /// </summary>
        Group = 0,//大区+公司
        Company = 1//公司
    }
}
