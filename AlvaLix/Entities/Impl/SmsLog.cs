/*
 * Records one outgoing SMS batch: the constructor builds the sent text, timestamp, receiver count
 * and a receiver string from a contact list, while Id, Sent and ErrMsg are left to be set after
 * sending.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AlvaLix.Enums;
using AlvaLix.Entities;

namespace AlvaLix.Entities.Impl
{
    public class SmsLog:ISmsLog
    {
        public SmsLog() { }
        public SmsLog(string content,string signature, IList<IContact> contactList) 
        {
            // Appends a non-empty signature in square brackets, e.g. content "hi" with signature
            // "S" gives "hi[S]".
            MessageContent = content + (string.IsNullOrEmpty(signature) ? "" : "[" + signature + "]");
            LogTime = DateTime.Now;
            ReceiverCount = contactList.Count;
            StringBuilder str = new StringBuilder();
            this.contactList = contactList;
            foreach(var contact in contactList)
            {
                // Each contact adds "\"Name\"<Mobile>," so two contacts A/1 and B/2 give
                // "\"A\"<1>,\"B\"<2>," with a trailing comma.
                str.Append("\""+contact.Name + "\"<"+contact.Mobile+">,");
            }
            Receivers = str.ToString();

        }

        private IList<IContact> contactList;
        public IList<IContact> ContactList
        {
            get { return this.contactList; }
        }
        #region ISmsLog 成员
        /// <summary>
        /// 标识
        /// </summary>
        public long Id
        {
            get;
            set;
        }
        /// <summary>
        /// 发送内容
        /// </summary>
        public string MessageContent
        {
            get;
            set;
        }
        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime LogTime
        {
            get;
            set;
        }
        /// <summary>
        /// 接收人数
        /// </summary>
        public int ReceiverCount
        {
            get;
            set;
        }
        /// <summary>
        /// 接收人
        /// </summary>
        public string Receivers
        {
            get;
            set;
        }
        /// <summary>
        /// 是否已发送
        /// </summary>
        public bool Sent
        {
            get;
            set;
        }

        public string ErrMsg
        {
            get;
            set;
        }
        #endregion
    }
}
