/*
 * Base for settings pages. Every assignment to IsChanged stores the flag and raises OnPageChanged
 * with the new value, even when the value is unchanged. Excute is the save hook, and here it
 * succeeds with nothing to do.
 */
using System;
using System.Windows.Forms;

namespace AlvaLix.Common.Pages
{
    /// <summary>
    /// 设置面板基类：IsChanged 改变时通知所在容器
    /// </summary>
    public class PageControlBase : UserControl, IPageExecute
    {
        private bool isChanged;

        public event EventHandler<PageChangedEventArgs> OnPageChanged;

        public bool IsChanged
        {
            get { return isChanged; }
            set
            {
                isChanged = value;
                if (OnPageChanged != null)
                {
                    OnPageChanged(this, new PageChangedEventArgs(value));
                }
            }
        }

        public virtual bool Excute(ref string errorMsg)
        {
            return true;
        }
    }
}
