/*
 * Callback told which PanelType became current after a panel switch.
 */
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Main.Workspace
{
    public delegate void PanelChanged(PanelType currentPanel);
}
