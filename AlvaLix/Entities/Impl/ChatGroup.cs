using agsXMPP;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 聊天会话实体的实现
    /// </summary>
    public abstract class ChatGroup : IChatGroup
    {
        #region ISingleton 成员
        /// <summary>
        /// 实体ID,在与当前联系人在服务端保持唯一！
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 聊天室名称
        /// </summary>
        public virtual string Name { get; set; }
        #endregion

        #region IChatGroup 成员

        /// <summary>
        /// 聊天室JID
        /// </summary>
        public Jid Jid { get; set; }

        #endregion

        #region IChatSession
        /// <summary>
        /// form:邀请ID 的值
        /// </summary>
        public string FormId { get { return Jid.ToString(); } }
        #endregion
    }
}
