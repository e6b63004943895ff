/*
 * Opens the chat window for the menu's entity and switches that window to its history view.
 */
using System;
using AlvaLix.ControlLib;
using AlvaLix.Entities;
using AlvaLix.Forms;
using AlvaLix.Tools.IM;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 查看与联系人或工作组的聊天记录：打开聊天窗体并显示其聊天记录页
    /// </summary>
    public class ViewChatRecordMenuItem : BaseMenuItem
    {
        public ViewChatRecordMenuItem()
            : base("查看聊天记录")
        {
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            object entity = DataSource.Entity;
            if (entity is IWorkGroup)
            {
                SingletonFormManager<WGChatForm>.Show(entity as IWorkGroup).ShowHistory();
                return;
            }
            if (entity is IContactObjectWrapper)
            {
                // One wrapper level is removed, so wrapped contact objects reach the chatter
                // wrapper below.
                entity = (entity as IContactObjectWrapper).ContactObject;
            }
            if (entity is IChatterWrapper)
            {
                // The chat form is opened for the Chatter, not for the wrapper. Entities of any
                // other type do nothing.
                SingletonFormManager<ChatForm>.Show((entity as IChatterWrapper).Chatter).ShowHistory();
            }
        }
    }
}
