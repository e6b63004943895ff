/*
 * List that raises ListChanged after Add and Remove, and on request through ResetItem; Clear and
 * the other List members are not hidden and raise nothing. Calls made through a List<T> reference
 * bypass these hiding methods.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Contact;
using System.ComponentModel;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Impl.Base
{
    /// <summary>
    /// 监控子对象添加与移除的集合
    /// 当您调用Add或Remove方法时会引发ListChanged事件！
    /// Clear不会引发事件！
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ListEx<T> : List<T>
    {
        public event LisChangedEventHandler<T> ListChanged;

        public new void Add(T item)
        {
            base.Add(item);
            //通知订阅者，内容发生改变
            if (ListChanged != null)
            {
                ListChanged(this, new ListChangedEventArgs<T>(System.ComponentModel.ListChangedType.ItemAdded, item));
            }
        }

        public new void Remove(T item)
        {
            // The bool from base.Remove is not used, so ItemDeleted fires even when the item was
            // not in the list.
            base.Remove(item);
            //通知订阅者，内容发生改变
			if (ListChanged != null)
			{
				ListChanged(this, new ListChangedEventArgs<T>(System.ComponentModel.ListChangedType.ItemDeleted, item));
			}
        }

        public void ResetItem(T item)
        {
            if (ListChanged != null)
            {
                // Leaves the list unchanged and only raises ItemChanged for item.
                ListChanged(this, new ListChangedEventArgs<T>(System.ComponentModel.ListChangedType.ItemChanged, item));
            }
        }
    }
}
