using System.Collections.Generic;
using System.Data.Common;

using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;


namespace AlvaLix.Daos
{
	/// <summary>
	/// 分页处理类接口
	/// </summary>
	/// <typeparam name="E"></typeparam>
	public interface IPagerManager<E> 
	{
		/// <summary>
		/// 获取Parameters
		/// </summary>
		System.Collections.Generic.IList<DbParameter> Parameters {
			// Write-only; the value is used by later GetCount and GetList calls but not by the
			// count taken in the constructor.
			set;
		}

		/// <summary>
		/// 获取record的总数量
		/// </summary>
		/// <returns></returns>
		int GetCount();

		List<E> GetList();

		/// <summary>
		/// 获取Page对象
		/// </summary>
		Pager Pager {
			get;
		}
	}
}
