/*
 * Stores notices in the Electronalert table through AdoDaoBase, which takes the table name and
 * column list from the overrides here and calls DoBuildInsert and DoBuildEntity to move values
 * between entities and rows. The public methods add reads and an update on top of those mappings:
 * listing notices, fetching one body, counting unread ones and marking one read.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;

using AlvaLix.Entities;
using AlvaLix.Daos.Base;
using AlvaLix.Daos.Help;
using AlvaLix.Daos.Local;
using AlvaLix.Entities.Tools.BBS.Impl;
using AlvaLix.Entities.Tools.BBS;
using AlvaLix.Entities.Impl;
using AlvaLix.Services;
using AlvaLix.Entities.Help;
namespace AlvaLix.Daos.Local
{
    public class ElectronalertDao : AdoDaoBase<IElectronalert>
	{
		#region override Base<Electronalert> 基本操作方法

		protected override string TableName {
			get { return "Electronalert"; }
		}

		/// <summary>
		/// These names must match the keys DoBuildInsert adds and the columns DoBuildEntity reads.
		/// </summary>
		protected override String[] DoGetColumnNames()
		{
			return new String[] {
				"Id",
				"Title",
				"Created",
				"CreateDate",
				"Receiver",
				"Content",
				"IsRead"
			};
		}

		protected override void DoBuildInsert(IElectronalert entity, Dictionary<String, Object> fields)
		{
			// Unlike MessageDao, the Id is written explicitly, so the caller supplies the key.
			fields.Add("Id", entity.Id);
			fields.Add("Title", entity.Title);
			fields.Add("Created", entity.Created);
			fields.Add("CreateDate", entity.CreateDate);
			fields.Add("Receiver", entity.Receiver);
			fields.Add("Content", entity.Content);
			fields.Add("IsRead", entity.IsRead);
		}

		protected override IElectronalert DoBuildEntity(DbReaderHelper readerHelper)
		{
			IElectronalert electronalert = new Electronalert();
			// Null Id, CreateDate or IsRead values become 0, DateTime.MinValue and false through
			// GetValueOrDefault.
			electronalert.Id = readerHelper.GetInt64("Id").GetValueOrDefault();
			electronalert.Title = readerHelper.GetString("Title");
			// Content is not loaded here; GetContentById fetches it separately when needed.
			electronalert.Created = readerHelper.GetString("Created");
			electronalert.CreateDate = readerHelper.GetDateTime("CreateDate").GetValueOrDefault();
			electronalert.Receiver = readerHelper.GetString("Receiver");
			electronalert.IsRead = readerHelper.GetBoolean("IsRead").GetValueOrDefault();
			return electronalert;
		}

		#endregion

		#region 

		public IEnumerable<IElectronalert> GetAll()
		{
			return this.FindAll();
		}

		public String GetContentById(long id)
		{
			// A null or non-string column value yields an empty string, so callers never receive
			// null.
			return this.GetColumnValue<object>("Content", id) as string ?? String.Empty;
		}

		/// <summary>
		/// 计算未读通知
		/// </summary>
		/// <returns></returns>
		public int GetUnReadCount()
		{
			// The parameter name in this condition must match the one created below.
			string sql = this.BuildCountSql("IsRead=@IsRead");
			List<DbParameter> parameters = new List<DbParameter>(1);
			// Counts notices whose IsRead is false, i.e. unread.
			parameters.Add(this.CreateParameter("@IsRead", false));

			return this.Count(sql, parameters);
		}

		public int UpdateToReadStatus(IElectronalert electronalert)
		{
			// Only the IsRead column of the row keyed by the entity's Id changes; the entity's own
			// IsRead property is left as it was.
			return this.Update(electronalert.Id, "IsRead", true);
		}

		#endregion		
	}
}
