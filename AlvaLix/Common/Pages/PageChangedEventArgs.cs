/*
 * Event data carrying a single flag, fixed in the constructor and read-only afterwards, saying
 * whether a page changed.
 */
using System;

namespace AlvaLix.Common.Pages
{
    public class PageChangedEventArgs : EventArgs
    {
        private bool isChanged;
        public bool IsChanged
        {
            get { return this.isChanged; }
        }

        public PageChangedEventArgs(bool isChanged)
        {
            this.isChanged = isChanged;
        }
    }
}
