using System;

namespace AlvaLix.Xmpp
{
    /// <summary>
    /// Provides xml namespaces
    /// </summary>
    public class Uri
    {
        /// <summary>
        /// Company structure of departments and employees.
        /// </summary>
        public const String X_IQ_STRUCTURE = "jabber:x:iq:structure";

        /// <summary>
        /// 语音短信
        /// </summary>
        public const String X_SMS_USER = "http://x.jabber.org/protocol/sms#user";

        /// <summary>
        /// SMS count queries.
        /// </summary>
        public const String X_IQ_SMS_COUNT = "jabber:x:iq:smscount";
        /// <summary>
        /// 配置
        /// </summary>
        public const String X_SERVER_ARGS = "http://x.jabber.org/protocol/server#args";
        /// <summary>
        /// 查询系统配置信息
        /// </summary>
        public const String X_USER_SETTING = "http://x.jabber.org/protocol/user#setting";
        /// <summary>
        /// 访问权限
        /// </summary>
        public const String X_IQ_PERMISSION = "jabber:x:iq:permission";
        /// <summary>
        /// 公众通讯录　通讯组
        /// </summary>
        public const String X_IQ_PUBLIC_CONTACT_GROUP = "jabber:x:iq:publicContactGroup";
        /// <summary>
        /// 个人自建通讯录　通讯组
        /// </summary>
        public const String X_IQ_PRIVATE_CONTACT_GROUP = "jabber:x:iq:privateContactGroup";
        /// <summary>
        /// 公司　部门　职员
        /// </summary>
        public const String X_IQ_COMPANY_GROUP = "jabber:x:iq:companyGroup";
        /// <summary>
        /// 公众通讯录　联系人
        /// </summary>
        public const String X_IQ_PUBLIC_CONTACT = "jabber:x:iq:publicContact";
        /// <summary>
        /// 个人自建通讯录　联系人(公众的超集）
        /// </summary>
        public const String X_IQ_PRIVATE_CONTACT = "jabber:x:iq:privateContact";
        /// <summary>
        /// 可订阅公司列表
        /// </summary>
        public const String X_IQ_COMPANY = "jabber:x:iq:company";
        /// <summary>
        /// 语音配置
        /// </summary>
        public const String X_VOIP_USER = "http://x.jabber.org/protocol/voip#user";

        /// <summary>
        /// 移动语音配置
        /// </summary>
        public const String X_VOIP_MOBILE = "http://x.jabber.org/protocol/voip#mobile";

        /// <summary>
        /// 取得Sip账号
        /// </summary>
        public const String X_IQ_SIP = "jabber:x:iq:sip";

        /// <summary>
        /// SMS sending.
        /// </summary>
        public const String X_IQ_SMS = "jabber:x:iq:sms";

        /// <summary>
        /// SMS templates. The spelling of the value must match the server, so leave it as it is.
        /// </summary>
        public const String X_IQ_SMS_TEMPLATE = "jabber:x:iq:smstemplete";

        /// <summary>
        /// 讨论组
        /// </summary>
        public const String X_IQ_WORK_GROUP = "jabber:x:iq:workgroup";

        /// <summary>
        /// 系统消息
        /// </summary>
        public const String X_SYSTEM_MSG = "http://x.jabber.org/protocol/sm#admin";
        /// <summary>
        /// 系统配置
        /// </summary>
        public const String X_IQ_SYS = "jabber:x:iq:sys";

        /// <summary>
        /// In-band bytestreams. XEP-0047
        /// </summary>
        public const String X_IBB = "http://x.jabber.org/protocol/ibb";
        /// <summary>
        /// 接收离线文件
        /// </summary>
        public const String X_REC_OFFLINE_FILE = "x.jabber:component:offline";

        /// <summary>
        /// Profile string for SI file transfer.
        /// </summary>
        public const String X_SI_FILE_TRANSFER = "http://x.jabber.org/protocol/si/profile/file-transfer";

        /// <summary>
        /// 文件传输
        /// </summary>
        public const String X_BYTE_STREAMS = "http://x.jabber.org/protocol/bytestreams";

        /// <summary>
        /// 公告
        /// </summary>
        public const String X_IQ_ELECTRONALERT = "jabber:x:iq:electronalert";

        /// <summary>
        /// 会议
        /// </summary>
        public const String X_IQ_MEETING = "jabber:x:iq:meeting";

        /// <summary>
        /// 传真
        /// </summary>
        public const String X_IQ_FAX = "jabber:x:iq:fax";

        /// <summary>
        /// 插件
        /// </summary>
        public const String X_IQ_PLUGIN = "jabber:x:iq:plugin";

        /// <summary>
        /// 智能输入
        /// </summary>
        public const String X_IQ_INPUT = "jabber:x:iq:input";

        /// <summary>
        /// 客户端加载完成
        /// </summary>
        public const string X_IQ_CLIENTLOADED = "jabber:iq:clientloaded";

        /// <summary>
        /// 联系人信息 (ChatterS)
        /// </summary>
        public const string X_IQ_CHATTER = "jabber:x:iq:chatter";

        /// <summary>
        /// 讨论组成员列表 (GroupMemberS)
        /// </summary>
        public const string X_MUC_MEMBER = "http://x.jabber.org/protocol/muc#member";
    }
}
