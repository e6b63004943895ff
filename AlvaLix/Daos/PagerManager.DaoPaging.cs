/*
 * Wraps a DAO with a fixed condition, order and parameter list, and builds a Pager from a row
 * count taken at construction. GetList pages through matching rows using the pager's StartPos and
 * PageSize. With an empty condition, both counting and listing go to the DAO's unfiltered methods.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using AlvaLix.Daos.Base;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;


namespace AlvaLix.Daos
{
	/// <summary>
	/// 分页处理类
	/// </summary>
	/// <typeparam name="E"></typeparam>
	public class PagerManager<E, D> : IPagerManager<E> where D : AdoDaoBase<E>
	{		
		/// <summary>
		/// The pager is replaced whenever Parameters is assigned and a condition is set. Otherwise
		/// it keeps the count taken at construction.
		/// </summary>
		private Pager pager = null;
		private D dao = null;

		private string condition = null;
		private string orderby = null;

		private IList<DbParameter> parameters = null;

		public IList<DbParameter> Parameters {
			set {
				this.parameters = value;
				// A condition is counted again with its parameters bound.
				if (!String.IsNullOrEmpty(this.condition)) {
					this.pager = new Pager(this.dao.GetCount(this.condition, value));
				}
			}
		}		

		public PagerManager(D dao, String condition, String orderby)
		{
			this.dao = dao;
			this.condition = condition;
			this.orderby = orderby;
			// This constructor counts before Parameters can be assigned, so a condition with
			// placeholders is counted with no parameters bound until Parameters counts it again.
			if (String.IsNullOrEmpty(condition)) {
				this.pager = new Pager(dao.GetCount());
			}
			else {				
				this.pager = new Pager(dao.GetCount(condition, this.parameters));
			}
		}

		public PagerManager(D dao, String condition, String orderby, IList<DbParameter> parameters) 
		{
			this.dao = dao;
			this.condition = condition;
			this.orderby = orderby;
			this.parameters = parameters;
			// Only an empty condition together with null parameters uses the unfiltered count. An
			// empty condition with a parameter list still goes through GetCount(condition,
			// parameters).
			if (String.IsNullOrEmpty(condition) && parameters == null) {
				this.pager = new Pager(dao.GetCount());
			}
			else {
				this.pager = new Pager(dao.GetCount(condition, parameters));
			}
		}

		public Pager Pager {
			get { return this.pager; }
		}

		public int GetCount()
		{
			// This recounts on every call and does not update the pager.
			if (String.IsNullOrEmpty(this.condition)) {
				return this.dao.GetCount();
			}
			else {
				return this.dao.GetCount(this.condition, this.parameters);
			}
		}

		public List<E> GetList()
		{
			if (String.IsNullOrEmpty(this.condition)) {
				// With no condition, every row is returned unpaged and the pager is ignored.
				return new List<E>(this.dao.Find());
			}
			else {
				// Paging uses the pager's current StartPos and PageSize along with the stored
				// order and parameters.
				return new List<E>(this.dao.Find(this.condition, this.orderby, this.pager.StartPos, this.pager.PageSize, this.parameters));
			}
		}
	}
}
