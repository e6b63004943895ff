/*
 * Broadcasts a panel switch to every subscriber of CurrentPanelChange; with no subscribers the
 * call does nothing.
 */
using AlvaLix.Enums;

namespace AlvaLix.States
{
    /// <summary>
    /// 主窗口当前显示的面板；切换时通知面板切换条和主窗口
    /// </summary>
    public static class PanelManager
    {
        public static event CurrentPanelChangeDelegate CurrentPanelChange;

        public static void SetCurrentPanel(PanelType panelType, bool isMouseClick)
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot make
            // it null.
            CurrentPanelChangeDelegate handler = CurrentPanelChange;
            if (handler != null)
            {
                handler(panelType, isMouseClick);
            }
        }
    }
}
