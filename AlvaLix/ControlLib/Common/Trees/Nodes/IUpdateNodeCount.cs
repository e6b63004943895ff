/*
 * A tree node that can refresh its own text on request.
 */
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
    public interface IUpdateNodeCount
    {
        void UpdateText();
    }
}
