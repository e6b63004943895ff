/*
 * Runs SQL through an ADO.NET DbProviderFactory chosen by DbProviderType. Every call gets a fresh
 * command and connection from CreateDbCommand, which opens the connection and closes it when the
 * call is done. Insert, Update and Delete assemble SQL text from table names, column names and
 * condition strings, while values travel as DbParameters. A static lock serializes ExecuteNonQuery
 * and ExecuteScalar across all instances, and Insert, Update and Delete also run under it because
 * they call those methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using AlvaLix.Daos.Help;
using AlvaLix.Daos.Local.Help;

/// <summary>
/// SQLite 操作帮助类
/// </summary>
public sealed class DbUtility
{
	// 每次读写争夺操作

	private static Object lockObj = new Object();

	// DbProviderFactory 对象
	private DbProviderFactory providerFactory;
	// Provider 类型
	private DbProviderType providerType;

	#region 构造方法

	/// <summary>
	/// 构造方法
	/// </summary>
	/// <param name="providerType">Provider 类型</param>
	public DbUtility(String connectionString, DbProviderType providerType)
	{
		ConnectionString = connectionString;
		this.providerType = providerType;
		// ConnectionString is already set when an unknown provider type makes the constructor
		// throw ArgumentException.
		providerFactory = ProviderFactory.GetDbProviderFactory(providerType);
		if (providerFactory == null) {
			throw new ArgumentException("Can't load DbProviderFactory for given value of providerType");
		}
	}

	#endregion

	#region 得到连接字符串

	/// <summary>
	/// 得到连接字符串
	/// </summary>
	public String ConnectionString {
		get;
		// The setter is private, so only the constructor assigns the connection string.
		private set;
	}

	#endregion

	#region 对数据库进行 增删改 操作 int ExecuteNonQuery(String sql)

	/// <summary>
	/// 对数据库进行 增删改 操作
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <returns>操作成功的条数</returns>
	public int ExecuteNonQuery(String sql, IList<DbParameter> parameters)
	{
		return ExecuteNonQuery(sql, parameters, CommandType.Text);
	}

	/// <summary>
	/// 对数据库进行 增删改 操作
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <returns>操作成功的条数</returns>
	public int ExecuteNonQuery(String sql, IList<DbParameter> parameters, CommandType commandType)
	{
		// 每次读写争夺操作
		lock (lockObj) {
			// The lock is static, so non-query and scalar calls wait on each other across every
			// DbUtility instance, even ones with different connection strings.
			using (DbCommand command = CreateDbCommand(sql, parameters, commandType)) {
				command.Connection.Open();
				int executeNonQueryValue = command.ExecuteNonQuery();
				// The connection is closed explicitly because disposing a DbCommand does not close
				// its connection.
				command.Connection.Close();
				return executeNonQueryValue;
			}
		}
	}

	#endregion

	#region 执行指定 SQL 脚本

	/// <summary>
	/// 执行指定 SQL 脚本
	/// </summary>
	/// <param name="script">SQL 脚本</param>
	public void ExecuteScript(String script)
	{
		// The whole script runs as one command inside a transaction. Any exception rolls it back
		// and is rethrown, and the finally block always closes the connection.
		using (DbCommand command = CreateDbCommand(script, null, CommandType.Text)) {
			command.Connection.Open();
			DbTransaction transaction = null;
			try {
				transaction = command.Connection.BeginTransaction();
				command.ExecuteNonQuery();
				transaction.Commit();
			}
			catch (Exception ex) {
				if (transaction != null) {
					transaction.Rollback();
				}
				throw ex;
			}
			finally {
				command.Connection.Close();
			}
		}
	}

	#endregion

	#region 返回单值 object ExecuteScalar(String sql)

	/// <summary>
	/// 返回单值
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <returns>返回单值</returns>
	public object ExecuteScalar(String sql, IList<DbParameter> parameters)
	{
		return ExecuteScalar(sql, parameters, CommandType.Text);
	}

	/// <summary>
	/// 返回单值
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <returns>返回单值</returns>
	public object ExecuteScalar(String sql, IList<DbParameter> parameters, CommandType commandType)
	{
		// 每次读写争夺操作
		lock (lockObj) {
			// This follows the same open, run, close pattern as ExecuteNonQuery, under the same
			// static lock.
			using (DbCommand command = CreateDbCommand(sql, parameters, commandType)) {
				command.Connection.Open();
				object executeScalar = command.ExecuteScalar();
				command.Connection.Close();
				return executeScalar;
			}
		}
	}

	#endregion

	#region 返回包含结果的只读 SqlDataReader SqlDataReader ExecuteReader(String sql)

	/// <summary>
	/// 返回包含结果的只读 SqlDataReader
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <param name="parameters">SQL 参数</param>
	/// <returns>SqlDataReader</returns>
	public DbDataReader ExecuteReader(String sql, IList<DbParameter> parameters)
	{
		return ExecuteReader(sql, parameters, CommandType.Text);
	}

	/// <summary>
	/// 返回包含结果的只读 SqlDataReader
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <param name="parameters">SQL 参数</param>
	/// <returns>SqlDataReader</returns>
	public DbDataReader ExecuteReader(String sql, IList<DbParameter> parameters, CommandType commandType)
	{
		DbCommand command = CreateDbCommand(sql, parameters, commandType);
		command.Connection.Open();
		// CloseConnection ties the connection to the reader. The caller owns the reader and must
		// close or dispose it to release the connection.
		return command.ExecuteReader(CommandBehavior.CloseConnection);
	}

	#endregion

	#region 返回结果集 DataTable ExecuteDataTable(String sql)

	/// <summary>
	/// 返回结果集
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <returns>DataTable</returns>
	public DataTable ExecuteDataTable(String sql, IList<DbParameter> parameters)
	{
		return ExecuteDataTable(sql, parameters, CommandType.Text);
	}

	/// <summary>
	/// 返回结果集
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <returns>DataTable</returns>
	public DataTable ExecuteDataTable(String sql, IList<DbParameter> parameters, CommandType commandType)
	{
		using (DbCommand command = CreateDbCommand(sql, parameters, commandType)) {
			using (DbDataAdapter adapter = providerFactory.CreateDataAdapter()) {
				adapter.SelectCommand = command;
				DataTable table = new DataTable();
				// DataAdapter.Fill opens the closed connection itself and closes it again after
				// filling the table.
				adapter.Fill(table);
				return table;
			}
		}
	}

	#endregion

	#region 创建并构造一个 DbCommand 对象 DbCommand CreateDbCommand(String sql, DbParameter[] cmdParms)

	/// <summary>
	/// 创建并构造一个 DbCommand 对象
	/// </summary>
	/// <param name="sql">SQL 语句</param>
	/// <param name="parameters">SQL 参数</param>
	/// <returns>DbCommand 对象</returns>
	private DbCommand CreateDbCommand(String sql, IList<DbParameter> parameters, CommandType commandType)
	{
		// Each command gets its own new connection, set to ConnectionString but not yet opened.
		DbConnection connection = providerFactory.CreateConnection();
		DbCommand command = providerFactory.CreateCommand();
		connection.ConnectionString = ConnectionString;
		command.CommandText = sql;
		command.CommandType = commandType;
		command.Connection = connection;
		// A null or empty parameter list adds nothing, so the SQL is sent as plain text.
		if (parameters != null && parameters.Count > 0) {

			foreach (DbParameter parameter in parameters) {
				command.Parameters.Add(parameter);
			}
		}
		return command;
	}

	#endregion

	#region 创建 DbConnection 对象 DbConnection CreateConnection()

	/// <summary>
	/// 创建 DbConnection 对象
	/// </summary>
	/// <returns>DbConnection 对象</returns>
	public DbConnection CreateConnection()
	{
		// The connection is returned unopened and without a connection string; the caller must set
		// both.
		return providerFactory.CreateConnection();
	}

	#endregion

	public void Insert(String tableName, Dictionary<string, object> fields)
	{
		// This overload uses the shared insert path with returnId false; id is always 0 here.
		long id = 0L;
		Insert(tableName, fields, false, out id);
	}

	public void Insert(String tableName, Dictionary<String, Object> fields, out long id)
	{
		Insert(tableName, fields, true, out id);
	}

	private void Insert(String tableName, Dictionary<String, Object> fields, Boolean returnId, out long id)
	{
		String sql = "INSERT INTO {0} ( {1} ) VALUES ( {2} )";

		String dynamicFields = "";
		String dynamicParams = "";
		List<DbParameter> parameters = new List<DbParameter>(fields.Count);
		foreach (var field in fields.Keys) {
			var param = "@" + field;
			// An empty dynamicParams marks the first field, so no leading comma is written.
			if (dynamicParams.Length == 0) {
				dynamicFields = field;
				dynamicParams = param;
			}
			else {
				dynamicFields = dynamicFields + "," + field;
				dynamicParams = dynamicParams + "," + param;
			}
			parameters.Add(CreateParameter(param, fields[field]));
		}
		sql = String.Format(sql, tableName, dynamicFields, dynamicParams);
		if (returnId) {
			// The provider's last-insert-id query is appended to the same batch, so ExecuteScalar
			// returns the new row's id. The cast to long needs the provider to return an Int64.
			sql += ";" + ProviderFactory.GetLastInsertRowIdSql(providerType) + ";";
			id = (long)ExecuteScalar(sql, parameters);
		}
		else {
			ExecuteNonQuery(sql, parameters);
			id = 0L;
		}
	}

	public int Update(string tableName, string primary, object id, Dictionary<String, Object> fields) {
		var sql = "UPDATE {0} SET {1} WHERE {2}=@Id";
		String dynamicFields = "";
		List<DbParameter> parameters = new List<DbParameter>(fields.Count);
		foreach (var field in fields.Keys) {
			var param = "@" + field;
			if (dynamicFields.Length == 0) {
				dynamicFields = field + "=" + param;
			}
			else {
				dynamicFields = dynamicFields + "," + field + "=" + param;
			}
			parameters.Add(CreateParameter(param, fields[field]));
		}
		parameters.Add(CreateParameter("@Id", id));
		sql = String.Format(sql, tableName, dynamicFields, primary);
		return ExecuteNonQuery(sql, parameters);
	}

	public DbParameter CreateParameter(string name, object value)
	{
		// Parameters come from the same factory as the commands, so they match the provider.
		DbParameter parameter = providerFactory.CreateParameter();
		parameter.ParameterName = name;
		parameter.Value = value;
		return parameter;
	}

	public void Delete(String tableName, String condition)
	{
		var sql = "DELETE FROM {0} WHERE {1}";
		// The condition is pasted in verbatim with no parameters, so it must be a complete SQL
		// predicate.
		sql = String.Format(sql, tableName, condition);
		ExecuteNonQuery(sql, null);
	}

	public DbDataReader Select(String sql, int start, int count, IList<DbParameter> parameters)
	{
		// Paging is added only when start >= 0 and count > 0. For example, start 20 and count 10
		// appends " LIMIT 20,10", which skips 20 rows and returns up to 10. Otherwise every row is
		// read. The caller owns the returned reader.
		if (start >= 0 && count > 0) {
			var limitSql = " LIMIT {0},{1}";
			sql = sql + String.Format(limitSql, start, count);
		}
		return ExecuteReader(sql, parameters);
	}
}
