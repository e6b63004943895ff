using System;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
    /// <summary>
    /// Tree nodes expose an unread count and arrival event so their display can update.
    /// </summary>
    public interface IMessageNotify
    {
        /// <summary>
        /// 获取消息未读消息的数量
        /// </summary>
        int UnreadMessageCount { get; }

        /// <summary>
        /// 有新消息到达时触发
        /// </summary>
        event EventHandler OnMessageArrived;

        /// <summary>
        /// 获取消息列表是否已经被移除
        /// </summary>
        bool MsgRemoved { get; }
    }
}
