/*
 * Marks the item's contact object as a frequent contact, unless the frequent list already holds
 * it.
 */
using System;
using System.Linq;
using AlvaLix.Entities;
using AlvaLix.Services.Log;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 设为常用联系人
    /// </summary>
    public class FrequentContactMenuItem : BaseMenuItem
    {
        public FrequentContactMenuItem(string label)
            : base(label)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            IContactObject co = this.ContactObject;
            // The check runs again on click because the list may have changed since the item was
            // enabled.
            if (co != null && !IsFrequent(co))
            {
                LogManagerFacade.FrequentContactManager.Make(co);
            }
        }

        /// <summary>
        /// 已是常用联系人的不能再设
        /// </summary>
        protected override bool IsEnabled(bool enabled)
        {
            IContactObject co = this.ContactObject;
            return co != null && !IsFrequent(co);
        }

        private static bool IsFrequent(IContactObject co)
        {
            // On interface types, == compares references, so only the same object instance counts
            // as already frequent.
            return LogManagerFacade.FrequentContactManager.FrequentContactList.Any(fc => fc.ContactObject == co);
        }
    }
}
