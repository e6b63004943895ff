using System;
using System.Diagnostics;
using AlvaLix.Setting;

namespace AlvaLix.Login
{
    public static class LoginCheck
    {
        /// <summary>
        /// True only when another process has the PID and start time that
        /// LogInfo saved for this user, so a reused PID does not match.
        /// </summary>
        public static bool Check(string userName)
        {
            UserBaseSetting setting = UserBaseSetting.GetInstance(userName);
            DateTime oldStartTime = setting.LastStartTime;
            int pid = setting.LastLoginPID;
            Process currProcess = System.Diagnostics.Process.GetCurrentProcess();
            // All processes are searched: under Mono another instance is named after the runtime,
            // not after this executable.
            Process[] processs = Process.GetProcesses();
            foreach (Process p in processs)
            {
                // The format round-trip drops fractions of a second, matching how LogInfo stores
                // them.
                if (p.Id != currProcess.Id && p.Id == pid
                    && Convert.ToDateTime(p.StartTime.ToString("yyyy-MM-dd HH:mm:ss")) == oldStartTime)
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
