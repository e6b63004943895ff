using System;
using System.Data.Common;
using AlvaLix.Daos.Help;

/// <summary>
/// DbProviderFactory and provider-specific SQL for each DbProviderType; only SQLite is used.
/// </summary>
public static class ProviderFactory
{
	public static DbProviderFactory GetDbProviderFactory(DbProviderType providerType)
	{
		return providerType == DbProviderType.SQLite ? System.Data.SQLite.SQLiteFactory.Instance : null;
	}

	public static string GetLastInsertRowIdSql(DbProviderType providerType)
	{
		if (providerType != DbProviderType.SQLite)
			throw new NotSupportedException(providerType.ToString());
		return "select last_insert_rowid()";
	}
}
