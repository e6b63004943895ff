/*
 * The clickable tab for a page: text, optional close button, and click and close events.
 */
using System;

namespace AlvaLix.Tools.IM.Tab
{
    public interface ITabPageIndexControl
    {
        string Text { get; set; }

        bool ShowCloseButton { get; set; }

        event EventHandler TabClick;

        event System.EventHandler Close;
    }
}
