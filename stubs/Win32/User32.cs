// Stands in for the user32 calls the program makes, which Mono lacks. GetLastInputInfo: the tick count of the last
// keyboard or mouse message that reached this program's windows, seen by a message filter on the WinForms message
// loop. ShowWindow, ReleaseCapture and SendMessage(WM_SYSCOMMAND, SC_MOVE + HTCAPTION): done on the WinForms
// controls behind the handles (the move follows the mouse until its left button is released). GetKeyboardState: the
// toggle bit of the lock keys (Control.IsKeyLocked); no key reads as pressed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Win32
{
    public static class User32
    {
        public struct LASTINPUTINFO
        {
            public int cbSize;
            public uint dwTime;
        }

        private static uint lastInput = unchecked((uint)Environment.TickCount);

        private class InputFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // WM_KEYFIRST..WM_KEYLAST, WM_MOUSEFIRST..WM_MOUSELAST
                if (m.Msg >= 0x100 && m.Msg <= 0x109 || m.Msg >= 0x200 && m.Msg <= 0x20E)
                {
                    lastInput = unchecked((uint)Environment.TickCount);
                }
                return false;
            }
        }

        static User32()
        {
            Application.AddMessageFilter(new InputFilter());
        }

        public static bool GetLastInputInfo(ref LASTINPUTINFO plii)
        {
            plii.dwTime = lastInput;
            return true;
        }

        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null) return false;
            bool wasVisible = control.Visible;
            control.Visible = nCmdShow != 0;
            return wasVisible;
        }

        public static int GetKeyboardState(byte[] pbKeyState)
        {
            foreach (Keys key in new[] { Keys.CapsLock, Keys.NumLock, Keys.Scroll })
            {
                pbKeyState[(int)key] = (byte)(Control.IsKeyLocked(key) ? 1 : 0);
            }
            return 1;
        }

        public static bool ReleaseCapture()
        {
            return true;
        }

        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null || msg != 0x0112 || wParam != 0xF012) return 0;
            Form form = control.FindForm() ?? control as Form;
            if (form == null) return 0;
            Point start = Control.MousePosition, origin = form.Location;
            Timer timer = new Timer { Interval = 15 };
            timer.Tick += delegate
            {
                if ((Control.MouseButtons & MouseButtons.Left) == 0)
                {
                    timer.Dispose();
                    return;
                }
                Point now = Control.MousePosition;
                form.Location = new Point(origin.X + now.X - start.X, origin.Y + now.Y - start.Y);
            };
            timer.Start();
            return 0;
        }
    }
}
