/*
 * Chat window for a work group. The side panel is a member list, and the tool strip gets a 共享文件
 * button at the front that opens the shared files tab. ShowHistory opens the group's history tab.
 */
using System.Windows.Forms;
using AlvaLix.ControlLib.Tools.IM.Control.Group;
using AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.Tools.IM.Control;
using AlvaLix.Tools.IM.Control.Group;

namespace AlvaLix.Tools.IM
{
    /// <summary>
    /// 工作组聊天窗体：右侧是成员列表，可打开聊天记录和共享文件页
    /// </summary>
    public class WGChatForm : ChatFormBase
    {
        private readonly IWorkGroup workGroup;

        public WGChatForm(IWorkGroup workGroup)
            : base(workGroup, ChatScene.WorkGroup, new ChatManagerContainer(new WorkGroupMemberListControl(workGroup)))
        {
            this.workGroup = workGroup;
            toolStrip.Items.Insert(0, new ToolStripButton("共享文件", null, delegate { tabManager.ShowTab<FileShareControl>(workGroup); }));
        }

        public override void ShowHistory()
        {
            tabManager.ShowTab<WorkGroupHistoryTabPage>(workGroup);
        }

        /// <summary>
        /// 工作组把消息也送回发送者（房间里的资源名为帐号）
        /// </summary>
        protected override bool IsEcho(IChatMessage message)
        {
            // A message counts as an echo when its inner message's sender resource equals the
            // current user's account name; for example, room@service/user1 matches user user1. A
            // message with no inner message never counts.
            return message.InnerMessage != null && message.InnerMessage.From.Resource == ManagerFacade.SessionManager.Myself.Jid.User;
        }
    }
}
