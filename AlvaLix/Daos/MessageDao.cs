/*
 * Stores chat messages in the ChatMessage table on top of AdoDaoBase. Create flattens a message
 * into a column map based on which message interface it implements, and records that kind as an
 * integer MessageType. DoBuildEntity reads MessageType back, chooses the concrete class, fills the
 * shared columns and then the columns specific to that kind. Unread counts, unread lists, and
 * pagers filtered by scene, chatter, sender, date and text are built from parameterized conditions
 * passed to the base Find and Count methods.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Collections;

using AlvaLix.Daos.Base;
using AlvaLix.Daos.Help;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Entities.Tools.IM.Impl;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Entities.Impl;
using AlvaLix.Services.Impl;
using AlvaLix.Daos.Local;

namespace AlvaLix.Daos
{
	public class MessageDao : AdoDaoBase<IChatMessage>
	{
		public MessageDao()
		{
		}

		#region override Base<ChatMessage> 基本操作方法

		protected override string TableName {
			get { return "ChatMessage"; }
		}

		protected override String[] DoGetColumnNames()
		{
			// These are all the columns the DAO reads. DoBuildInsert never writes Id, so the
			// database assigns it.
			return new String[] {
				"Id",
				"MessageType",
				"FromBare",
				"ToBare",
				"ChatterBare",
				"ChatterName",
				"MsgId",
				"SendDate",
				"SendTime",
				"SenderName",
				"Body",
				"Scene",
				"FileFullName",
				"FileTransferStatus",
				"FileName",
				"FileSize",
				"TransmittedSize",
				"BodyRtf",
				"TipType",
				"Unread",
			};
		}

		#endregion

		/// <summary>
		/// 计算未读消息
		/// </summary>
		/// <returns></returns>
		public int CountUnread()
		{
			var sql = "SELECT COUNT(1) FROM {0} WHERE Unread=@Unread GROUP BY FromBareStr";
			sql = String.Format(sql, this.TableName);

			var parameters = new List<DbParameter>(1);
			// Unread is bound as true, and the count comes from the base Count.
			parameters.Add(CreateParameter("@Unread", true));

			return Count(sql, parameters);
		}

		/// <summary>
		/// 读取所有未读消息
		/// </summary>
		/// <returns></returns>
		public IList<IChatMessage> GetUnreads()
		{
			var condition = "Unread=@Unread";
			// Ordering by FromBare and then Id keeps each sender's unread messages together, in id
			// order.
			var orderBy = "FromBare,Id";
			var parameters = new List<DbParameter>(1);
			parameters.Add(CreateParameter("@Unread", true));
			return this.Find(condition, orderBy, parameters);
		}

		public override void Create(IChatMessage entity)
		{
			var fields = new Dictionary<String, Object>();
			this.DoBuildInsert(entity, fields);
			long id = 0L;
			// The id-returning Insert overload is used, and the generated key is written back into
			// the entity so later updates or deletes by id can find the row.
			this.DbUtility.Insert(this.TableName, fields, out id);
			entity.Id = id;
		}

		protected override void DoBuildInsert(IChatMessage entity, Dictionary<String, Object> fields)
		{
			fields.Add("FromBare", entity.FromBareStr);
			fields.Add("ToBare", entity.ToBareStr);
			fields.Add("MsgId", entity.MsgId);
			fields.Add("SendDate", entity.SendDate);
			fields.Add("Body", entity.Body);			
			fields.Add("Scene", entity.Scene);
			fields.Add("Unread", entity.Unread);
			fields.Add("SendTime", entity.SendTime);
			fields.Add("SenderName", entity.SenderName);
			// With no ChatSession, the sender's bare JID stands in as the chatter. With a session,
			// the session's JID and chatter name are stored instead.
			if (entity.ChatSession == null) {
				fields.Add("ChatterBare", entity.FromBareStr);
				fields.Add("ChatterName", entity.ChatterName);
			}
			else {
				fields.Add("ChatterBare", entity.ChatSession.Jid.Bare);
				fields.Add("ChatterName", entity.ChatSession.ChatterName);
			}

			// MessageType stays Undefined (0) when the entity matches no branch, or when it is a
			// file message that is neither a receive nor a send message.
			ChatMessageType msgType = ChatMessageType.Undefined;

			// The branch order decides the kind when an entity implements several interfaces: text
			// first, then custom, then file.
			if (entity is ITextChatMessage) {
				var textChatMessage = entity as ITextChatMessage;
				fields.Add("BodyRtf", textChatMessage.BodyRtf);
				if (entity is ITextChatMessage) {
					msgType = ChatMessageType.TextChatMessage;
				}
			}
			else if (entity is ICustomMessage) {
				msgType = ChatMessageType.CustomMessage;
				var custom = entity as ICustomMessage;
				fields.Add("TipType", custom.CustomMessageType);

			}
			else if (entity is IFileChatMessage) {
				var file = entity as IFileChatMessage;
                fields.Add("FileFullName", file.FileFullName);
                fields.Add("FileName", file.FileName);
                fields.Add("FileSize", file.FileSize);
                fields.Add("FileTransferStatus", file.Status);
                fields.Add("TransmittedSize", file.TransmittedSize);

				// A file message is stored as ReceiveFileMessage (3) or SendFileMessage (4)
				// depending on its concrete interface.
				if (entity is IReceiveFileMessage) {
					msgType = ChatMessageType.ReceiveFileMessage;
				}
				else if (entity is ISendFileMessage) {
					msgType = ChatMessageType.SendFileMessage;
				}
			}
			// The enum is stored as its integer code, which DoBuildEntity reads back to choose the
			// class.
			fields.Add("MessageType", (int)msgType);
		}

		/// <summary>
		/// Builds the columns shared by every kind of message. Null strings become String.Empty,
		/// except SenderName, which stays null. Missing numbers and dates become their defaults.
		/// Stored is set to true to mark the entity as loaded from the database.
		/// </summary>
		private void BuildEntity(IChatMessage entity, DbReaderHelper readerHelper)
		{
			entity.Id = readerHelper.GetInt64("Id").GetValueOrDefault();
			entity.FromBareStr = readerHelper.GetString("FromBare") ?? String.Empty;
			entity.ToBareStr = readerHelper.GetString("ToBare") ?? String.Empty;
			entity.ChatterBare = readerHelper.GetString("ChatterBare") ?? String.Empty;
			entity.ChatterName = readerHelper.GetString("ChatterName") ?? String.Empty;
			entity.MsgId = readerHelper.GetString("MsgId") ?? String.Empty;
			entity.SendDate = readerHelper.GetDateTime("SendDate").GetValueOrDefault();
			entity.SendTime = readerHelper.GetDateTime("SendTime").GetValueOrDefault();
			entity.SenderName = readerHelper.GetString("SenderName");
			entity.Body = readerHelper.GetString("Body") ?? String.Empty;
			entity.Scene = readerHelper.GetEnum<ChatScene>("Scene");
			entity.Unread = readerHelper.GetBoolean("Unread").GetValueOrDefault();
			entity.MessageFlag = readerHelper.GetEnum<ChatMessageType>("MessageType");
			entity.Stored = true;
		}

		private IChatMessage BuildEntity(TextChatMessage entity, DbReaderHelper readerHelper)
		{
			// The cast to IChatMessage makes the compiler pick the shared overload instead of
			// calling this method again.
			this.BuildEntity((IChatMessage)entity, readerHelper);
			entity.BodyRtf = readerHelper.GetString("BodyRtf") ?? String.Empty;
			return entity;
		}

		private IChatMessage BuildEntity(ICustomMessage entity, DbReaderHelper readerHelper)
		{
			this.BuildEntity((IChatMessage)entity, readerHelper);
			// TipType is read back into CustomMessageType, the value DoBuildInsert wrote for
			// custom messages.
			entity.CustomMessageType = readerHelper.GetEnum<Local.CustomMsgType>("TipType");
			return entity;
		}

		private void BuildEntity(IFileChatMessage entity, DbReaderHelper readerHelper)
		{
			// The cast selects the shared IChatMessage overload, and then the file-transfer
			// columns are read on top of it.
			this.BuildEntity((IChatMessage)entity, readerHelper);
			entity.FileFullName = readerHelper.GetString("FileFullName") ?? String.Empty;
			entity.FileName = readerHelper.GetString("FileName") ?? String.Empty;
			entity.FileSize = readerHelper.GetInt64("FileSize").GetValueOrDefault();
			entity.Status = readerHelper.GetEnum<FileTransferStatus>("FileTransferStatus");
			entity.TransmittedSize = readerHelper.GetInt64("TransmittedSize").GetValueOrDefault();
		}

		private IChatMessage BuildEntity(ReceiveFileMessage entity, DbReaderHelper readerHelper)
		{
			// The file builder returns void, so this wrapper returns the entity as IChatMessage
			// for DoBuildEntity.
			this.BuildEntity((IFileChatMessage)entity, readerHelper);
			return entity;
		}

		private IChatMessage BuildEntity(SendFileMessage entity, DbReaderHelper readerHelper)
		{
			// This does the same as the receive wrapper, for sent files.
			this.BuildEntity((IFileChatMessage)entity, readerHelper);
			return entity;
		}

		protected override IChatMessage DoBuildEntity(DbReaderHelper readerHelper)
		{
			// Overloads are chosen at compile time from the type of each new object. For example,
			// a row with MessageType 3 creates a ReceiveFileMessage, passes through the file
			// builder and then the shared builder.
			var messageType = readerHelper.GetEnum<ChatMessageType>("MessageType");
			if (messageType == ChatMessageType.TextChatMessage) {
				return this.BuildEntity(new TextChatMessage(), readerHelper);
			}
			else if (messageType == ChatMessageType.ReceiveFileMessage) {
				return this.BuildEntity(new ReceiveFileMessage(), readerHelper);
			}
			else if (messageType == ChatMessageType.SendFileMessage) {
				return this.BuildEntity(new SendFileMessage(), readerHelper);
			}
			else if (messageType == ChatMessageType.CustomMessage) {
				// The cast to ICustomMessage selects the custom overload, which also reads
				// TipType.
				return this.BuildEntity((ICustomMessage)new CustomMessage(), readerHelper);
			}
			// Any other code, including Undefined (0), produces null rather than an entity.
			return null;
		}

		#region GetList

		public IPagerManager<IChatMessage> GetPager()
		{
			// An empty condition makes PagerManager count with GetCount() and list every row with
			// Find().
			IPagerManager<IChatMessage> all = new PagerManager<IChatMessage, MessageDao>(this, string.Empty, string.Empty);
			return all;
		}

		public IPagerManager<IChatMessage> GetPager(ChatScene scene, string friendBareStr, string deptmentBareStr, string senderName, string startDate, string endDate, string findText)
		{
			// Each filter is ANDed on only when its string is non-empty. For example, a scene plus
			// findText "hi" gives "Scene=@Scene and Body like @Body" with @Body bound to "%hi%".
			String condition = "Scene=@Scene";
			List<DbParameter> parameters = new List<DbParameter>();
			// scene
			DbParameter p_scene = this.CreateParameter("@Scene", scene);
			parameters.Add(p_scene);
			
			// friendBareStr
			if (!String.IsNullOrEmpty(friendBareStr)) {
				condition = condition + " and ChatterBare = @ChatterBare";
				DbParameter param = this.CreateParameter("@ChatterBare", friendBareStr);
				parameters.Add(param);
			}

			// deptmentBareStr
			if (!String.IsNullOrEmpty(deptmentBareStr)) {
				condition = condition + " and FromBare = @FromBare";
				DbParameter param = this.CreateParameter("@FromBare", deptmentBareStr);
				parameters.Add(param);
			}

			// senderName
			if (!String.IsNullOrEmpty(senderName)) {
				condition = condition + " and SenderName like @SenderName";
				DbParameter param = this.CreateParameter("@SenderName", "%" + senderName + "%");
				parameters.Add(param);
			}

			// date
			if (!String.IsNullOrEmpty(startDate) && !String.IsNullOrEmpty(endDate)) {
				// The date range is applied only when both ends are given. The dates are bound as
				// strings, and BETWEEN includes both ends.
				condition = condition + " and SendTime between @StartDate and @EndDate";
				DbParameter param1 = this.CreateParameter("@StartDate", startDate);
				DbParameter param2 = this.CreateParameter("@EndDate", endDate);
				parameters.Add(param1);
				parameters.Add(param2);
			}

			// findText
			if (!String.IsNullOrEmpty(findText)) {
				condition = condition + " and Body like @Body";
				DbParameter param = this.CreateParameter("@Body", "%" + findText + "%");
				parameters.Add(param);
			}

			// The four-argument constructor counts with these parameters already bound; no order
			// is given.
			IPagerManager<IChatMessage> pagerManager = new PagerManager<IChatMessage, MessageDao>(this, condition, string.Empty, parameters);
			return pagerManager;
		}

		public IList<IChatMessage> GetPagerByChatterObjectList(ChatScene scene)
		{
			// The condition carries GROUP BY ChatterBare so it follows the WHERE text, giving one
			// row per chatter. Ordering by MAX(SendTime) desc lists the chatter with the latest
			// message first.
			String condition = "Scene=@Scene GROUP BY ChatterBare";//group by impl
			String orderby = "MAX(SendTime) desc";
			List<DbParameter> parameters = new List<DbParameter>();
			DbParameter scene_p = this.CreateParameter("@Scene", scene);
			parameters.Add(scene_p);
			return this.Find(condition, orderby, parameters);
		}
		#endregion
	}
}
