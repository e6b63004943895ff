/*
 * Manages tab pages. The new() constraints let ShowTab construct a page of type T, and its
 * overloads bind the page to a department or work group. GetTab and CloseTab look pages up by type
 * or instance.
 */
namespace AlvaLix.Tools.IM.Tab
{
    public interface ITabManager
    {
        T ShowTab<T>()
            where T : class, ITabPage, new();

        T ShowTab<T>(Entities.IDepartment department)
            where T : Tools.IM.Control.Group.DepartmentPageBase, new();

        T ShowTab<T>(AlvaLix.Entities.IWorkGroup wg)
            where T : Tools.IM.Control.Group.WorkGroupPageBase, new();

        void ShowTab(ITabPage tabPage);

        T GetTab<T>()
            where T : ITabPage;

        void CloseTab<T>()
            where T : ITabPage;

        void CloseTab(ITabPage tabPage);
    }
}
