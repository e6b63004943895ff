/*
 * A tab page's contract: its title, the index control acting as its tab, a settable owning
 * manager, its original size and its mask form containers.
 */
using System.Collections.Generic;
using System.Drawing;
using AlvaLix.ControlLib.Tools.IM.Control;

namespace AlvaLix.Tools.IM.Tab
{
    public interface ITabPage
    {
        string Title { get; }

        ITabPageIndexControl IndexControl { get; }

        ITabManager TabContainer { get; set; }

        Size OriginalSize { get; set; }

        List<MaskFormContainer> MaskFormContainerList { get; set; }
    }
}
