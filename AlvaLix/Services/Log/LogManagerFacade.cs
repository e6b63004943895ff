/*
 * Gives static access to the log and contact-history managers. Five of them come from
 * SingletonProvider<T>.Instance for their implementation type, while the frequent and recent
 * contact managers expose their own Instance. Each getter looks the instance up on every read and
 * keeps no state of its own.
 */
using AlvaLix.Util;
namespace AlvaLix.Services.Log
{
    public static class LogManagerFacade
    {
        public static ISmsLogManager SmsLogManager
        {
            get
            {
                return SingletonProvider<Impl.SmsLogManagerImpl>.Instance;
            }
        }

        public static ICallLogManager CallLogManager
        {
            get
            {
                return SingletonProvider<Impl.CallLogManagerImpl>.Instance;
            }
        }

        public static IChatLogManager ChatLogManager
        {
            get
            {
                return SingletonProvider<Impl.ChatLogManagerImpl>.Instance;
            }
        }

        public static IVerificationManager VerificationManager
        {
            get
            {
                return SingletonProvider<Impl.VerificationManagerImpl>.Instance;
            }
        }

        public static IAnnouncementManager AnnouncementManager
        {
            get
            {
                return SingletonProvider<Impl.AnnouncementManagerImpl>.Instance;
            }
        }

        public static IFrequentContactManager FrequentContactManager
        {
            get
            {
                // Unlike the getters above, this one and RecentContactManager read the
                // implementation's own Instance property rather than going through
                // SingletonProvider.
                return Impl.FrequentContactManagerImpl.Instance;
            }
        }

        public static IRecentContactManager RecentContactManager
        {
            get
            {
                return Impl.RecentContactManagerImpl.Instance;
            }
        }
    }
}
