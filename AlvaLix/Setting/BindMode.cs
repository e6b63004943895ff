/*
 * Two binding modes, with SwitchMode as the zero default.
 */
namespace AlvaLix.Setting
{
    public enum BindMode
    {
        SwitchMode=0,
        MettingMode=1,
    }
}
