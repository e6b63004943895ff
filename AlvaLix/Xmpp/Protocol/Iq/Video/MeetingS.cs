/*
 * Represents one meeting as an item element whose fields all live in XML attributes, read and
 * written through the typed attribute helpers of agsXMPP. The TAG_ constants hold the attribute
 * names. Several of them differ from the property they back, so check the constants for the wire
 * format. Dates are read by unwrapping the helper's nullable result, enums fall back to a default
 * when absent, and ToString returns the name.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.roster;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.Iq.Video
{
    public class MeetingS : Element
    {
        const string TAG_SERIAL = "serial";
        const string TAG_NAME = "name";
        const string TAG_TITLE = "title";
        const string TAG_STARTDATE = "startdate";
        const string TAG_ENDDATE = "enddate";
        const string TAG_CONTENT = "content";
        const string TAG_COMPERE = "compere";
        const string TAG_RECORDER = "recorder";
        const string TAG_REMINDTIME = "remindtime";
        const string TAG_CREATEDDATE = "createdate";
        /// <summary>
        /// Backs the Created property; the creation date uses the separate createdate attribute.
        /// </summary>
        const string TAG_CREATOR = "created";
        /// <summary>
        /// Backs the Join property, so the Join value travels in the join attribute despite this
        /// constant's name.
        /// </summary>
        const string TAG_PACKETID = "join";
        const string TAG_LOGINURL = "url";
        const string TAG_SMSTORECEIVERTYPE = "smsto";
        const string TAG_COMPEREPASSWORD = "password";

        public MeetingS()
        {
            // Only the tag name is fixed; no namespace is set.
            TagName = "item";
        }
        /// <summary>
        /// Chains to the parameterless constructor so the tag is set before the subscription
        /// attribute is written.
        /// </summary>
        public MeetingS(SubscriptionType type)
            : this()
        {
            Subscription = type;
        }
        /// <summary>
        /// 会议编号
        /// </summary>
        public string Serial
        {
            // Serial and the other string properties pass values straight through as attribute
            // text, with no validation.
            get { return GetAttribute(TAG_SERIAL); }
            set { SetAttribute(TAG_SERIAL, value); }
        }
        /// <summary>
        /// 会议名称
        /// </summary>
        public string Name
        {
            get { return GetAttribute(TAG_NAME); }
            set { SetAttribute(TAG_NAME, value); }
        }
        /// <summary>
        /// 会议主题
        /// </summary>
        public string Title
        {
            get { return GetAttribute(TAG_TITLE); }
            set { SetAttribute(TAG_TITLE, value); }
        }
        /// <summary>
        /// 会议开始时间
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                // When GetAttributeDateTime yields no value, .Value throws
                // InvalidOperationException instead of returning a default. EndDate and CreateDate
                // read the same way.
                return GetAttributeDateTime(TAG_STARTDATE).Value;
            }
            set
            {
                SetAttribute(TAG_STARTDATE, value);
            }
        }
        /// <summary>
        /// 会议结束时间
        /// </summary>
        public DateTime EndDate
        {
            get { return GetAttributeDateTime(TAG_ENDDATE).Value; }
            set { SetAttribute(TAG_ENDDATE, value); }
        }
        /// <summary>
        /// 会议内容
        /// </summary>
        public string Content
        {
            get { return GetAttribute(TAG_CONTENT); }
            set { SetAttribute(TAG_CONTENT, value); }
        }
        /// <summary>
        /// 主持人
        /// </summary>
        public string Compere
        {
            get { return GetAttribute(TAG_COMPERE); }
            set { SetAttribute(TAG_COMPERE, value); }
        }
        /// <summary>
        /// 记录人
        /// </summary>
        public string Recorder
        {
            get { return GetAttribute(TAG_RECORDER); }
            set { SetAttribute(TAG_RECORDER, value); }
        }
        /// <summary>
        /// 会议前提醒
        /// </summary>
        public int RemindTime
        {
            get { return GetAttributeInt(TAG_REMINDTIME); }
            set { SetAttribute(TAG_REMINDTIME, value); }
        }
        /// <summary>
        /// 会议创建时间
        /// </summary>
        public DateTime CreateDate
        {
            get { return GetAttributeDateTime(TAG_CREATEDDATE).Value; }
            set { SetAttribute<DateTime>(TAG_CREATEDDATE, value); }
        }
        /// <summary>
        /// 会议创建者
        /// </summary>
        public string Created
        {
            get { return GetAttribute(TAG_CREATOR); }
            set { SetAttribute(TAG_CREATOR, value); }
        }
        /// <summary>
        /// 参会人员
        /// </summary>
        public string Join
        {
            get { return GetAttribute(TAG_PACKETID); }
            set { SetAttribute(TAG_PACKETID, value); }
        }
        /// <summary>
        /// 会议登录URL
        /// </summary>
        public string LoginUrl
        {
            get { return GetAttribute(TAG_LOGINURL); }
            set { SetAttribute(TAG_LOGINURL, value); }
        }
        /// <summary>
        /// 短信接收者类型
        /// </summary>
        public SMSReceiverType SmsToReceiverType
        {
            // An item with no smsto attribute reads as SMSReceiverType.none.
            get { return GetAttributeEnum<SMSReceiverType>(TAG_SMSTORECEIVERTYPE, SMSReceiverType.none); }
            set { SetAttribute<SMSReceiverType>(TAG_SMSTORECEIVERTYPE, value); }
        }
        /// <summary>
        /// 主持人密码
        /// </summary>
        public string ComperePassword
        {
            get { return GetAttribute(TAG_COMPEREPASSWORD); }
            set { SetAttribute(TAG_COMPEREPASSWORD, value); }
        }
        /// <summary>
        /// 预约订阅状态
        /// </summary>
        public SubscriptionType Subscription
        {
            // A missing subscription reads as SubscriptionType.none, which is also what an item
            // built with the parameterless constructor reports.
            get { return GetAttributeEnum<SubscriptionType>("subscription", SubscriptionType.none); }
            set { SetAttribute<SubscriptionType>("subscription", value); }
        }

        public override string ToString()
        {
            // Returns the name attribute as read by GetAttribute, so anything that formats the
            // object shows the meeting name.
            return Name;
        }
    }
}
