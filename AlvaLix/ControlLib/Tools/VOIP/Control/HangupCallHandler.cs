/*
 * Parameterless callback raised to hang up a call.
 */
namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void HangupCallHandler();
}
