/*
 * A plain tree node that carries a history type and an untyped key, both fixed at construction.
 * Readers must cast Key to the type its category uses.
 */
using System.Windows.Forms;
using AlvaLix.Tools.History;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 消息管理器分类树的结点：记录类别和筛选键（短信/通话类型、会话场景，或部门、联系人、工作组的 Bare JID）
    /// </summary>
    public class MessageManageTypeNode : TreeNode
    {
        public MessageManageTypeNode(HistoryEnum.HistoryType historyType, object key, string text)
            : base(text)
        {
            HistoryType = historyType;
            Key = key;
        }

        public HistoryEnum.HistoryType HistoryType { get; private set; }

        public object Key { get; private set; }
    }
}
