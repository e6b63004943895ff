/*
 * Supplies a log manager that reuses ManagerBase and ILogManager through one lazily created shared
 * instance.
 */
using AlvaLix.Daos;

namespace AlvaLix.Services
{
    internal class LogManagerImpl:ManagerBase ,Services.Main.ILogManager
    {
        public LogManagerImpl() { }
        private static LogManagerImpl instance;
        public static LogManagerImpl Instance
        {
            get
            {
                // Created on first read; later reads return the same object.
                if (instance == null)
                {
                    instance = new LogManagerImpl();
                }
                return instance;
            }
        }
    }
}
