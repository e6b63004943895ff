/*
 * Keeps one process-wide clock estimate synced to the server. The static constructor seeds it from
 * the server time, a 100 ms timer adds 100 ms on each tick, and a 15-minute timer replaces it with
 * a fresh server reading. Both timer callbacks write under lockObj, and Now returns the latest
 * value. If the system manager is null when the type is first used, no timers start and Now stays
 * at the default DateTime.
 */
using System;
using System.Timers;
using AlvaLix.Services;

namespace AlvaLix.ControlLib.Main
{
    public class SystemTimer : IDisposable
    {
        #region ----------静态成员定义-------------

        private static Timer timer = null;
        /// <summary>
        /// 整点校准计时器
        /// </summary>
        private static Timer adjustTimer = null;

        /// <summary>
        /// 定义当前时间
        /// </summary>
        private static DateTime currentTime;
      
        /// <summary>
        /// 定义一个对象，用于锁时间
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static SystemTimer()
        {
            if (ManagerFacade.SystemManager == null) return;
            currentTime = ManagerFacade.SystemManager.GetServerTime();

            adjustTimer = new Timer();
            //15分钟校准一次时间
            adjustTimer.Interval = TimeSpan.FromMinutes(15).TotalMilliseconds;
            adjustTimer.Elapsed += new ElapsedEventHandler(adjustTimer_Elapsed);
            adjustTimer.Start();

            timer = new Timer();
            // Each tick adds the nominal 100 ms whatever time has really passed, and the 15-minute
            // resync replaces any difference that has built up.
            timer.Interval = 100;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        #endregion


        /// <summary>
        /// 时间校准
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void adjustTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            DateTime time = ManagerFacade.SystemManager.GetServerTime(false);
            // A MinValue reading counts as a failed fetch: the clock is left alone and keeps
            // counting from the last good value.
            if (time.CompareTo(DateTime.MinValue) == 0)
            {
                return;
            }

            lock (lockObj)
            {
                currentTime = time;
            }

        }

        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (lockObj)
            {
                currentTime = currentTime.AddMilliseconds(100);
            }
        }

        /// <summary>
        /// 当前时间
        /// </summary>
        public static DateTime Now
        {
            get { return currentTime; }
        }

        #region IDisposable成员
        /// <summary>
        /// The timers are static, so disposing any instance stops the clock for every reader of
        /// Now.
        /// </summary>
        public void Dispose()
        {
            if (adjustTimer != null)
            {
                adjustTimer.Stop();
                adjustTimer.Dispose();
            }

            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        #endregion
    }
}
