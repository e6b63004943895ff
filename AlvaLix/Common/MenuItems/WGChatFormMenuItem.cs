/*
 * A menu item that shows the work-group chat form for its entity through SingletonFormManager.
 */
using System;
using AlvaLix.ControlLib;
using AlvaLix.Entities;
using AlvaLix.Tools.IM;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 打开工作组聊天窗体
    /// </summary>
    public class WGChatFormMenuItem : BaseMenuItem
    {
        public WGChatFormMenuItem(string text)
            : base(text)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Entities that are not work groups make the click do nothing.
            IWorkGroup workGroup = DataSource.Entity as IWorkGroup;
            if (workGroup != null)
            {
                SingletonFormManager<WGChatForm>.Show(workGroup);
            }
        }
    }
}
