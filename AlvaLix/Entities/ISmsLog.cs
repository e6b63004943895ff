/*
 * Stored record of one SMS send: content, log time, receiver count and list, a sent flag and an
 * error message. Its Id repeats the member inherited from IStandardLocalEntity.
 */
using System;
using agsXMPP.Xml.Dom;
namespace AlvaLix.Entities {
    public interface ISmsLog : AlvaLix.Entities.Base.IStandardLocalEntity {
        long Id { get; set; }
        String MessageContent { get; set; }
        DateTime LogTime { get; set; }
        int ReceiverCount { get; set; }
        String Receivers { get; set; }
        bool Sent { get; set; }
        string ErrMsg { get; set; }


    }
}
