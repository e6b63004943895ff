/*
 * Callback that hands over a registration string as regStr.
 */
namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void SetRegisterStrDelegate(string regStr);
}
