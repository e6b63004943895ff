/*
 * A panel that hosts a WorkGroupTreeView through the generic TreeViewPanel base and adds no
 * behaviour of its own.
 */
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Common.Trees;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Tools.History;
using AlvaLix.Entities.Tools;
using AlvaLix.Entities.Impl;

namespace AlvaLix.ControlLib.Main.Workspace
{
    public class WorkGroupPanel : TreeViewPanel<WorkGroupTreeView>
    {
        public WorkGroupPanel()
        {
        }
    }
}
