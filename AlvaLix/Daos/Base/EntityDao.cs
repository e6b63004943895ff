using System.Collections.Generic;

using AlvaLix.Xmpp;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Entities.Base;
using AlvaLix.Xmpp.Exceptions;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.BBS;
using AlvaLix.Entities.Tools.BBS.Impl;
using System.Data.Common;
using AlvaLix.Daos.Help;
using AlvaLix.Entities.Proxy;
using AlvaLix.Entities.Help;
using AlvaLix.Services;

namespace AlvaLix.Daos.Base
{
	/// <summary>
	/// 事件 ： Get 操作返回的事件处理器
	/// </summary>
	/// <typeparam name="E"></typeparam>
	/// <param name="obj">产生事件的发送者</param>
	/// <param name="resultList">查询结果集合</param>
	/// <param name="ex"></param>
	public delegate void HandleGetListResult<E>(object obj, ICollection<E> resultList, IqException ex);

	/// <summary>
	/// 事件 ： Set 操作返回的事件处理器
	/// </summary>
	/// <typeparam name="E"></typeparam>
	/// <param name="obj">产生事件的发送者</param>
	/// <param name="ex"></param>
	public delegate void HandleSetItemResult<E>(object obj, IqException ex);
}
