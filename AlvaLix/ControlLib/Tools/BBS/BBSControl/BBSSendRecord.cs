/*
 * Reuses the received-bulletin view to list bulletins created by the current user, showing
 * receiver columns and no status column. Selecting one appends read-status text from the BBS
 * manager instead of marking it read. The list reloads whenever the control becomes visible.
 */
using System;
using System.Windows.Forms;
using AlvaLix.Entities.Tools.BBS;
using AlvaLix.Services;

namespace AlvaLix.ControlLib.Tools.BBS.BBSControl
{
    /// <summary>
    /// 发送记录：本地保存的、由自己发布的公告，选中时向服务器查询阅读情况
    /// </summary>
    public class BBSSendRecord : BBSViewReceiveCtrl
    {
        protected override string[] ColumnTexts
        {
            get { return new[] { "标题", "接收人", "发布时间" }; }
        }

        protected override bool Accept(IElectronalert alert)
        {
            // Without a logged-in user, nothing is listed.
            return ManagerFacade.SessionManager.Myself != null && alert.Created == ManagerFacade.SessionManager.Myself.UserName;
        }

        protected override string[] RowTexts(IElectronalert alert)
        {
            // An empty Receiver is how a send to everyone is stored, so it shows as "全体人员".
            return new[] { alert.Title, string.IsNullOrEmpty(alert.Receiver) ? "全体人员" : alert.Receiver, alert.CreateDate.ToString() };
        }

        protected override void ShowAlert(ListViewItem item, IElectronalert alert)
        {
            try
            {
                // Does not call the base, whose read marking writes to a fourth column this view
                // does not have.
                rtbContent.AppendText("\n\n" + bbsManager.GetReadStatusContentById(alert.Id));
            }
            catch (Exception ex)
            {
                // Failures appear in the content box instead of in a dialog.
                rtbContent.AppendText("\n\n" + ex.Message);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && IsHandleCreated && !DesignMode)
            {
                LoadAlerts();
            }
        }
    }
}
