/*
 * Records how many history messages fall on one date, as a plain record with an Id.
 */
using System;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 某一天的历史消息条数
    /// </summary>
    public class HistoryMsgPageInfo : IHistoryMsgPageInfo
    {
        public long Id { get; set; }

        public DateTime Date { get; set; }

        public int Number { get; set; }
    }
}
