using System.Windows.Forms;

namespace AlvaLix.Common
{
    public static class FormUtil
    {
        /// <summary>
        /// 显示单例窗体：最小化时还原，并激活到前台
        /// </summary>
        public static void ShowSingletonForm(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.Activate();
        }
    }
}
