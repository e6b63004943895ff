/*
 * Callback receiving PhoneKeyBoardEventArgs from the manage keyboard control.
 */
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void ManageKeyBoardControlHandler(PhoneKeyBoardEventArgs args);
}
