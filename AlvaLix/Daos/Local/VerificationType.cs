using AlvaLix.Entities.Impl;

namespace AlvaLix.Daos.Local
{
	/// <summary>
	/// 验证请求类型 - 与 Entities.Imp.Contact.VerificationType 保持一致
	/// </summary>
	public enum VerificationType
	{
		/// <summary>
		/// 未定义
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// 业务邀请加入群
		/// </summary>
		InviteJoinGroupMessage = 5,
		/// <summary>
		/// 订阅组织外联系人
		/// </summary>
		SubscribeMessage = 6,
		/// <summary>
		/// 回复订阅组织外联系人
		/// </summary>
		ReplySubscribeMessage = 7,
	}
}
