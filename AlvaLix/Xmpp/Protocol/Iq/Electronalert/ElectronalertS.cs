/*
 * Announcement item element in which each property reads or writes one attribute of an item node.
 * Id, title, creator, date, receiver and content can be read back, while the received, department
 * and SMS flags are write-only. The three constructors produce an empty item, an id marked as
 * received, or an id with a read flag.
 */
using System;
using System.Collections.Generic;
using agsXMPP.Xml.Dom;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.Iq.Electronalert
{
    /// <summary>
    /// 公告
    /// </summary>
    public class ElectronalertS : Element
    {
        public ElectronalertS()
        {
            // Every constructor chains here, so all variants are item elements.
            this.TagName = "item";
        }

        public ElectronalertS(long Id)
            : this()
        {
            this.Id = Id;
            // Only this constructor sets isreceived, and it always sets it to true.
            IsReceived = true;
        }

        public ElectronalertS(long Id, bool IsRead)
            : this()
        {
            this.Id = Id;
            // This variant writes isread but leaves isreceived unset.
            this.IsRead = IsRead;
        }

        /// <summary>
        /// id
        /// </summary>
        public long Id
        {
            get { return this.GetAttributeLong("id"); }
            set { this.SetAttribute<long>("id", value); }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return this.GetAttribute("title"); }
            set { this.SetAttribute("title", value); }
        }

        /// <summary>
        /// 创建人
        /// </summary>
        public string Created
        {
            get { return this.GetAttribute("created"); }
            set { this.SetAttribute("created", value); }
        }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateDate
        {
            // A missing createdate gives default(DateTime), that is DateTime.MinValue, instead of
            // null.
            get { return this.GetAttributeDateTime("createdate").GetValueOrDefault(); }
            set { this.SetAttribute<DateTime>("createdate", value); }
        }

        /// <summary>
        /// 接收人
        /// </summary>
        public string Receiver
        {
            get { return this.GetAttribute("receiver"); }
            set { this.SetAttribute("receiver", value); }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return this.GetAttribute("content"); }
            set { this.SetAttribute("content", value); }
        }

        /// <summary>
        /// 是否已读
        /// </summary>
        public bool IsRead
        {
            // A missing isread attribute reads as false.
            get { return this.GetAttributeBool("isread").GetValueOrDefault(); }
            set { this.SetAttribute<bool>("isread", value); }
        }

        /// <summary>
        /// 是否已接收
        /// </summary>
        public bool IsReceived
        {
            // Write-only like IsDepart and SMSRecever: these values can be sent, but this class
            // cannot read them back.
            set { this.SetAttribute<bool>("isreceived", value); }
        }

        /// <summary>
        /// 是否按部门发送
        /// </summary>
        public bool IsDepart
        {
            set { this.SetAttribute<bool>("isdepart", value); }
        }

        /// <summary>
        /// 短信接收方
        /// </summary>
        public SMSReceiverType SMSRecever
        {
            // Stored under the attribute name smsto.
            set { this.SetAttribute<SMSReceiverType>("smsto", value); }
        }
    }
}
