using System;
using System.Diagnostics;
using AlvaLix.Setting;

namespace AlvaLix.Login
{
    public static class LoginCheck
    {
        /// <summary>
        /// True only when another process of this executable has the PID and start time that
        /// LogInfo saved for this user, so a reused PID does not match.
        /// </summary>
        public static bool Check(string userName)
        {
            UserBaseSetting setting = UserBaseSetting.GetInstance(userName);
            DateTime oldStartTime = setting.LastStartTime;
            int pid = setting.LastLoginPID;
            Process currProcess = System.Diagnostics.Process.GetCurrentProcess();
            string processName = currProcess.ProcessName;
            Process[] processs = Process.GetProcessesByName(processName);
            foreach (Process p in processs)
            {
                // The format round-trip drops fractions of a second, matching how LogInfo stores
                // them.
                DateTime start = Convert.ToDateTime(p.StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
                if (p.Id != currProcess.Id && p.Id == pid && start == oldStartTime)
                {
                    return true;
                }
            }
            return false;
        }
        public static void LogInfo(string userName)
        {
            UserBaseSetting setting = UserBaseSetting.GetInstance(userName);
            Process currProcess = System.Diagnostics.Process.GetCurrentProcess();
            setting.LastStartTime = Convert.ToDateTime(currProcess.StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
            setting.LastLoginPID = currProcess.Id;
        }
    }
}
