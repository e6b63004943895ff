/*
 * Declares HotkeyEventHandler, called with the ID of the hotkey that fired.
 */
namespace AlvaLix.SystemHotKey
{
    public delegate void HotkeyEventHandler(int HotKeyID);
}
