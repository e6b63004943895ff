using System;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 语音通话记录。
    /// </summary>
    public class CallLog : ICallLog
    {
        public long Id { set; get; }
        /// <summary>
        /// 联系人唯一标识。
        /// </summary>
        public long SId { set; get; }
        /// <summary>
        /// 通话时间。
        /// </summary>
        public DateTime TalkTime { set; get; }
        /// <summary>
        /// 通话时长。
        /// </summary>
        public int TalkTimeLength { set; get; }
        /// <summary>
        /// 描述。
        /// </summary>
        public string TalkDescription { set; get; }
        /// <summary>
        /// 录音文件。
        /// </summary>
        public string AudioFile { set; get; }
        /// <summary>
        /// 录音文件大小。
        /// </summary>
        public long AudioFileSize { set; get; }
        /// <summary>
        /// 通话者名称。
        /// </summary>
        public string ContactName { set; get; }
        /// <summary>
        /// 通话者电话号码。
        /// </summary>
        public string ContactPhone { set; get; }
        /// <summary>
        /// 呼叫类型。
        /// </summary>
        public CallType CallType { set; get; }
        /// <summary>
        /// 提供方服务器。
        /// </summary>
        public string SipServer { set; get; }
        /// <summary>
        /// Sip用户名。
        /// </summary>
        public string SipUserName { set; get; }
        /// <summary>
        /// 分机号或工号。
        /// </summary>
        public string SipExt { set; get; }
        /// <summary>
        /// 服务器返回唯一标识。
        /// </summary>
        public string CallId { set; get; }
        /// <summary>
        /// 服务器返回通话记录事件标识。
        /// </summary>
        public string EventId { set; get; }
    }
}
