/*
 * Carries the online status before and after a change; both are set once in the constructor and
 * are read-only afterwards.
 */
using System;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 在线状态改变事件参数
    /// </summary>
    public class OnlineStatusEventArgs : EventArgs
    {
        public OnlineStatusEventArgs(OnlineStatus oldStatus, OnlineStatus newStatus)
        {
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }

        public OnlineStatus OldStatus { get; private set; }

        public OnlineStatus NewStatus { get; private set; }
    }
}
