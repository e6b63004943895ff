/*
 * Holds one electronic notice: its id, title, creator, creation date, receiver text and content,
 * plus read and SMS-notification flags. The conversion constructor copies the fields carried by an
 * ElectronalertS protocol object and then sets local defaults for the fields it does not carry.
 * The parameterless constructor leaves every property at its default value.
 */
using System;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools;
using AlvaLix.Xmpp.Protocol.Iq.Electronalert;

namespace AlvaLix.Entities.Tools.BBS.Impl
{
    /// <summary>
    /// 电子告示
    /// </summary>
    public class Electronalert : IElectronalert
    {
        public Electronalert()
        {

        }
        /// <summary>
        /// 转换生成
        /// </summary>
        /// <param name="els"></param>
        public Electronalert(ElectronalertS els):this()
        {
            this.Id =els.Id;
            this.Title = els.Title;
            this.Receiver = els.Receiver;
            this.Created = els.Created;
            this.CreateDate = els.CreateDate;
            this.Content = els.Content;
            // A notice built from a received protocol object always starts as unread.
            this.IsRead = false;
            // SMS notification is not carried over from the protocol object and starts as None.
            this.SmsToReceiverType = Enums.SMSReceiverType.None;
        }

        /// <summary>
        /// ID 
        /// </summary>
        public long Id
        {
            get;
            set;
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get;
            set;
        }
        /// <summary>
        /// 创建人
        /// </summary>
        public string Created
        {
            get;
            set;
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateDate
        {
            get;
            set;
        }
        /// <summary>
        /// 接收人
        /// </summary>
        public string Receiver
        {
            get;
            set;
        }
        /// <summary>
        /// 告示内容
        /// </summary>
        public string Content
        {
            get;
            set;
        }
        /// <summary>
        /// 是否已经读
        /// </summary>
        public bool IsRead
        {
            get;
            set;
        }

        /// <summary>
        /// 是否短信通知部门内的成员
        /// </summary>
        public bool IsDepart
        {
            // Not set by either constructor, so it stays false until assigned.
            get;
            set;
        }
        /// <summary>
        /// 是否短信通知
        /// </summary>
        public Enums.SMSReceiverType SmsToReceiverType
        {
            get;
            set;
        }
    }
}
