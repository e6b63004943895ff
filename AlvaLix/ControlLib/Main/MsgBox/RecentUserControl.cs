using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Tools;
using AlvaLix.Tools.IM;

namespace AlvaLix.ControlLib.Main.MsgBox
{
    /// <summary>
    /// 最近消息：有未读消息的会话，双击打开会话窗口
    /// </summary>
    public class RecentUserControl : MsgBoxUserCtrlBase
    {
        private readonly ListBox lstQueues = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public RecentUserControl()
        {
            Controls.Add(lstQueues);
            lstQueues.DoubleClick += delegate { Open(); };
            UnreadMessageQueue.All.ListChanged += All_ListChanged;
            LoadQueues();
        }

        private void All_ListChanged(object sender, ListChangedEventArgs<UnreadMessageQueue> e)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(LoadQueues));
            }
        }

        private void LoadQueues()
        {
            lstQueues.Items.Clear();
            foreach (UnreadMessageQueue queue in UnreadMessageQueue.All.ToArray())
            {
                lstQueues.Items.Add(new ListItem(queue, queue.GetNotifyTitle()));
            }
        }

        private void Open()
        {
            ListItem item = lstQueues.SelectedItem as ListItem;
            if (item == null)
            {
                return;
            }
            Open((UnreadMessageQueue)item.Value);
        }

        /// <summary>
        /// 打开未读消息所属会话的窗口
        /// </summary>
        public static void Open(UnreadMessageQueue queue)
        {
            object session = queue.ChatSession;
            if (session is IChatter)
            {
                ContactTools.ChatWith((IChatter)session);
            }
            else if (session is IDepartment)
            {
                SingletonFormManager<DepartmentChatForm>.Show((IDepartment)session);
            }
            else if (session is IWorkGroup)
            {
                SingletonFormManager<WGChatForm>.Show((IWorkGroup)session);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnreadMessageQueue.All.ListChanged -= All_ListChanged;
            }
            base.Dispose(disposing);
        }
    }
}
