/*
 * Base for tab pages in a work group chat window; it only stores the work group given to its
 * constructor, for subclasses to use.
 */
using System.ComponentModel;
using AlvaLix.Entities;

namespace AlvaLix.Tools.IM.Control.Group
{
    /// <summary>
    /// 工作组聊天窗体中的Tab页
    /// </summary>
    [ToolboxItem(false)]
    public class WorkGroupPageBase : TabPageBase
    {
        protected IWorkGroup workGroup;

        public WorkGroupPageBase()
        {
        }

        public WorkGroupPageBase(IWorkGroup workGroup)
        {
            this.workGroup = workGroup;
        }
    }
}
