/*
 * Measures user idle time in milliseconds as the system tick count minus the last-input tick that
 * the Win32 GetLastInputInfo call returns.
 */
using System;
using System.Runtime.InteropServices;
using static Win32.User32;

namespace AlvaLix.Main
{
    /// <summary>
    /// 自动判断登录状态
    /// </summary>
    public sealed class AutoSwitchStatusManager
    {
        #region ----------公有方法---------------

        /// <summary>
		/// 最后一次操作时间
		/// </summary>
		public static long GetLastInputTime() 
		{
			LASTINPUTINFO lastInput=new LASTINPUTINFO();
			lastInput.cbSize=Marshal.SizeOf(lastInput);
			// Returns 0 if the call fails; the unchecked uint subtraction stays correct when the
			// tick counter wraps, for example now 200 and last input 4294967000 give 496.
			if (!GetLastInputInfo(ref lastInput))
				return 0;
			else
			return unchecked((uint)Environment.TickCount - lastInput.dwTime);
		}

        #endregion
    }
}
