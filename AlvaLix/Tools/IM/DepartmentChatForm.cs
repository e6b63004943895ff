/*
 * Chat window for a department. The side panel is a 200-wide DepartmentManagerContainer for that
 * department, and ShowHistory opens the department's chat history tab through the tab manager.
 */
using AlvaLix.Entities;
using AlvaLix.Tools.IM.Control.Group;

namespace AlvaLix.Tools.IM
{
    /// <summary>
    /// 本部门聊天窗体：右侧是部门成员，可打开聊天记录页
    /// </summary>
    public class DepartmentChatForm : ChatFormBase
    {
        private readonly IDepartment department;

        public DepartmentChatForm(IDepartment department)
            : base(department, ChatScene.DepartmentGroup, new DepartmentManagerContainer { Department = department, Width = 200, IsAdjustParentWidth = true })
        {
            this.department = department;
        }

        public override void ShowHistory()
        {
            tabManager.ShowTab<DepartmentChatHistoryTabPage>(department);
        }
    }
}
