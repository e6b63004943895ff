/*
 * Declares TransferStationHander, a callback carrying the CallObject selected for transfer.
 */
namespace AlvaLix.ControlLib.Tools.VOIP
{
    public delegate void TransferStationHander(CallObject callObject);
}
