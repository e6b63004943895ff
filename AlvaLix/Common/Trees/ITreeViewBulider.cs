/*
 * One-method contract for anything that builds a tree on demand.
 */
namespace AlvaLix.Common.Trees
{
    public interface ITreeViewBulider
    {
        void BuildTree();
    }
}
