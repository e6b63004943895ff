/*
 * Holds the string names used to tag custom messages. They are static readonly rather than const,
 * so they are read at run time and cannot serve as switch case labels or attribute arguments. Some
 * strings equal CustomMsgType member names, such as OnlineToOffline and InputStatus, while others
 * do not, such as ChangeWorkGroupSubject against WorkGroupSubjectChanged. So the enum's ToString
 * cannot stand in for these values.
 */
namespace AlvaLix.Enums
{
    /// <summary>
    /// 用于定制类型消息的消息类型定义。
    /// </summary>
    public static class CustomMessageFlag
    {

        /// <summary>
        /// Paired with CUSTOM_MESSAGE_VALUE; string == compares ordinally, so case must match
        /// exactly.
        /// </summary>
        public static readonly string CUSTOM_MESSAGE_TYPE = "CustomMsgType";
        public static readonly string CUSTOM_MESSAGE_VALUE = "CustomMsgValue";

        /// <summary>
        /// 默认一个账户不能同时在线，当同一账户从另外一个设备上线时，
        /// 之前的登录账户将收到一个离线消息，其消息类型为ONLINE_TO_OFFLINE
        /// </summary>
        public static readonly string ONLINE_TO_OFFLINE = "OnlineToOffline";

        /// <summary>
        /// 取消传送离线文件
        /// </summary>
        public static readonly string CANCEL_TRANSFER = "CancelTransfer";

        /// <summary>
        /// 接受离线文件
        /// </summary>
        public static readonly string OFFLINE_FILE_ACCEPTED = "OfflineFile";

        /// <summary>
        /// 拒绝离线文件
        /// </summary>
        public static readonly string OFFLINE_FILE_REFUSED = "OfflineFileRefused";

        /// <summary>
        /// 聊天图片离线文件（用户接受对方发送的带聊天图片的内容时，通知对方发送聊天图片文件）
        /// </summary>
        public static readonly string CHAT_IMAGE_FILE = "ChatImageFile";

        /// <summary>
        /// Its value "CancelOfflineFile" differs from CANCEL_TRANSFER's "CancelTransfer", so
        /// matching one never catches the other.
        /// </summary>
        public static readonly string OFFLINE_FILE_CANCEL = "CancelOfflineFile";

        /// <summary>
        /// 工作组主题变更
        /// </summary>
        public static readonly string WORK_GROUP_CHANGE_SUBJECT = "ChangeWorkGroupSubject";

        /// <summary>
        /// 工作组名称变更
        /// </summary>
        public static readonly string WORK_GROUP_CHANGE_NAME = "ChangeWorkGroupName";

        /// <summary>
        /// 工作组添加成员
        /// </summary>
        public static readonly string WORK_GROUP_ADD_MEMBER = "WorkGroupAddMember";

        /// <summary>
        /// 工作组删除成员
        /// </summary>
        public static readonly string WORK_GROUP_DEL_MEMBER = "WorkGroupDelMember";

        /// <summary>
        /// 工作组添加文件
        /// </summary>
        public static readonly string WORK_GROUP_ADD_FILE = "WorkGroupAddFile";

        /// <summary>
        /// 输出状态（显示正在输入字样提示）
        /// </summary>
        public static readonly string INPUT_STATUS = "InputStatus";
    }
}
