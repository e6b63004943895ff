/*
 * Parses an SMS notice out of a chat message whose body is four '#'-separated fields, keeping the
 * phone number, sender name and text, and stamping a date-time string taken from the message.
 * Everything is read-only after construction except MobileCode, and FormId returns the same
 * number.
 */
using System;

namespace AlvaLix.Entities.Contact.Impl
{
    /// <summary>
    ///  手机短信实体实现类
    /// </summary>
    public class Mobile : AlvaLix.Entities.Contact.IMobile, ISingletonObject
    {
        /// <summary>
        /// 发送人真实姓名
        /// </summary>
        private string realName;

        /// <summary>
        /// 消息发送内容
        /// </summary>
        private String content;

        /// <summary>
        /// 消息发送时间
        /// </summary>
        private string sendDate;

        /// <summary>
        /// 手机号
        /// </summary>
        private string mobile = "";

        /// <summary>
        /// 用聊天消息创建消息实体
        /// </summary>
        /// <param name="message"></param>
        public Mobile(IChatMessage message)
        {
            // Example: body "x#123#Name#hi\par there" splits into four parts; part 0 is ignored,
            // the number is "123", the name is "Name", and the content becomes "hi" and " there"
            // on separate lines. Any other part count leaves name, content and date null and the
            // number empty.
            string[] sArray = message.Body.Split(new char[]{ '#' });
            int cout = sArray.Length;
            if (cout == 4)
            {
                this.mobile = sArray[1];
                this.realName = sArray[2];
                this.content = sArray[3];
                this.content = this.content.Replace("\\par", "\n"); ;
                // Short date plus long time, both formatted for the current culture.
                this.sendDate = message.SendDate.ToShortDateString() + " " + message.SendTime.ToLongTimeString();
            }
        }

        /// <summary>
        /// 发送人手机姓名
        /// </summary>
        public string RealName
        {
            get { return realName; }
        }

        /// <summary>
        /// 发送人的消息内容
        /// </summary>
        public string Content
        {
            get { return content; }
        }

        /// <summary>
        /// 接收者的手机号
        /// </summary>
        public string MobileCode
        {
            get { return this.mobile; }
            set { this.mobile = value; }
        }

        /// <summary>
        /// 发送消息的时间
        /// </summary>
        public string SendDate
        {
            get { return this.sendDate; }
        }

        /// <summary>
        /// form 的ID
        /// </summary>
        public string FormId
        {
            get { return mobile.ToString(); }
        }
    }
}
