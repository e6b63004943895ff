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
}
