using System;
using AlvaLix.Enums;

namespace AlvaLix.Services.Contact
{
    /// <summary>
    /// Immutable set of personal details; every field is set once by the constructor and only read
    /// afterwards. Any argument may be null, including birthday, and no value is checked or trimmed
    /// here.
    /// </summary>
    public class BaseInfo
    {
        private string name;                 // 姓名
        private string quickSearchName;      // 全拼的首字母缩写
        private Sex sex;                    // 性别
        private DateTime? birthday;          // 生日
        private string birthplace;           // 籍贯
        private string description;          // 备注

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="quickSearchName"></param>
        /// <param name="sex"></param>
        /// <param name="birthday"></param>
        /// <param name="birthplace"></param>
        /// <param name="description"></param>
        public BaseInfo(string name, string quickSearchName, Sex sex, DateTime? birthday,
            string birthplace, string description)
        {
            // Values are stored exactly as given, so an empty name or quick search name stays
            // empty rather than becoming null.
            this.name = name;
            this.quickSearchName = quickSearchName;
            this.sex = sex;
            this.birthday = birthday;
            this.birthplace = birthplace;
            this.description = description;
        }

        #region 属性

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// 姓名全拼首字母缩写
        /// </summary>
        public string QuickSearchName
        {
            get { return quickSearchName; }
        }

        /// <summary>
        /// 性别
        /// </summary>
        public Sex Sex
        {
            get { return sex; }
        }

        /// <summary>
        /// 生日
        /// </summary>
        public System.DateTime? Birthday
        {
            get { return birthday; }
        }

        /// <summary>
        /// 籍贯
        /// </summary>
        public string Birthplace
        {
            get { return birthplace; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        #endregion
    }
}
