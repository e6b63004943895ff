using System;
using System.Threading;

namespace SyviZo.Interface
{
    /// <summary>
    /// Базовый класс управления потоками
    /// </summary>
    public abstract class ThreadUtil
    {
        /// <summary>
        /// Диспетчер выполнения
        /// </summary>
        public abstract void DoWork();

        /// <summary>
        /// Запуск STA потока
        /// </summary>
        public void StartSTAThread()
        {
            // The thread is created without IsBackground, so it is a foreground thread and keeps
            // the process alive until DoWork returns.
            var thread = new Thread(new ThreadStart(DoWork));
            // The apartment state must be set before Start; setting it afterwards throws.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Диспетчер выполнения
        /// </summary>
        /// <param name="arg">параметр метода DoWork</param>
        public abstract void DoWork(Object arg);
        /// <summary>
        /// Запуск STA потока
        /// </summary>
        /// <param name="arg">параметр методат DoWork</param>
        public void StartSTAThread(Object arg)
        {
            // Same as the parameterless overload, but arg is handed to DoWork(Object) on the new
            // thread.
            var thread = new Thread(new ParameterizedThreadStart(DoWork));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(arg);
        }
    }
}
