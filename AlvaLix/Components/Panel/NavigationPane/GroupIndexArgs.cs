using System.Windows.Forms;

namespace AlvaLix.Components.Panel.NavigationPane
{
    /// <summary>
    /// 在资源管理器中，当前文件夹已经展开时右键菜单显示类型
    /// </summary>
    public enum ContextMenuArrowStyle
    {
        /// <summary>
        /// 按2003箭头的方式显示
        /// </summary>
        Office2003,
        /// <summary>
        /// 按2007箭头的方式显示
        /// </summary>
        Office2007
    }

    /// <summary>
    /// 可见性类型
    /// </summary>
    internal enum VisibleType
    {
        /// <summary>
        /// Implicit values start at 0, so an unassigned field of this type reads as All.
        /// </summary>
        All,
        Visible,
        Unvisible
    }

    /// <summary>
    /// 鼠标交互类型
    /// </summary>
    internal enum MoveType
    {
        /// <summary>
        /// 上移
        /// </summary>
        MoveUp,
        /// <summary>
        /// 下移
        /// </summary>
        MoveDown
    }

    /// <summary>
    /// 绘制的状态
    /// </summary>
    internal enum PaintType
    {
        /// <summary>
        /// Normal is 0, the state of an unassigned field; member order sets the numbers.
        /// </summary>
        Normal,
        Selected,
        MouseOver,
        Pressed
    }
}
