/*
 * Callback receiving PhoneKeyBoardEventArgs from the main keyboard control.
 */
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void MainKeyBoardControlHandler(PhoneKeyBoardEventArgs args);
}
