/*
 * Callback given a key press as a DTMF tone string.
 */
namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void KeyBoardEventHandler(string dtmf);
}
