namespace AlvaLix.Common
{
    /// <summary>
    /// Windows消息号
    /// </summary>
    public enum WinMessage
    {
        WM_MOUSEWHEEL = 0x020A
    }
}
