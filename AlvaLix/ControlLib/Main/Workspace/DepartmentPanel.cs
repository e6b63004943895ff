using AlvaLix.Common.Trees;
using AlvaLix.ControlLib.Common.Trees;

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
    /// 常用联系人面板
    /// </summary>
    public class FrequentContactPanel : TreeViewPanel<FrequentContactTreeView>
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
    /// 好友面板
    /// </summary>
    public class FriendPanel : TreeViewPanel<FriendTreeView>
    {
    }

    /// <summary>
    /// 本部门面板：双击部门打开部门聊天
    /// </summary>
    public class DepartGroupPanel : TreeViewPanel<DepartGroupTreeView>
    {
    }

    /// <summary>
    /// 往来单位面板
    /// </summary>
    public class CompanyPanel : TreeViewPanel<AlvaLix.ControlLib.Common.Trees.CompanyTreeView>
    {
    }
}
