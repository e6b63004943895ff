using AlvaLix.Entities.Impl;

namespace AlvaLix.Daos.Local
{
	/// <summary>
	/// 聊天消息类型
	/// </summary>
	public enum ChatMessageType
	{
		/// <summary>
		/// 未定义
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// 文件传送消息（发送）
		/// </summary>
		SendFileMessage = 4,

		/// <summary>
		/// 文件传送消息（接收）
		/// </summary>
		ReceiveFileMessage = 3,

		/// <summary>
		/// 文本聊天消息
		/// </summary>
		TextMessage = 9,

		/// <summary>
		/// 自定义消息
		/// </summary>
		CustomMessage = 12,
	}
}
