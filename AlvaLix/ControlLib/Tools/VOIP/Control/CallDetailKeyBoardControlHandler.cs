/*
 * Callback receiving PhoneKeyBoardEventArgs from the call detail keyboard control.
 */
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void CallDetailKeyBoardControlHandler(PhoneKeyBoardEventArgs args);
}
