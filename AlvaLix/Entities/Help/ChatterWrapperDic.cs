/*
 * Dictionary of chatter wrappers that, on Remove and Clear, first takes each wrapper out of its
 * chatter's Wrappers list, so the chatter no longer references a wrapper the dictionary dropped.
 */
using AlvaLix.Entities.Impl.Base;
using System.Collections.Generic;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Help
{

    public class ChatterWrapperDic<TKey, TValue> : InstanceDic<TKey, TValue> where TValue : IChatterWrapper
    {
        

        public new bool Remove(TKey key)
        {
            // Detach before removing; a missing key detaches nothing and Remove returns false.
            TValue value;
            if (this.TryGetValue(key, out value))
            {
                this.ReleaseChatter(value);
            }
            return base.Remove(key);
        }

        private void ReleaseChatter(IChatterWrapper wrapper)
        {
            // A wrapper with no chatter, or not in that chatter's list, is left alone.
            if (wrapper.Chatter != null && wrapper.Chatter.Wrappers.Contains(wrapper))
            {
                wrapper.Chatter.Wrappers.Remove(wrapper);
            }
        }

        public new void Clear()
        {
            
            
                // Wrappers are released before base.Clear runs, because afterwards there are no
                // values left to walk.
                foreach (TValue item in this.Values)
                {
                    ReleaseChatter(item);
                }
            
            base.Clear();
        }
    }
}
