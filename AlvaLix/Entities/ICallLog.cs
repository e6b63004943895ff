using System;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities {
    /// <summary>
    /// Entry in the local call history.
    /// </summary>
    public interface ICallLog : IStandardLocalEntity
    {

        /// <summary>
        /// 如果是外线则为外线ID
        /// 
        /// 如果是内线则为内线ID
        /// </summary>
        long SId { get; set; }

        /// <summary>
        /// 通话时间
        /// </summary>
        DateTime TalkTime { get; set; }

        /// <summary>
        /// 通话时长
        /// </summary>
        int TalkTimeLength { get; set; }

        /// <summary>
        /// 通话摘要
        /// </summary>
        string TalkDescription { get; set; }

        /// <summary>
        /// 语音文件名
        /// </summary>
        string AudioFile { get; set; }

        /// <summary>
        /// 语音文件大小
        /// </summary>
        long AudioFileSize { get; set; }

        /// <summary>
        /// 通话者姓名
        /// </summary>
        string ContactName { get; set; }

        /// <summary>
        /// 呼叫电话
        /// </summary>
        string ContactPhone { get; set; }

        /// <summary>
        /// 通话类型
        /// </summary>
        CallType CallType { get; set; }

        /// <summary>
        /// SIP account and extension the call went through.
        /// </summary>
        string SipServer { get; set; }
        string SipUserName { get; set; }
        string SipExt { get; set; }

        /// <summary>
        /// Identifiers of the call and its event.
        /// </summary>
        string CallId { get; set; }
        string EventId { get; set; }
    }
}
