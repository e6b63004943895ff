/*
 * Event data that carries the argument array of an invoked action, keeping the same array
 * reference that was passed in.
 */
using System;

namespace PluginImplUtil
{
    public class ActionEventArgs : EventArgs
    {
        private object[] args;

        /// <summary>
        /// 执行函数时的参数列表
        /// </summary>
        public object[] Args
        {
            get { return args; }
        }

        public ActionEventArgs(object[] args)
        {
            this.args = args;
        }
    }
}
