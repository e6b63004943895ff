/*
 * Event data carrying the chatter whose properties changed. The constructor sets it, and the
 * property can replace it.
 */
using System;
using AlvaLix.Entities;

namespace AlvaLix.Services.Impl
{
    /// <summary>
    /// 好友属性事件参数
    /// </summary>
    public class ChatterChangedEventArgs : EventArgs
    {
        private IChatter chatter;
        public IChatter Chatter
        {
            get { return this.chatter; }
            set { this.chatter = value; }
        }

        public ChatterChangedEventArgs(IChatter chatter)
        {
            this.chatter = chatter;
        }
    }
}
