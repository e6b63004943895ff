using System;
using System.Collections.Generic;
using System.Data.Common;

using AlvaLix.Daos.Help;

namespace AlvaLix.Daos.Base
{
	/// <summary>
	///  数据访问接口
	/// </summary>
	/// <typeparam name="E">所访问的实体类型</typeparam>
	public interface IEntityDao<E>
	{
		/// <summary>
		/// 从持久化设备中删除
		/// </summary>
		/// <param name="id">唯一标识</param>
		void Delete(long id);

		/// <summary>
		/// 从持久化设备中取所有实例
		/// </summary>
		/// <returns></returns>
		ICollection<E> FindAll();
	}

	public interface ILocalEntityDao<E> : IEntityDao<E>
	{
		/// <summary>
		/// Exposed so conditions passed to Find and GetCount can be bound as parameters of the same
		/// provider.
		/// </summary>
		DbParameter CreateParameter(String name, Object value);
	}
}
