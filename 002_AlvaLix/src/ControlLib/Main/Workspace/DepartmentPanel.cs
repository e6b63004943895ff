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

    /// <summary>
    /// 外部联系人面板：私人联系人在上，公共联系人在下
    /// </summary>
    public class PrivateContactPanel : TreeViewPanel<AlvaLix.ControlLib.Common.Trees.PrivateContactTreeView>
    {
    }

    public class PublicContactPanel : TreeViewPanel<AlvaLix.ControlLib.Common.Trees.PublicContactTreeView>
    {
    }

    /// <summary>
    /// 往来单位面板
    /// </summary>
    public class CompanyPanel : TreeViewPanel<AlvaLix.ControlLib.Common.Trees.CompanyTreeView>
    {
    }
}
