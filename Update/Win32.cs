/*
 * Puts every user32 and gdi32 call behind IsWindows, so the skinned forms can call them on any
 * platform. Off Windows, the style and region calls return 0 without doing anything. PostMessage
 * then only handles WM_SYSCOMMAND, turning SC_MINIMIZE and SC_MAXIMIZE into the form's
 * WindowState. LOWORD and HIWORD split packed 32-bit message parameters into signed 16-bit halves.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Update
{
    /// <summary>
    /// Window calls of the skinned forms. On Windows they go to user32/gdi32; elsewhere (Mono has no user32)
    /// the window style and region calls do nothing and PostMessage's SC_* commands set the form's WindowState.
    /// </summary>
    internal static class Win32
    {
        public const int GWL_STYLE = -16;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MINIMIZE = 0xF020;
        public const int SC_MAXIMIZE = 0xF030;
        public const int SC_RESTORE = 0xF120;

        /// <summary>
        /// This is read once, when the type initializes. Win32NT covers NT-based Windows; Mono on
        /// other systems reports a different platform, so every wrapper takes its fallback branch.
        /// </summary>
        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int NativeGetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int NativeSetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        [DllImport("gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern int NativeCreateRoundRectRgn(int x1, int y1, int x2, int y2, int w, int h);
        [DllImport("user32.dll", EntryPoint = "SetWindowRgn")]
        private static extern int NativeSetWindowRgn(IntPtr hWnd, int hRgn, bool bRedraw);
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool NativePostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        public static int GetWindowLong(IntPtr hWnd, int nIndex)
        {
            return IsWindows ? NativeGetWindowLong(hWnd, nIndex) : 0;
        }

        public static int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong)
        {
            return IsWindows ? NativeSetWindowLong(hWnd, nIndex, dwNewLong) : 0;
        }

        public static int CreateRoundRectRgn(int x1, int y1, int x2, int y2, int w, int h)
        {
            // The region handle travels as an int; 0 is what the fallback returns, and it is also
            // what SetWindowRgn receives off Windows.
            return IsWindows ? NativeCreateRoundRectRgn(x1, y1, x2, y2, w, h) : 0;
        }

        public static int SetWindowRgn(IntPtr hWnd, int hRgn, bool bRedraw)
        {
            return IsWindows ? NativeSetWindowRgn(hWnd, hRgn, bRedraw) : 0;
        }

        public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            if (IsWindows)
            {
                return NativePostMessage(hWnd, msg, wParam, lParam);
            }
            // Control.FromHandle gives null for a handle that belongs to no control of this
            // process, and such a call then returns false.
            Form form = Control.FromHandle(hWnd) as Form;
            if (form == null || msg != WM_SYSCOMMAND)
            {
                return false;
            }
            // BeginInvoke queues the change on the form's thread, so, as with a posted message,
            // the call returns before the state changes. Any wParam other than minimize or
            // maximize, SC_RESTORE included, gives Normal.
            form.BeginInvoke((MethodInvoker)(() => form.WindowState = wParam == SC_MINIMIZE ? FormWindowState.Minimized
                : wParam == SC_MAXIMIZE ? FormWindowState.Maximized : FormWindowState.Normal));
            return true;
        }

        public static int LOWORD(int value)
        {
            // The cast to short sign-extends the low half, so 0x0000FFFF gives -1. This keeps
            // negative screen coordinates packed into lParam, as in WM_NCHITTEST.
            return (short)(value & 0xFFFF);
        }

        public static int HIWORD(int value)
        {
            // The arithmetic shift and mask isolate the high half before the sign extension, so
            // 0xFFFE0010 gives -2.
            return (short)((value >> 16) & 0xFFFF);
        }
    }
}
