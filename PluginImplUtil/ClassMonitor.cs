/*
 * Watches the message queue named by a listener's Target on a background thread. It turns each
 * queued entry into a remoting proxy of type T and raises Catch with it. BeginListen starts the
 * thread and replaces any earlier one stored on the listener. The thread drains the queue, then
 * sleeps and refreshes until new entries arrive, and EndListen aborts it. The listener holds the
 * shared state: the running thread and the IsListening flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using KellMessageQueue;

namespace PluginImplUtil
{
    public class ClassMonitor<T> where T : MarshalByRefObject
    {
        public delegate void CatchInitHandler(ClassMonitor<T> monitor, T e);

        private Listener<T> listener;
        private CatchInitHandler catchHandler;

        /// <summary>
        /// 监视间隔时间(默认1000毫秒)
        /// </summary>
        public int Interval {
            get { return interval; }
            set { interval = value; }
        }
        private int interval = 1000;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="listener">监听器</param>
        public ClassMonitor(Listener<T> listener)
        {
            if (listener == null)
                throw new ArgumentNullException("listener");
            this.listener = listener;
        }

        /// <summary>
        /// 检测到对象
        /// </summary>
        public event CatchInitHandler Catch
        {
            add
            {
                CatchInitHandler catchInitHander;
                // Compare-and-swap loop: it combines the handler with the value it read and
                // installs the result only if the field still holds that value; otherwise it
                // retries with the value another thread put there.
                CatchInitHandler handler2 = this.catchHandler;
                do
                {
                    catchInitHander = handler2;
                    CatchInitHandler handler3 = (CatchInitHandler)Delegate.Combine(catchInitHander, value);
                    handler2 = Interlocked.CompareExchange<CatchInitHandler>(ref this.catchHandler, handler3, catchInitHander);
                }
                while (handler2 != catchInitHander);
            }
            remove
            {
                CatchInitHandler catchInitHander;
                // Same retry loop as add, but using Delegate.Remove; removing a handler that was
                // never subscribed leaves the delegate unchanged.
                CatchInitHandler handler2 = this.catchHandler;
                do
                {
                    catchInitHander = handler2;
                    CatchInitHandler handler3 = (CatchInitHandler)Delegate.Remove(catchInitHander, value);
                    handler2 = Interlocked.CompareExchange<CatchInitHandler>(ref this.catchHandler, handler3, catchInitHander);
                }
                while (handler2 != catchInitHander);
            }
        }

        /// <summary>
        /// Handlers run on the listening thread, not on the UI thread.
        /// </summary>
        private void OnCatch(T e)
        {
            if (catchHandler != null)
                catchHandler(this, e);
        }

        /// <summary>
        /// 开始监听
        /// </summary>
        public void BeginListen()
        {
            // Aborts the earlier thread first, so this monitor does not leave two loops reading
            // the same queue.
            listener.IsListening = true;
            if (listener.ListenThread != null)
            {
                listener.ListenThread.Abort();
                listener.ListenThread = null;
            }
            listener.ListenThread = new Thread(new ThreadStart(FindObjectInEntryAssembly));
            // Runs in the background, so the loop, which never returns on its own, does not keep
            // the process alive at exit.
            listener.ListenThread.IsBackground = true;
            listener.ListenThread.Start();
        }

        private void FindObjectInEntryAssembly()
        {
            WaitForNewIntance();
        }

        /// <summary>
        /// 等待新的实例建立
        /// </summary>
        private void WaitForNewIntance()
        {
            MessageQueue mq = new MessageQueue(listener.Target);
            while (true)
            {
                while (mq.Count > 0)
                {
                    // Each pending entry is resolved and handled in turn. A failure in the
                    // remoting lookup or in a handler is swallowed, and the finally block removes
                    // the entry either way, so one bad entry cannot stall the loop.
                    MessageEntity entity = mq.Peek();
                    try
                    {
                        T value = RemotingObjectHelper<T>.GetRemotingObject(entity.RemotingUri);
                        OnCatch(value);
                    }
                    catch { }
                    finally
                    {
                        mq.Remove();
                    }
                }
                while (mq.Count == 0)
                {
                    // Polls every Interval milliseconds (1000 by default; a change takes effect at
                    // the next sleep), pumps pending window messages, then refreshes the queue.
                    Thread.Sleep(Interval);
                    Application.DoEvents();
                    mq.RefreshQueue();
                }
            }
        }

        /// <summary>
        /// 结束监听
        /// </summary>
        public void EndListen()
        {
            // Skips a thread that is already aborted; IsListening is cleared only when this method
            // actually issues an abort.
            if (listener.ListenThread != null && listener.ListenThread.ThreadState != ThreadState.Aborted)
            {
                listener.ListenThread.Abort();
                listener.IsListening = false;
            }
        }
    }
}
