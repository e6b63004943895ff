/*
 * Dictionary that raises DicChanged after Add, Remove and Clear, and on demand through ResetItem,
 * so subscribers can track its contents. These members hide Dictionary's rather than override
 * them, so calls made through a Dictionary or interface reference change the contents without any
 * event.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Contact;
using System.ComponentModel;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Impl.Base
{
    public class InstanceDic<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public event DicChangedEventHandler<TKey, TValue> DicChanged;

        public new void Add(TKey key, TValue value)
        {
            // The plain Add always notifies; pass false to the three-argument overload to fill the
            // dictionary silently.
            Add(key, value, true);
        }

        public void Add(TKey key, TValue value, bool raiseEvent)
        {
            base.Add(key, value);
            //通知订阅者，内容发生改变
            if (raiseEvent && DicChanged != null)
            {
                DicChanged(this, new DicChangedEventArgs<TKey , TValue>(System.ComponentModel.ListChangedType.ItemAdded, key, value));
            }
        }

        public new bool Remove(TKey key)
        {
            // Read first so the event can carry the removed value; a missing key throws
            // KeyNotFoundException here before anything changes.
            TValue value = base[key];
            bool result = base.Remove(key);
            if (DicChanged != null)
            {
                DicChanged(this, new DicChangedEventArgs<TKey, TValue>(System.ComponentModel.ListChangedType.ItemDeleted, key, value));
            }
            return result;
        }

        public new void Clear()
        {
            base.Clear();
            //通知订阅者，内容发生改变
            if (DicChanged != null)
            {
                // Reset carries a default key and value because many items went at once.
                DicChanged(this, new DicChangedEventArgs<TKey, TValue>(System.ComponentModel.ListChangedType.Reset, default(TKey), default(TValue)));
            }
        }

        public void ResetItem(TKey key, TValue value)
        {
            // Changes nothing; it only tells subscribers that the item under key was updated.
            if (DicChanged != null)
            {
                DicChanged(this, new DicChangedEventArgs<TKey, TValue>(System.ComponentModel.ListChangedType.ItemChanged, key, value));
            }
        }
    }
}
