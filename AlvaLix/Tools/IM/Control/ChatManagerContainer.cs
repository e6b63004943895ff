/*
 * Right-side tab container that starts with a fixed default page. When another page closes, it
 * shows the last page still open or falls back to the default one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlvaLix.Tools.IM.Control
{
    /// <summary>
    /// 聊天窗体右侧的Tab容器：默认页（名片或成员列表）常驻，其余页关闭后回到最后打开的页
    /// </summary>
    [ToolboxItem(false)]
    public class ChatManagerContainer : ManagerPanelBase
    {
        public ChatManagerContainer(TabPageBase defaultPage)
        {
            // The default page is registered first, and the container takes its width.
            defaultPage.TabContainer = this;
            navigatePanel.Controls.Add(defaultPage.IndexControl as UserControl);
            defaultCtrl = defaultPage;
            tabPageSet.AddLast(defaultPage);
            Width = defaultPage.Width;
            IsAdjustParentWidth = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowInfo();
        }

        protected override void ShowTabWhenRemoved()
        {
            // A count of 1 means only the default page remains, so ShowInfo is used instead.
            if (tabPageSet.Count > 1)
            {
                ShowTab(tabPageSet.Last.Value);
            }
            else
            {
                ShowInfo();
            }
        }
    }
}
