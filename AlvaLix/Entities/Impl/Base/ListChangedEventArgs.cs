/*
 * Event data for ListEx.ListChanged, carrying the kind of change and the affected item, both fixed
 * at construction.
 */
using System;

namespace AlvaLix.Entities.Impl.Base
{
    /// <summary>
    /// 集合内容改变事件参数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ListChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// For ItemDeleted this is the item passed to Remove; for ItemChanged, the item given to
        /// ResetItem.
        /// </summary>
        private T item;
        private System.ComponentModel.ListChangedType listChangedType;

        public ListChangedEventArgs(System.ComponentModel.ListChangedType listChangedType, T item)
        {
            this.listChangedType = listChangedType;
            this.item = item;
        }

        /// <summary>
        /// 改变类型
        /// </summary>
        public System.ComponentModel.ListChangedType ListChangedType
        {
            get { return listChangedType; }
        }

        /// <summary>
        /// 发生改变的对象
        /// </summary>
        public T Item
        {
            get { return item; }
        }
    }
}
