/*
 * Declares KeyBoardExControlHandler, a callback receiving PhoneKeyBoardEventArgs from a keyboard
 * control.
 */
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void KeyBoardExControlHandler(PhoneKeyBoardEventArgs args);
}
