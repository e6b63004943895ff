/*
 * Formats the transfer speed as a human-readable bytes-per-second string. Start resets both
 * baselines. Each GetHRByteRateString call divides the bytes beyond PreTranSize by the seconds
 * since the previous call, then moves the time baseline forward. The byte baseline moves only when
 * PreTranSize is set.
 */
using System;
using AlvaLix.Util;

namespace AlvaLix.Services.FileTransfer
{
    public class SpeedDetector
    {
        private long preTranSize;
        private DateTime startTime;

        public long PreTranSize
        {
            get
            {
                return preTranSize;
            }
            set
            {
                preTranSize = value;
            }
        }

        public void Start()
        {
            startTime = DateTime.Now;
            preTranSize = 0;
        }

        public string GetHRByteRateString(long transmittedSize)
        {
            DateTime current = DateTime.Now;
            TimeSpan interval = DateTime.Now - startTime;
            startTime = current;

            // Example: transmittedSize 3000, PreTranSize 1000, 0.5 seconds elapsed gives 2000 /
            // 0.5 = 4000, formatted with "/s" appended.
            long size = transmittedSize - preTranSize;

            double seconds = interval.TotalSeconds;

            // A zero interval, such as two calls within the same clock tick, reports zero rather
            // than dividing by zero.
            if (seconds > 0)
            {
                double rate = size / seconds;
                long trate = Convert.ToInt64(rate);
                return StringUtils.HRSize(trate) + "/s";
            }
            else
                return StringUtils.HRSize(0) + "/s";
        }
    }
}
