/*
 * Generic base for data access objects over local SQL tables. A subclass names the table and its
 * columns, fills a field dictionary from an entity (DoBuildInsert) and builds an entity from the
 * current reader row (DoBuildEntity). The base turns these into inserts, updates, deletes and
 * SELECT or COUNT text, all run through the DbUtility that DbHelper.DB returns. Queries pass
 * through BuildSql and then Find, which opens a reader, maps each row and closes the reader even
 * when mapping throws. Pager managers are built over the DAO itself, with a condition and
 * parameter list for keyword search.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Daos.Help;
using System.Collections;
using AlvaLix.Daos.Local.Help;
using AlvaLix.Entities.Base;

namespace AlvaLix.Daos.Base
{
    public abstract class AdoDaoBase<E> : ILocalEntityDao<E> where E:ILocalEntity
    {
        protected abstract string[] DoGetColumnNames();
        protected abstract void DoBuildInsert(E entity, Dictionary<String, Object> fields);
        /// <summary>
        /// Holds only the column list that BuildSql uses; row reads go through a fresh helper from
        /// CreateReaderHelper.
        /// </summary>
        private DbReaderHelper dbReaderHelper;

        /// <summary>
        /// DoGetColumnNames is called from the base constructor, before any subclass constructor
        /// body runs, so an override must not depend on subclass fields.
        /// </summary>
        public AdoDaoBase()
        {
            dbReaderHelper
                = new DbReaderHelper(DoGetColumnNames());
        }

        /// <summary>
        /// Read at each use, so a DAO built before DbHelper.Init works once Init has run.
        /// </summary>
        protected DbUtility DbUtility
        {
            get { return DbHelper.DB; }
        }

        public DbParameter CreateParameter(String name, Object value)
        {
            return this.DbUtility.CreateParameter(name, value);
        }

        protected abstract String TableName
        {
            get;
        }

        /// <summary>
        /// Any failure, including one from DoBuildInsert, surfaces as a LocalDBException wrapping
        /// the original exception.
        /// </summary>
        public virtual void Create(E entity)
        {
            try
            {

                Dictionary<String, Object> fields = new Dictionary<string, object>();
                DoBuildInsert(entity, fields);

                this.DbUtility.Insert(TableName, fields);
            }
            catch (Exception e)
            {
                throw new LocalDBException(e);
            }
        }

        /// <summary>
        /// Writes every field DoBuildInsert adds to the row whose PrimaryKey column equals id;
        /// exceptions are not wrapped here.
        /// </summary>
        public void Save(Object id, E entity)
        {
            Dictionary<String, Object> fields = new Dictionary<String, Object>();
            DoBuildInsert(entity, fields);

            this.DbUtility.Update(TableName, PrimaryKey, id, fields);
        }

        public void Remove(Object id)
        {
            // The condition is text such as "Id=5" for id 5, with the id written straight into it.
            this.DbUtility.Delete(TableName, PrimaryKey + "=" + id);
        }

        public void Delete(long id)
        {
            this.DbUtility.Delete(TableName, PrimaryKey + "=" + id);
        }

        protected abstract E DoBuildEntity(DbReaderHelper readerHelper);

        /// <summary>
        /// Subclasses with another key column override this; Find, Save, Remove, Delete, Update and
        /// the default sort in BuildSql all use it.
        /// </summary>
        protected virtual String PrimaryKey
        {
            get { return "Id"; }
        }


        public E Find(Object id)
        {
            String condition = PrimaryKey + " = @Id";
            String sql = this.BuildSql(condition, null);
            IList<DbParameter> paramList = new List<DbParameter>();
            DbParameter paramId = CreateParameter("@Id", id);
            paramList.Add(paramId);

            DbDataReader reader = DbUtility.Select(sql, 0, 0, paramList);

            E entity = default(E);

            try
            {

                if (reader.Read())
                {
                    entity = DoBuildEntity(CreateReaderHelper(reader));
                }
            }
            finally
            {
                reader.Close();
            }

            return entity;
        }

        public ICollection<E> FindAll()
        {
            return new PagerManager<E, AdoDaoBase<E>>(this).GetList();
        }

        /// <summary>
        /// The scalar is unboxed as long before being narrowed to int, so the query must return a
        /// 64-bit integer; a boxed int would throw InvalidCastException.
        /// </summary>
        public int Count(String sql, IList<DbParameter> parameters)
        {
            Object obj = this.DbUtility.ExecuteScalar(sql, parameters);
            return (int)((long)obj);
        }

        /// <summary>
        /// Reads one column of the row whose Id column equals id; the cast to T unboxes, so T must
        /// match the runtime type of the value returned. A null or empty column name throws
        /// ArgumentNullException.
        /// </summary>
        protected T GetColumnValue<T>(String ColumnName, long id)
        {
            if (String.IsNullOrEmpty(ColumnName))
                throw new ArgumentNullException("ColumnName");
            String sql = "SELECT {0} FROM {1} WHERE Id = @Id";
            sql = String.Format(sql, ColumnName, TableName);
            IList<DbParameter> parameterList = new List<DbParameter>(1);
            parameterList.Add(CreateParameter("@Id", id));
            return (T)DbUtility.ExecuteScalar(sql, parameterList);
        }

        public List<E> Find(String sql, IList<DbParameter> parameters)
        {
            return Find(sql, 0, 0, parameters);
        }

        public List<E> Find(String condition,  String orderBy, IList<DbParameter> parameters)
        {
            String sql = this.BuildSql(condition, orderBy);

            return Find(sql, 0, 0, parameters);
        }

        /// <summary>
        /// Each row goes through DoBuildEntity and a null result is skipped, so the list can be
        /// shorter than the number of rows read.
        /// </summary>
        public List<E> Find(String sql, int start, int maxCount, IList<DbParameter> parameters)
        {
            DbDataReader reader = DbUtility.Select(sql, start, maxCount, parameters);

            List<E> entities = new List<E>();

            try
            {
                DbReaderHelper readerHelper = CreateReaderHelper(reader);
                while (reader.Read())
                {
                    E entity = DoBuildEntity(readerHelper);
                    if(entity != null)
                        entities.Add(entity);
                }
            }
            finally
            {
                reader.Close();
            }

            return entities;
        }

        /// <summary>
        /// A helper of its own for each query, so reads on other threads through this DAO never
        /// re-point it.
        /// </summary>
        private DbReaderHelper CreateReaderHelper(DbDataReader reader)
        {
            DbReaderHelper readerHelper = new DbReaderHelper(DoGetColumnNames());
            readerHelper.Reader = reader;
            return readerHelper;
        }

        protected PagerManager<E, AdoDaoBase<E>> BuildPagerManager(String field, String keyword)
        {
            String condition = field + " LIKE @keyword";
            PagerManager<E, AdoDaoBase<E>> manager
                = new PagerManager<E, AdoDaoBase<E>>(this, condition);
            manager.Parameters = BuildParameterList(condition, keyword);

            return manager;
        }

        private List<DbParameter> BuildParameterList(string condition, string keyword)
        {
            // The keyword is wrapped in % signs, so "ab" matches any value containing ab.
            DbParameter param = CreateParameter("@keyword", "%" + keyword + "%");
            List<DbParameter> list = new List<DbParameter>(1);
            list.Add(param);
            return list;
        }

        protected PagerManager<E, AdoDaoBase<E>> BuildPagerManager(String[] fields, String keyword)
        {
            String condition = " 1=0 ";
            foreach (String field in fields)
            {
                condition += " OR " + field + " LIKE @keyword ";
            }
            PagerManager<E, AdoDaoBase<E>> manager
                = new PagerManager<E, AdoDaoBase<E>>(this, condition);
            manager.Parameters = BuildParameterList(condition, keyword); ;
            return manager;
        }

        /// <summary>
        /// With no condition, no order and the default key the result is SELECT columns FROM table
        /// WHERE 1=1 ORDER BY Id DESC; condition and orderBy go in as text, so values must be bound
        /// through parameters.
        /// </summary>
        public String BuildSql(String condition, String orderBy)
        {

            // SELECT {ColumnName} FROM {TableName} WHERE {condition} ORDER BY {OrderBy}
            String sql = "SELECT {0} FROM {1} WHERE {2} ORDER BY {3}";

            if (String.IsNullOrEmpty(condition))
                condition = "1=1";

            if (String.IsNullOrEmpty(orderBy))
                orderBy = PrimaryKey + " DESC";

            sql = String.Format(sql, dbReaderHelper.ColumnNames, TableName, condition, orderBy);

            return sql;
        }

        /// <summary>
        /// Same empty-condition rule as BuildSql, so with no condition the count covers the whole
        /// table.
        /// </summary>
        public String BuildCountSql(String condition)
        {
            String sql = "SELECT COUNT(1) FROM {0} WHERE {1}";

            if (String.IsNullOrEmpty(condition))
                condition = "1=1";

            sql = String.Format(sql, TableName, condition);
            return sql;
        }

        public IPagerManager<E> GetPager()
        {
            PagerManager<E, AdoDaoBase<E>> manager = new PagerManager<E, AdoDaoBase<E>>(this);

            return manager;
        }

        /// <summary>
        /// Updates one column of one row and returns what DbUtility.Update returns.
        /// </summary>
        protected int Update(Object id, String fieldName, Object fieldValue)
        {
            Dictionary<String, Object> dicFields = new Dictionary<string, object>(1);
            dicFields.Add(fieldName, fieldValue);

            return DbUtility.Update(TableName, PrimaryKey, id, dicFields);
        }

        /// <summary>
        /// Groups matching rows by SendDate, newest first; in each row column 0 must read as
        /// DateTime and column 1 as Int32. No start or maximum is passed, so every group is
        /// returned.
        /// </summary>
        public IList<IHistoryMsgPageInfo> GetPageInfoList(String condition, List<DbParameter> parameterList)
        {
            String sql = "SELECT SendDate,COUNT(1) as Count"
                + " from {0} WHERE {1} "
                + " GROUP BY SendDate ORDER BY SendDate DESC";
            if (String.IsNullOrEmpty(condition))
                condition = "1=1";
            sql = String.Format(sql, TableName, condition);

            DbDataReader reader = DbUtility.ExecuteReader(sql, parameterList);

            IList<IHistoryMsgPageInfo> list = new List<IHistoryMsgPageInfo>();

            try
            {
                while (reader.Read())
                {
                    HistoryMsgPageInfo pageInfo = new HistoryMsgPageInfo();
                    pageInfo.Date = reader.GetDateTime(0);
                    pageInfo.Number = reader.GetInt32(1);
                    list.Add(pageInfo);
                }
            }
            finally
            {
                reader.Close();
            }

            return list;
           
        }

       
    }
}
