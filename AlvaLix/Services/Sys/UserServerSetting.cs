/*
 * Holds a user's login and phone-binding settings. Every property except IsOK reads and writes a
 * named field of the wrapped data form, passing a default value with the field name for bindType,
 * bindMode, answerMode and recordAll. IsOK is a plain flag kept apart from the form.
 */
using AlvaLix.Entities;
using agsXMPP.protocol.x.data;
using AlvaLix.Setting;

namespace AlvaLix.Services.Sys
{
    /// <summary>
    /// 用户登录设置
    /// </summary>
    public class UserServerSetting
    {
        /// <summary>
        /// The field properties all go through this form, so Data must be assigned before any of
        /// them is used.
        /// </summary>
        Data data;
        public bool IsOK 
        {
            get
            {
                return isOK;
            }
            set
            {
                isOK = value;
            }
        }

        public Data Data
        {
            get
            {
                return data;
            }
            set { data = value; }
        }
        public BindType BindType 
        {
            get { return data.GetFieldValue("bindType", BindType.BindDeskPhone); }
            // The enum is written back under the same field name the getter reads, "bindType".
            set { data.SetFieldValue("bindType", value); }
        }

        public string DesktopPhone 
        {
            get { return data.GetFieldValue("desktopPhone"); }
            set { data.SetFieldValue("desktopPhone", value); }
        }
        public string Mobile
        {
            get { return data.GetFieldValue("mobile"); }
            set { data.SetFieldValue("mobile", value); }
        }

        public BindMode BindingMode 
        {
            get { return data.GetFieldValue("bindMode", BindMode.SwitchMode); }
            set { data.SetFieldValue("bindMode", value); }
        }

        public AnswerMode AnswerMode 
        {
            get { return data.GetFieldValue("answerMode",  AnswerMode.AutoAnswer); }
            set { data.SetFieldValue("answerMode", value); }
        }

      
        public bool RecordAll 
        {
            get { return data.GetFieldValue("recordAll", false); }
            set { data.SetFieldValue("recordAll", value); }
        }

        /// <summary>
        /// Backing field for IsOK. It is stored only here and never written into the data form.
        /// </summary>
        private bool isOK;
    }
}
