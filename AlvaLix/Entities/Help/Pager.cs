/*
 * Tracks paging state over a row count with a page size of 50: the total number of pages, a
 * 1-based current page (0 when there are no pages) and the zero-based start row of that page. The
 * constructor derives the page count once. The navigation methods and the CurrentPage setter keep
 * currentPage and startRow in step, and subclasses may override all of them.
 */
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Impl.Base;

namespace AlvaLix.Entities.Help
{
    /// <summary>
    /// 分页类。
    /// </summary>
    public class Pager
    {
        /// <summary>
        /// 每页数目。
        /// </summary>
        public static readonly int PAGE_SIZE = 50;

        #region 构造方法

        /// <summary>
        /// 分页构造方法。
        /// </summary>
        public Pager(int _totalRows)
        {
            totalCount = _totalRows;
            // pageSize already holds PAGE_SIZE here, because field initializers run before the
            // constructor body. This is ceiling division: 120 rows give 120 / 50 = 2 with a
            // remainder of 20, so 3 pages.
            totalPages = totalCount / pageSize;

            int mod = totalCount % pageSize;
            if (mod > 0)
            {
                totalPages++;
            }

            // An empty or negative row count gives 0 pages, and page 0 marks that there is no
            // page.
            if (totalPages == 0)
            {
                currentPage = 0;
            }
            else
            {
                currentPage = 1;
            }

            startRow = 0;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 首页。
        /// </summary>
        public virtual void First()
        {
            currentPage = 1;
            startRow = 0;
        }

        /// <summary>
        /// 上一页。
        /// </summary>
        public virtual void Previous()
        {
            // Page 1 and page 0 stay where they are. Otherwise, page 3 becomes page 2 with
            // startRow 50.
            if (currentPage <= 1)
            {
                return;
            }

            currentPage--;
            startRow = (currentPage - 1) * pageSize;
        }

        /// <summary>
        /// 下一页。
        /// </summary>
        public virtual void Next()
        {
            // On the last page the page number stays the same, but startRow is still recomputed.
            // From page 0 with rows present, it moves to page 1.
            if (currentPage < totalPages)
            {
                currentPage++;
            }

            startRow = currentPage > 0 ? (currentPage - 1) * pageSize : 0;
        }

        /// <summary>
        /// 尾页。
        /// </summary>
        public virtual void Last()
        {
            // With 3 pages this gives page 3 and startRow 100. With no pages it gives 0 and 0.
            currentPage = totalPages;
            startRow = currentPage > 0 ? (currentPage - 1) * pageSize : 0;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 总数目。
        /// </summary>
        public int TotalCount
        {
            get { return totalCount; }
            // Only the stored count changes here. TotalPages keeps the value computed in the
            // constructor.
            set { totalCount = value; }
        }

        /// <summary>
        /// 当前页数。
        /// </summary>
        public virtual int CurrentPage
        {
            get { return currentPage; }
            set
            {
                // Values below 1 reset to page 0, and values above TotalPages clamp to the last
                // page. With 3 pages, 7 becomes page 3 with startRow 100, and 2 gives startRow 50.
                if (value < 1)
                {
                    currentPage = 0;
                    startRow = 0;
                    return;
                }
                else if (value > totalPages)
                {
                    currentPage = totalPages;
                    startRow = (currentPage - 1) * pageSize;
                    return;
                }

                startRow = (value - 1) * pageSize;
                currentPage = value;
            }

        }

        /// <summary>
        /// 总页数。
        /// </summary>
        public int TotalPages
        {
            get { return totalPages; }
        }

        /// <summary>
        /// 数据库开始行。
        /// </summary>
        public int StartRow
        {
            get { return startRow; }
        }
        public int PageSize
        {
            get { return pageSize; }
        }
        #endregion

        #region 私有字段

        /// <summary>
        /// 总数目。
        /// </summary>
        private int totalCount;

        /// <summary>
        /// 当前页数。
        /// </summary>
        private int currentPage;

        /// <summary>
        /// 总页数。
        /// </summary>
        private int totalPages;

        /// <summary>
        /// 数据库开始行。
        /// </summary>
        private int startRow;

        /// <summary>
        /// 每页数目。
        /// </summary>
        private int pageSize = PAGE_SIZE;

        #endregion
    }
}
