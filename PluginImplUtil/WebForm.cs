/*
 * Window that hosts a WebBrowser for one page at a time. Setting Url briefly allows navigation,
 * and the Navigated handler turns it off again. Closing by the user hides the window, so the same
 * instance can be shown again.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PluginImplUtil
{
    /// <summary>
    /// 网页窗口
    /// </summary>
    public class WebForm : Form
    {
        private WebBrowser webBrowser1;
        private System.ComponentModel.IContainer components = null;

        public WebForm(string title)
        {
            InitializeComponent();
            this.Text = title;
        }
        public string Url
        {
            get { return this.webBrowser1.Url.AbsoluteUri; }
            set
            {
                
                // Navigation is off by default, so it must be enabled before Navigate or the
                // request would not proceed.
                webBrowser1.AllowNavigation = true;
                try { webBrowser1.Navigate(value); }
                catch { }
            }
        }

        private void WebForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user closes are turned into a hide; closes for other reasons, such as
            // application shutdown, go through.
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            this.Hide();
        }

        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Turning navigation off after each page loads keeps the user from leaving the page by
            // its links until Url is set again.
            this.webBrowser1.AllowNavigation = false;
        }

        /// <summary>
        /// 清除所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebForm));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowNavigation = false;
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Size = new System.Drawing.Size(792, 566);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            this.webBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
            // 
            // WebForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.webBrowser1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WebForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "KIM网页窗口";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WebForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
