using AlvaLix.Common.Trees;

namespace AlvaLix.ControlLib.Main.Workspace
{
    /// <summary>
    /// 同事面板：组织结构树
    /// </summary>
    public class DepartmentPanel : TreeViewPanel<DepartmentStructTreeView>
    {
    }

    /// <summary>
    /// 最近联系人面板
    /// </summary>
    public class RecentContactPanel : TreeViewPanel<RecentContactTreeView>
    {
    }
}
