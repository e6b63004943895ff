/*
 * Lets a tree node supply its own context menu items and entity.
 */
using System;
using System.Windows.Forms;

namespace AlvaLix.Common.Nodes
{
    public interface IBindContextMenuNode
    {
        ToolStripItem[] GetMenuItems();

        Object Entity { get; }
    }
}
