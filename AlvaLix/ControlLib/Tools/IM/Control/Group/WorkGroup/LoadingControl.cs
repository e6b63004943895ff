/*
 * Gray, centered label that switches between a loading message and a load-failure message. It
 * starts in the loading state.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup
{
    /// <summary>
    /// 加载中/加载失败的提示
    /// </summary>
    public class LoadingControl : UserControl
    {
        private readonly Label lblInfo = new Label();

        public LoadingControl()
        {
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            lblInfo.ForeColor = Color.Gray;
            Controls.Add(lblInfo);
            SetLoadingStartInfo();
        }

        /// <summary>
        /// Callers can call this again to reset the text after an error, for example before
        /// refreshing.
        /// </summary>
        public void SetLoadingStartInfo()
        {
            lblInfo.Text = "正在加载，请稍候...";
        }

        public void SetLoadingErrorInfo()
        {
            lblInfo.Text = "加载失败，请稍后刷新重试。";
        }
    }
}
