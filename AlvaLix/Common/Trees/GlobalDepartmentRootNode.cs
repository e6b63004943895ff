/*
 * Holds one static, shared DepartmentRootNode reference for the whole program.
 */
using AlvaLix.ControlLib.Common.Trees.Nodes;

namespace AlvaLix.Common.Trees
{
    public class GlobalDepartmentRootNode
    {
        public static DepartmentRootNode rootNode;
    }
}
