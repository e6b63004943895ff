// Stands in for the user32 call GetLastInputInfo, which Mono lacks: the tick count of the last keyboard or mouse
// message that reached this program's windows, seen by a message filter on the WinForms message loop.
using System;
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
    }
}
