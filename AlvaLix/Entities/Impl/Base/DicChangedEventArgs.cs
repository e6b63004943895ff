/*
 * Event data for a change in a keyed collection: the kind of change as a ListChangedType, the key
 * and the value. All three are set once in the constructor and then exposed only through read-only
 * properties, so handlers cannot alter what other handlers see.
 */
using System;
using System.ComponentModel;

namespace AlvaLix.Entities.Impl.Base
{
    public class DicChangedEventArgs<TKey, TValue> : EventArgs
    {
        private TKey key;
        private TValue val;
        private ListChangedType changedType;
        public TKey Key
        {
            get { return key; }
        }

        public DicChangedEventArgs(ListChangedType changedType, TKey key, TValue obj)
        {
            this.changedType = changedType;
            this.key = key;
            this.val = obj;
        }

        public ListChangedType ChangedType
        {
            get { return changedType; }
        }

        public TValue Value
        {
            get { return val; }
        }
    }
}
