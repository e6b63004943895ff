using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 聊天群工作组聊天未读消息队列
    /// </summary>
    public class WorkGroupUnreadMessageQueue : UnreadMessageQueue
    {
        private IWorkGroup workGroup;

        /// <summary>
        /// 取得工作组
        /// </summary>
        public IWorkGroup WorkGroup
        {
            get { return workGroup; }
        }

        /// <summary>
        /// 初始化消息队列
        /// </summary>
        /// <param name="workGroup">工作组对象</param>
        public WorkGroupUnreadMessageQueue(IWorkGroup workGroup)
            : base(workGroup.Jid.Bare)
        {
            this.workGroup = workGroup;
        }
        /// <summary>
        /// 消息队列中未读消息所属聊天对象
        /// </summary>
        public override  Tools.IM.IChatSession ChatSession
        {
            get 
            {
                return workGroup;
            }
        }


        public override string GetNotifyTitle()
        {
            // Example: a group named "Dev" holding 3 unread messages gives "Dev(3)".
            return workGroup.Name + "(" + this.MessageCount + ")";
        }
    }
}
