/*
 * Wraps a DAO with count and select SQL built once from an optional condition and order, and
 * returns either all matching rows or one page of them. The Pager is created on first use from the
 * row count. When the four-argument constructor has loaded a page-info list, it becomes a
 * HistoryMsgPager instead. Parameters feed both queries, but setting them after the Pager exists
 * leaves its total unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using AlvaLix.Daos.Base;
using AlvaLix.Entities;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;

namespace AlvaLix.Daos
{
    public class PagerManager<E, DAO> : IPagerManager<E> where E : ILocalEntity where DAO : AdoDaoBase<E>
    {
        private DAO dao;
        /// <summary>
        /// Built together with sql in the constructor and run by GetCount.
        /// </summary>
        private string coutSql;
        private string sql;
        private string condition;
        private Pager pager;
        private IList<IHistoryMsgPageInfo> pageInfoList;
        private IList<DbParameter> parameters;

        public Pager Pager
        {
            get
            {
                // The count is taken only on first access, so later data or parameter changes do
                // not update the pager's total.
                if (pager == null)
                {
                    if (pageInfoList == null)
                    {
                        pager = new Pager(this.GetCount());
                    }
                    else
                    {
                        pager = new HistoryMsgPager(pageInfoList, this.GetCount());
                    }
                }
                return pager;
            }
        }

        public IList<IHistoryMsgPageInfo> PageInfoList
        {
            get
            {
                return pageInfoList;
            }
        }

        public IList<DbParameter> Parameters
        {
            set
            {
                this.parameters = value;
            }

        }

        public PagerManager(DAO dao)
            : this(dao, null, null)
        {
        }

        public PagerManager(DAO dao, string condition)
            : this(dao, condition, null)
        {
        }

        public PagerManager(DAO dao, string condition, string orderBy)
        {
            this.dao = dao;
            this.condition = condition;
            this.coutSql = dao.BuildCountSql(condition);
            this.sql = dao.BuildSql(condition, orderBy);
        }

        /// <summary>
        /// This overload also loads the page-info list at once, which makes Pager build a
        /// HistoryMsgPager.
        /// </summary>
        public PagerManager(DAO dao, string condition, string orderBy, List<DbParameter> parameterList)
            : this(dao, condition, orderBy)
        {
            this.parameters = parameterList;
            // load historymsg page info list
            this.pageInfoList = dao.GetPageInfoList(condition, parameterList);
        }

        /// <summary>
        /// Runs the count query on every call, unlike Pager, which counts only once.
        /// </summary>
        public int GetCount()
        {
            return this.dao.Count(this.coutSql, this.parameters);
        }

        /// <summary>
        /// Without a condition every row is returned; otherwise the pager's current page.
        /// </summary>
        public List<E> GetList()
        {
            if (String.IsNullOrEmpty(this.condition))
                return this.dao.Find(this.sql, this.parameters);
            // Reading Pager here can trigger the count query before the page query runs.
            return this.dao.Find(this.sql, this.Pager.StartRow, this.Pager.PageSize, this.parameters);
        }

    }
}
