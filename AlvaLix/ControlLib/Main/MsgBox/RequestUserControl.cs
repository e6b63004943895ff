using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using agsXMPP.protocol.client;
using AlvaLix.Common;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services;
using ButtonBase = AlvaLix.Skin.ButtonBase;

namespace AlvaLix.ControlLib.Main.MsgBox
{
    /// <summary>
    /// 请求：未处理的好友请求，同意（加为好友并回加对方）或拒绝
    /// </summary>
    public class RequestUserControl : MsgBoxUserCtrlBase
    {
        private readonly ListBox lstRequests = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public RequestUserControl()
        {
            Panel bar = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            ButtonBase btnApprove = new ButtonBase { Text = "同意", Bounds = new Rectangle(4, 4, 75, 24) };
            ButtonBase btnRefuse = new ButtonBase { Text = "拒绝", Bounds = new Rectangle(86, 4, 75, 24) };
            btnApprove.Click += delegate { Treat(true); };
            btnRefuse.Click += delegate { Treat(false); };
            bar.Controls.AddRange(new Control[] { btnApprove, btnRefuse });
            Controls.Add(lstRequests);
            Controls.Add(bar);
            NotifyMessageBox.Instance.AddQueue += NotifyMessageBox_Changed;
            NotifyMessageBox.Instance.RemoveQueue += NotifyMessageBox_Changed;
            LoadRequests();
        }

        private void NotifyMessageBox_Changed(INotifiable item)
        {
            if (IsHandleCreated && item is IRequestMessage)
            {
                BeginInvoke(new MethodInvoker(LoadRequests));
            }
        }

        private void LoadRequests()
        {
            lstRequests.Items.Clear();
            foreach (IRequestMessage request in NotifyMessageBox.Instance.OfType<IRequestMessage>().ToArray())
            {
                SubscribeMessage subscribe = request as SubscribeMessage;
                string reason = subscribe == null || subscribe.Presence == null ? request.Reason : subscribe.Presence.Status;
                lstRequests.Items.Add(new ListItem(request, request.Title + (string.IsNullOrEmpty(reason) ? string.Empty : "：" + reason)));
            }
        }

        private void Treat(bool approve)
        {
            ListItem item = lstRequests.SelectedItem as ListItem;
            if (item == null)
            {
                return;
            }
            IRequestMessage request = (IRequestMessage)item.Value;
            if (request is SubscribeMessage)
            {
                if (approve)
                {
                    ManagerFacade.FriendManager.ApproveSubReqAndAddFriend(request.SenderJid, request.SenderName, null, null);
                }
                else
                {
                    ManagerFacade.SessionManager.XmppConnection.Send(new Presence { To = request.SenderJid, Type = PresenceType.unsubscribed });
                }
            }
            NotifyMessageBox.Instance.Remove(request);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                NotifyMessageBox.Instance.AddQueue -= NotifyMessageBox_Changed;
                NotifyMessageBox.Instance.RemoveQueue -= NotifyMessageBox_Changed;
            }
            base.Dispose(disposing);
        }
    }
}
