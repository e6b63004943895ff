/*
 * Status bar hosting one download control. The control is shown when a file download is handed to
 * it and hidden again when it reports completion.
 */
using System.Windows.Forms;
using agsXMPP;
using AlvaLix.Services.FileTransfer;

namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup
{
    /// <summary>
    /// 共享文件下载状态栏：下载交给内嵌的 FileShareDownloadControl，有下载时显示
    /// </summary>
    public class FileShareStatusBar : UserControl
    {
        private readonly FileShareDownloadControl downloadControl = new FileShareDownloadControl();

        public FileShareStatusBar()
        {
            downloadControl.Dock = DockStyle.Fill;
            downloadControl.Visible = false;
            downloadControl.OnDownloadCompeled += delegate { downloadControl.Visible = false; };
            Controls.Add(downloadControl);
        }

        public void DownloadFile(Jid groupJid, FileShareInfo fileShareInfo)
        {
            // The control is made visible before the file is added, so it is already showing when
            // the download starts. Every call goes to the same embedded control.
            downloadControl.Visible = true;
            downloadControl.AddDownloadFile(groupJid, fileShareInfo);
        }
    }
}
