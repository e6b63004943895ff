/*
 * Stored entry pairing a date with a number, used for paging message history.
 */
using System;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities {
    public interface IHistoryMsgPageInfo : IStandardLocalEntity {
        DateTime Date { get; set; }
        int Number { get; set; }
    }
}
