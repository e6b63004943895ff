/*
 * Turns a zero-based page index and a page size into row offsets for paged queries.
 */
namespace AlvaLix.Entities.Impl.Base
{
    public class PageInfo
    {
        private int _pageIndex;
        private int _pagesize;

        public PageInfo(int pageIndex, int pageSize)
        {
            _pageIndex = pageIndex;
            _pagesize = pageSize;
        }

        public int FirstResult
        {
            get { return _pageIndex * _pagesize; }
        }

        /// <summary>
        /// This is an end offset, not a count: page 2 with size 10 gives FirstResult 20 and
        /// MaxResults 30.
        /// </summary>
        public int MaxResults
        {
            get { return _pageIndex * _pagesize + _pagesize; }
        }

        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }
    }
}
