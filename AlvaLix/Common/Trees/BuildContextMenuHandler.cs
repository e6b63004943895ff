/*
 * Callback receiving the selected TreeNode when a context menu is to be built.
 */
using System.Windows.Forms;
namespace AlvaLix.Common.Trees
{
    public delegate void BuildContextMenuHandler(TreeNode selectedNode);
}
