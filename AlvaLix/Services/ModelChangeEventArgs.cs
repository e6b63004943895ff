/*
 * Event arguments carrying one changed entity as a plain object, set in the constructor and
 * read-only afterwards.
 */
using System;

namespace AlvaLix.Services
{
    /// <summary>
    /// 标准事件参数
    /// </summary>
    public class ModelChangeEventArgs : EventArgs
    {
        private object entity;

        public ModelChangeEventArgs(object entity)
        {
            this.entity = entity;
        }

        public object Entity
        {
            get { return this.entity; }
        }

    }
}
