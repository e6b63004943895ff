/*
 * Context menu strip adding no behaviour; both constructors only forward to ContextMenuStrip's.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace AlvaLix.BusinessControl
{
    public class PluginContextMenuStrip : ContextMenuStrip
    {
        public PluginContextMenuStrip() : base()
        {
        }

        public PluginContextMenuStrip(IContainer container) : base(container)
        {
        }
    }
}
