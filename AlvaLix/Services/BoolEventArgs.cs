/*
 * Event arguments carrying a single boolean flag that is fixed at construction, since its setter
 * is private.
 */
using System;

namespace AlvaLix.Services
{
    /// <summary>
    /// 标准事件参数
    /// </summary>
    public class BoolEventArgs : EventArgs
    {
        public bool Flag { get; private set; }


        public BoolEventArgs(bool flag)
        {
            Flag = flag;
        }

    }
}
