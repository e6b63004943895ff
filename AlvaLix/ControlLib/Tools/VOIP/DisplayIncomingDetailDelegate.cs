/*
 * Parameterless callback asking for incoming call details to be displayed.
 */
namespace AlvaLix.ControlLib.Tools.VOIP
{
    public delegate void DisplayIncomingDetailDelegate();
}
