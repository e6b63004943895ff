/*
 * Opens the single add-work-group chat window. If the shared instance is already visible, it is
 * restored to its normal size and brought to the front; otherwise it is shown.
 */
using AlvaLix.Forms;
using AlvaLix.Tools.IM;
using AlvaLix.Common.MenuItems;
using AlvaLix.Util;
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Tools.IM
{
    /// <summary>
    /// IM菜单项处理类
    /// </summary>
    public class WGCreateFormFactory
    {
        /// <summary>
        /// 启动会话窗体
        /// </summary>
        public static void Create()
        {

            AlvaLix.Tools.IM.AddWGChatForm form = AddWGChatForm.Instance;

            //如果已经打开
            if (form.Visible)
            {
                form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                form.Activate();
            }
            else
            {
                form.Show();
            }

        }
    }
}
