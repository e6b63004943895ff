/*
 * Callback passing the IContact chosen from a transfer station item.
 */
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void TransferStationItemHander(IContact contact);
}
