namespace AlvaLix.Daos.Help
{
	/// <summary>
	/// 数据库 Provider 类型
	/// </summary>
	public enum DbProviderType : byte
	{
		SqlServer,

		MySql,

		SQLite,

		Oracle,

		ODBC,

		OleDb,

		Firebird,

		PostgreSql,

		DB2,

		Informix,

		/// <summary>
		/// MS SQL Server CE
		/// </summary>
		SqlServerCe,
	}
}
