/*
 * Callback given the new PanelType and whether a mouse click caused the change.
 */
using AlvaLix.Enums;

namespace AlvaLix.States
{
    public delegate void CurrentPanelChangeDelegate(PanelType currentPanelType, bool isMouseClick);
}
