using System.Windows.Forms;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 在 STA 线程里把网页浏览器放进面板并打开网址
    /// </summary>
    public class WebSTAThread : ThreadUtil
    {
        private readonly Panel panel;

        public WebSTAThread(Panel panel)
        {
            this.panel = panel;
        }

        public override void DoWork()
        {
            // With no argument the browser opens a blank page.
            DoWork("about:blank");
        }

        public override void DoWork(object arg)
        {
            // Invoke runs the block on the panel's UI thread and waits for it. arg must be a
            // string, or the cast throws.
            panel.Invoke((MethodInvoker)delegate
            {
                WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
                panel.Controls.Add(browser);
                browser.Navigate((string)arg);
            });
        }
    }
}
