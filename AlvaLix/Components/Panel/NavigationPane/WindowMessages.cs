/*
 * Windows message codes for app activation and left, right and middle presses, client and
 * non-client.
 */
namespace AlvaLix.Components.Panel.NavigationPane
{
    internal enum WindowMessages
    {
        WM_ACTIVATEAPP = 0x001C,
        WM_LBUTTONDOWN = 513,
        WM_RBUTTONDOWN = 516,
        WM_MBUTTONDOWN = 519,
        WM_NCLBUTTONDOWN = 161,
        WM_NCRBUTTONDOWN = 164,
        WM_NCMBUTTONDOWN = 167
    }
}
