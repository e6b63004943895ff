/*
 * Shows pop-up notices for three events: a received electronic bulletin, joining a work group, and
 * a change in the unread-message queue. The constructor subscribes one handler to each source, and
 * Dispose detaches all three, so until Dispose runs those sources hold a reference to this
 * instance. Each handler first moves itself onto the thread that owns the stored form. It then
 * builds a new NotiFerForm for that event with a title, text and one of two shared static icons.
 */
using System;
using System.Windows.Forms;
using AlvaLix.Services;
using AlvaLix.Services.Communication;
using AlvaLix.ControlLib.Tools;
using AlvaLix.Resource.Properties;
using AlvaLix.WinFormControl;
using AlvaLix.Entities.Tools.BBS;
using AlvaLix.Entities;
namespace AlvaLix.ControlLib.Main
{
    /// <summary>
    /// 右下角消息动画管理器
    /// </summary>
    public class NotifierManager : IDisposable
    {

        #region 公共成员

        /// <summary>
        /// Handlers check InvokeRequired on this form, so it has to be set while the handlers are
        /// subscribed; Dispose clears it only after detaching them.
        /// </summary>
        public Form form;

        #endregion

        #region 构造函数
        public NotifierManager(Form form)
        {
            this.form = form;
            //电子公告
            ContactToolsFacade.BBSManager.OnReceviedElectronalert += new EventHandler(OnReceviedElectronalert);

            //工作组提示
            ManagerFacade.WorkGroupManager.OnJoinedWorkGroup += new EventHandler(OnJoinedWorkGroup);

            //未读消息
            UnreadMessageQueue.All.ListChanged += OnUnreadMessage;
        }
        
        #endregion

        #region 方法

        /// <summary>
        /// 成为工作组成员
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnJoinedWorkGroup(object sender, EventArgs e)
        {
            if (form.InvokeRequired)
            {
                // Invoke blocks the raising thread until the notice has been shown on the form's
                // thread; the return stops the body from running a second time on the original
                // thread.
                form.Invoke(new EventHandler(OnJoinedWorkGroup), sender, e);
                return;
            }
            // The sender is the joined group itself, and its Name goes into the notice text.
            IWorkGroup workGroup = sender as IWorkGroup;
            NotiFerForm notifier = new NotiFerForm();
            notifier.Show("工作组消息", string.Format("您加入了【{0}】工作组", workGroup.Name), imageGroup);
           
        }


        private void OnReceviedElectronalert(object sender, EventArgs e)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new EventHandler(OnReceviedElectronalert), sender, e);
                return;
            }

            IElectronalert alert = sender as IElectronalert;

            NotiFerForm notifier = new NotiFerForm();
            // Clicking the content title goes through BBSForm.Instance, which shows the shared
            // bulletin window or re-creates it if it was closed.
            notifier.OnContentTitleClicked += (a, b) => BBSForm.Instance.Show();
            notifier.Show("电子公告", alert.Title, imagBBS);
        }

        /// <summary>
        /// 会话有了新的未读消息：提示发送方和条数，单击打开会话窗口
        /// </summary>
        private void OnUnreadMessage(object sender, Entities.Impl.Base.ListChangedEventArgs<UnreadMessageQueue> e)
        {
            if (form.InvokeRequired)
            {
                // Unlike the other two handlers, this uses BeginInvoke, which queues the call and
                // returns at once, so the list change that raised the event does not wait on the
                // form's thread.
                form.BeginInvoke(new Entities.Impl.Base.LisChangedEventHandler<UnreadMessageQueue>(OnUnreadMessage), sender, e);
                return;
            }
            // Deletions produce no notice, and neither does a change whose item has a MessageCount
            // of 0.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted || e.Item.MessageCount == 0)
            {
                return;
            }
            NotiFerForm notifier = new NotiFerForm();
            notifier.OnContentTitleClicked += (a, b) => MsgBox.RecentUserControl.Open(e.Item);
            // Message notices reuse the group icon; the text comes from the queue entry's
            // GetNotifyTitle.
            notifier.Show(Resources.Title20, e.Item.GetNotifyTitle(), imageGroup);
        }

        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            // Removing a newly built delegate still works because delegates compare equal by
            // target and method, so this detaches the handler added in the constructor.
            ContactToolsFacade.BBSManager.OnReceviedElectronalert -= new EventHandler(OnReceviedElectronalert);
            ManagerFacade.WorkGroupManager.OnJoinedWorkGroup -= new EventHandler(OnJoinedWorkGroup);
            UnreadMessageQueue.All.ListChanged -= OnUnreadMessage;
            form = null;

            // The images are static, shared by every instance and by notices still on screen,
            // so neither is disposed here.
        }

        #endregion

        #region----------静态成员-------------------
        private static System.Drawing.Image imagBBS = Resources.message_bbs_min;
        private static System.Drawing.Image imageGroup = Resources.message_group_min;

        #endregion

    }
}
