namespace AlvaLix.Services.Contact
{
    /// <summary>
    /// Immutable contact details; all values are kept exactly as passed, and none is checked for
    /// format.
    /// </summary>
    public class ContactInfo
    {
        private string email;        // 电子邮件
        private string fax;          // 传真
        private string telephone;    // 电话
        private string telephoneExt; // 电话分机
        private string mobile;       // 手机号码


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="email"></param>
        /// <param name="fax"></param>
        /// <param name="telephone"></param>
        /// <param name="telephoneExt"></param>
        /// <param name="mobile"></param>
        public ContactInfo(string email, string fax, string telephone, string telephoneExt, string mobile)
        {
            // All five parameters are strings, so the argument order at call sites is the only
            // thing that keeps the email, fax and phone numbers apart.
            this.email = email;
            this.fax = fax;
            this.telephone = telephone;
            this.telephoneExt = telephoneExt;
            this.mobile = mobile;
        }

        #region 属性

        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return email; }
        }

        /// <summary>
        /// 传真
        /// </summary>
        public string Fax
        {
            get { return fax; }
        }

        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone
        {
            get { return telephone; }
        }

        /// <summary>
        /// 电话分机
        /// </summary>
        public string TelephoneExt
        {
            get { return telephoneExt; }
        }

        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            get { return mobile; }
        }

        #endregion
    }
}
