/*
 * Base for tab pages in a department chat window; it only keeps the department given to its
 * constructor, for subclasses to read.
 */
using System.ComponentModel;
using AlvaLix.Entities;

namespace AlvaLix.Tools.IM.Control.Group
{
    /// <summary>
    /// 部门聊天窗体中的Tab页
    /// </summary>
    [ToolboxItem(false)]
    public class DepartmentPageBase : TabPageBase
    {
        protected IDepartment department;

        public DepartmentPageBase()
        {
        }

        public DepartmentPageBase(IDepartment department)
        {
            this.department = department;
        }
    }
}
