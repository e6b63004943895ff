/*
 * Pages a message history made of per-date entries, each with a message count, and numbers the
 * pages in reverse of the base Pager. The constructor passes the total to Pager, which works out
 * the page count. CurrentPage and the First, Last, Next and Previous overrides translate between
 * the displayed page and the base page by mirroring it, so displayed page p is base page
 * TotalPages - p + 1. Setting Date sums the counts up to the matching entry to choose a base page.
 * Reading Date walks the list backwards to resolve CurrentDate against the entries.
 */
using System.Collections.Generic;
using System;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Help
{
    /// <summary>
    /// 消息记录分页器。
    /// </summary>
    public class HistoryMsgPager : Pager
    {
        #region 私有属性

        /// <summary>
        /// 从远程服务器获取消息文档页信息列表
        /// </summary>
		private IList<IHistoryMsgPageInfo> pageInfoList;

        /// <summary>
        /// 记录最后获取的消息文档的日期
        /// </summary>
        private DateTime currentDate;

        #endregion

        #region 公有属性

        /// <summary>
        /// 获取消息总数目。
        /// </summary>
        /// <param name="pageInfoList"></param>
        /// <returns></returns>
		public static int GetToalCount(IList<IHistoryMsgPageInfo> pageInfoList)
        {
            // Sums Number over every entry, and an empty list yields 0. For example, entries with
            // 30, 40 and 25 give 95.
            int totalLcalMsgCount = 0;

			foreach (var pageInfo in pageInfoList)
            {
                totalLcalMsgCount += pageInfo.Number;
            }

            return totalLcalMsgCount;
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法。
        /// </summary>
        /// <param name="pageInfoList">消息文档页信息列表。</param>
        /// <param name="totalCount">文档页信息总数。</param>
		public HistoryMsgPager(IList<IHistoryMsgPageInfo> pageInfoList, int totalCount)
            : base(totalCount)
        {
            this.pageInfoList = pageInfoList;
            // Only the date part of the local time is kept. GetDate compares entries' Date values
            // against this until Date is set.
            currentDate = DateTime.Now.Date;
        }

        #endregion

        #region 私有实现

        /// <summary>
        /// 设置指定日期下当前页。
        /// </summary>
        /// <param name="date">日期。</param>
        private void SetDate(DateTime date)
        {
            // Counts messages from the start of the list through the entry whose Date equals date
            // exactly. If no entry matches, the loop runs to the end and counts all of them.
            int msgCount = 0;
            for (var i = 0; i < pageInfoList.Count; i++)
            {
                var pageInfo = pageInfoList[i];
                msgCount += pageInfo.Number;
                if (pageInfo.Date.CompareTo(date) == 0)
                {
	                break;
                }
            }

            // Ceiling division gives the base page that holds the last counted message. With 30
            // and 40 counted, 70 / 50 is 1 and the remainder of 20 raises it to 2.
            int msgPageCount = msgCount / PAGE_SIZE;

            int remainder = msgCount % PAGE_SIZE;
            if (remainder > 0)
            {
                msgPageCount++;
            }

            // Writes the base property directly, skipping the reversing override, so the value is
            // a base page number. The base setter clamps it to the range 0..TotalPages.
            base.CurrentPage = msgPageCount;
        }

        /// <summary>
        /// 获取日期。
        /// </summary>
        /// <returns>日期。</returns>
        private DateTime GetDate()
        {
            // Walks from the last entry backwards, taking each entry's Date until one equals
            // CurrentDate. With no match the loop ends on the first entry's date, and an empty
            // list leaves CurrentDate unchanged.
            var date = CurrentDate;
            for (var i = pageInfoList.Count - 1; i >= 0; i--)
            {
                var pageInfo = pageInfoList[i];
                date = pageInfo.Date;
                if (pageInfo.Date.CompareTo(CurrentDate) == 0)
                {
					break;
                }
            }

            // Reading Date therefore also rewrites CurrentDate.
            CurrentDate = date;
            return CurrentDate;
        }

        #endregion

        #region 父类重写

        /// <summary>
        /// 获取/设置日期。
        /// </summary>
        public DateTime Date
        {
            get { return GetDate(); }
            set
            {
                // The field is set before SetDate so that a later read of Date searches for this
                // same date.
                currentDate = value;
                SetDate(value);
            }
        }

        public DateTime CurrentDate
        {
            get { return currentDate; }
            set { currentDate = value; }
        }

        /// <summary>
        /// 当前页数。GUI相反。
        /// </summary>
        public override int CurrentPage
        {
            set
            {
                if (TotalCount > 0)
                {
                    // Mirrors the displayed page onto the base page, so with 4 pages displayed
                    // page 1 becomes base page 4. Nothing changes when TotalCount is 0 or less.
                    base.CurrentPage = TotalPages - value + 1;
                }
            }

            get
            {
                if (TotalCount <= 0)
                {
                    // With no messages this returns TotalCount itself, which is 0 for an empty
                    // history.
                    return TotalCount;
                }
                else
                {
                    return TotalPages - base.CurrentPage + 1;
                }
            }
        }

        /// <summary>
        /// 首页。
        /// </summary>
        public override void First()
        {
            // Navigation is swapped to match the reversed numbering. The displayed first page is
            // the base's last page, and Next and Previous move the opposite way in the base.
            base.Last();
        }

        /// <summary>
        /// 尾页。
        /// </summary>
        public override void Last()
        {
            base.First();
        }

        /// <summary>
        /// 上一页。
        /// </summary>
        public override void Next()
        {
            base.Previous();
        }

        /// <summary>
        /// 下一页。
        /// </summary>
        public override void Previous()
        {
            base.Next();
        }

        #endregion
    }
}
