namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
    /// <summary>
    /// 标记固定结点：不可折叠，也不切换展开/折叠图标
    /// </summary>
    public interface IFixedNode
    {
    }
}
