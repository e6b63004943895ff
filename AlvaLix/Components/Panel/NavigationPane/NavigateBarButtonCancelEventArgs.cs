/*
 * Holds cancelable event data for a navigation bar selection change: the newly selected button and
 * the one selected before it. Both are fixed in the constructor. Cancel starts out false, so a
 * handler sets it to true to request that the change be cancelled.
 */
namespace AlvaLix.Components.Panel.NavigationPane
{
    public class NavigateBarButtonCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        private NavigateBarButton selected;

        private NavigateBarButton previousSelected;

        /// <summary>
        /// 激活的按钮
        /// </summary>
        public NavigateBarButton Selected { get { return selected; } }

        /// <summary>
        /// 之前激活的按钮
        /// </summary>
        public NavigateBarButton PreviousSelected { get { return previousSelected; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tSelected"></param>
        /// <param name="tPreviousSelected"></param>
        public NavigateBarButtonCancelEventArgs(NavigateBarButton tSelected, NavigateBarButton tPreviousSelected)
        {
            this.selected = tSelected;
            this.previousSelected = tPreviousSelected;

            this.Cancel = false;
        }
    }
}
