/*
 * Keeps a process-wide clock that is seeded from server time and then advanced locally. The single
 * lazily created instance reads the server time in its constructor. A 100 ms timer then adds 100
 * ms to the stored time on each tick, and a 15-minute timer overwrites it with a fresh server
 * reading. Both handlers write under lockObj, while Now reads the value without locking. Dispose
 * stops and releases both timers.
 */
using System;
using System.Timers;
using System.Windows.Forms;

namespace AlvaLix.Services.Impl
{
    /// <summary>
    /// 系统时间管理类
    /// </summary>
    public class TimerManagerImpl : ITimerManager, IDisposable
    {
        #region 变量定义
        private System.Timers.Timer timer;
        private System.Timers.Timer adjustTimer;
        private DateTime currentTime; //本地当前时间
        #endregion
        #region 属性
        #region 单例模式部分
        private readonly object lockObj = new object();
        //为了支持单例模式，构造方法设为 private，而且增加以下用于取得单例模式实例的静态公共方法：
        public static ITimerManager Instance
        {
            get
            {
                // The outer check skips locking once the instance exists. The inner check stops
                // two threads that both passed the outer check from each creating an instance.
                if (instance == null)
                {
                    lock (lockInstanceObj)
                    {
                        if (instance == null)
                        {
                            instance = new TimerManagerImpl();
                        }
                    }
                }

                return instance;
            }
        }

        private static ITimerManager instance = null;
        private static readonly object lockInstanceObj = new object();

        /// <summary>
        /// 定义一个构造函数，外部类无法访问，防止对此类产生实例
        /// </summary>
        private TimerManagerImpl()
        {
            currentTime = ManagerFacade.SystemManager.GetServerTime();
            adjustTimer = new System.Timers.Timer();
            adjustTimer.Interval = TimeSpan.FromMinutes(15).TotalMilliseconds;
            adjustTimer.Elapsed += new System.Timers.ElapsedEventHandler(adjustTimer_Elapsed);
            adjustTimer.Start();

            timer = new System.Timers.Timer();
            timer.Interval = 100;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        /// <summary>
        ///    每隔15分钟矫正
        /// </summary>
        void adjustTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            DateTime serverTime = ManagerFacade.SystemManager.GetServerTime(false);
            // A MinValue result is treated as a failed server read, so the locally advanced time
            // is kept until the next adjustment.
            if (serverTime.CompareTo(DateTime.MinValue) == 0)
            {
                return;
            }

            // The lock keeps this overwrite from interleaving with the 100 ms increment running on
            // another thread-pool thread.
            lock (lockObj)
            {
                currentTime = serverTime;
            }
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (lockObj)
            {
                // Timer ticks can arrive late, so this clock can fall behind real time until the
                // next 15-minute server correction replaces it.
                currentTime = currentTime.AddMilliseconds(100);
            }
        }
        #endregion

        /// <summary>
        /// 本地当前时间
        /// </summary>
        public DateTime Now
        {
            get { return currentTime; }
        }
        #endregion

        #region IDisposable 成员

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
