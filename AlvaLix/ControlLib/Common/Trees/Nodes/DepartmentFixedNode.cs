/*
 * Department tree node marked with IFixedNode, otherwise behaving as its DepartmentNode base.
 */
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Common.Nodes;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
	public class DepartmentFixedNode : DepartmentNode, IFixedNode
	{
		public DepartmentFixedNode(IDepartment department)
            : base(department)
		{
		}
	}
}
