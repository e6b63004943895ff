/*
 * A tree node for a chatter wrapper. Its chat session is the wrapper's Chatter, supplied through
 * the ChatSession override because the base text constructor stores no session.
 */
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 可聊天的联系人结点
    /// </summary>
    public abstract class ChatterNode : MessageNotifyNode
    {
        private readonly IChatterWrapper chatterWrapper;

        protected ChatterNode(IChatterWrapper chatterWrapper)
            : base(chatterWrapper.Name)
        {
            this.chatterWrapper = chatterWrapper;
        }

        public IChatterWrapper ChatterWrapper
        {
            get { return chatterWrapper; }
        }

        protected override IChatSession ChatSession
        {
            get { return chatterWrapper.Chatter; }
        }

        /// <summary>
        /// 联系人信息改变后重新生成结点文字
        /// </summary>
        public void Refresh()
        {
            // The text is reset to the wrapper's current name before AppendInfoForText is called
            // with the node's existing AppendedInfo.
            Text = chatterWrapper.Name;
            AppendInfoForText(AppendedInfo, null);
        }
    }
}
