namespace AlvaLix.Services.Contact
{
    /// <summary>
    /// 说明二级部门信息
    /// </summary>
    public class PositionInfo
    {
        /// <summary>
        /// Immutable position details with no setters; each value is stored as passed, with null
        /// and empty strings kept as they are.
        /// </summary>
        private string position;         // 职位
        private string department;       // 部门
        private string companyName;          // 公司/大区名称
        private string companyShortName;     // 公司/大区简称
        private string companyWebSite;       // 公司/大区网站
        private string companyAddress;       // 公司/大区地址

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="position"></param>
        /// <param name="department"></param>
        /// <param name="companyName"></param>
        /// <param name="companyShortName"></param>
        /// <param name="companyWebSite"></param>
        /// <param name="companyAddress"></param>
        public PositionInfo(string position, string department, string companyName, string companyShortName,
            string companyWebSite, string companyAddress)
        {
            // The constructor takes six strings of the same type, so swapping two arguments at a
            // call site compiles without error and silently misplaces the data.
            this.position = position;
            this.department = department;
            this.companyName = companyName;
            this.companyShortName = companyShortName;
            this.companyWebSite = companyWebSite;
            this.companyAddress = companyAddress;
        }

        #region 属性

        /// <summary>
        /// 职位
        /// </summary>
        public string Position
        {
            get { return position; }
        }

        /// <summary>
        /// 部门
        /// </summary>
        public string Department
        {
            get { return department; }
        }

        /// <summary>
        /// 公司/大区名称
        /// </summary>
        public string CompanyName
        {
            get { return companyName; }
        }

        /// <summary>
        /// 公司/大区简称
        /// </summary>
        public string CompanyShortName
        {
            get { return companyShortName; }
        }

        /// <summary>
        /// 公司/大区网站
        /// </summary>
        public string CompanyWebSite
        {
            get { return companyWebSite; }
        }

        /// <summary>
        /// 公司/大区地址
        /// </summary>
        public string CompanyAddress
        {
            get { return companyAddress; }
        }

        #endregion
    }
}
