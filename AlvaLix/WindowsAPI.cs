using System;
using Win32;

namespace AlvaLix
{
    /// <summary>
    /// The user32 calls the windows use: show a window without activating it, and drag a window by
    /// one of its controls (release the capture, then send the move system command).
    /// </summary>
    public static class WindowsAPI
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            return User32.ShowWindow(hWnd, nCmdShow);
        }

        public static bool ReleaseCapture()
        {
            return User32.ReleaseCapture();
        }

        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return User32.SendMessage(hWnd, msg, wParam, lParam);
        }
    }
}
