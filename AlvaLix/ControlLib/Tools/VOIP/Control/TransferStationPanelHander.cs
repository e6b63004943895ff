/*
 * Callback passing the IContact chosen at the transfer station panel.
 */
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void TransferStationPanelHander(IContact contact);
}
