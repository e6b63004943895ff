/*
 * Holds string constants shared by the tree node classes here.
 */
namespace AlvaLix.Common.Nodes
{
    public static class TreeConst
    {
        /// <summary>
        /// 结点名称与附加说明之间的分隔符，分隔符及其后的文字显示为灰色
        /// </summary>
        public const string NODE_TEXT_SPLITER = "  ";
    }
}
