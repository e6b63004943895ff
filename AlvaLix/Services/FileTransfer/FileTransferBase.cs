/*
 * Holds the state and plumbing shared by the sides of a file transfer. That includes the lazily
 * created SOCKS5 socket and its event wiring, the open file stream, the Sid, the target list, and
 * progress, error and completion reporting. Socket events go to virtual hooks; the error hook runs
 * only after the file and socket are closed, and not at all when IgnoreSocks5Error is set. The
 * three public events use lock-free add/remove accessors. Status is written to the FileMessage
 * supplied by the subclass, under a lock on that object.
 */
using System;
using System.Collections.Generic;
using agsXMPP;
using AlvaLix.Enums;
using AlvaLix.Tools.IM;
using agsXMPP.protocol.extensions.filetransfer;
using System.Net.Sockets;
using System.Threading;
using AlvaLix.Entities;
using AlvaLix.Util;
using AlvaLix.Xmpp;
using AlvaLix.Daos.Local;
using AlvaLix.Resource;
using System.IO;
using AlvaLix.Entities.Tools;
using agsXMPP.protocol.stream.c2s;
using AlvaLix.Entities.Impl;
using agsXMPP.protocol.x.data;
using AlvaLix.Services.Impl;

namespace AlvaLix.Services.FileTransfer
{
    public abstract class FileTransferBase : IDisposable
    {

        #region constex
        /// <summary>
        /// Used both for the proxy stream host a sender offers and for the port ConnectToHost
        /// dials.
        /// </summary>
        protected static readonly int PROXY_PORT = 7777;

        /// <summary>
        /// Port of the direct stream host offered by the sender.
        /// </summary>
        protected static readonly int LOCAL_LISTEN_PORT = 1000;
        #endregion


        #region fields
        /// <summary>
        /// Created and wired on first use by the Socks5Socket property, then reused for the life of
        /// the object.
        /// </summary>
        private JEP65Socket socks5Socket;

        private Jid initiatorJid;

        protected Jid[] targetJids;

        protected string fileFullName;

        private string fileName;

        private string sid;

        /// <summary>
        /// Set by FireProgressChanged; the sender compares against it to throttle updates.
        /// </summary>
        private DateTime lastProgressUpdate;

        /// <summary>
        /// While true, socket errors are ignored completely: nothing is closed and no hook runs.
        /// </summary>
        private bool ignoreSocks5Error;

        private TransferScheme scheme;

        private FileStream fileStream = null;
        #endregion

        #region delegates
        /// <summary>
        /// Backing delegate for ProgressChanged; its accessors update it without locking.
        /// </summary>
        private HandleProgressChanged progressChanged;
        // 传输进度改变事件.
        public event HandleProgressChanged ProgressChanged
        {
            add
            {
                HandleProgressChanged prevHandler;
                HandleProgressChanged currHandler = progressChanged;
                // Combines with a snapshot and installs the result only if the field still holds
                // that snapshot; otherwise it retries with the newer value, so a concurrent add or
                // remove isn't lost.
                do
                {
                    prevHandler = currHandler;
                    HandleProgressChanged newHandler = (HandleProgressChanged)Delegate.Combine(prevHandler, value);

                    currHandler = System.Threading.Interlocked.CompareExchange(ref progressChanged,
                            newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
            remove
            {
                HandleProgressChanged prevHandler;
                HandleProgressChanged currHandler = progressChanged;
                do
                {
                    prevHandler = currHandler;
                    HandleProgressChanged newHandler = (HandleProgressChanged)Delegate.Remove(prevHandler, value);

                    currHandler = System.Threading.Interlocked.CompareExchange(ref progressChanged,
                            newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
        }


        /// <summary>
        /// Backing delegate for TransferCompleted, updated with the same compare-and-swap loop.
        /// </summary>
        private EventHandler transferCompleted;
        // 接收文件完成事件.
        public event EventHandler TransferCompleted
        {
            add
            {
                EventHandler prevHandler;
                EventHandler currHandler = transferCompleted;
                do
                {
                    prevHandler = currHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(prevHandler, value);

                    currHandler = System.Threading.Interlocked.CompareExchange(ref transferCompleted,
                            newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
            remove
            {
                EventHandler prevHandler;
                EventHandler currHandler = transferCompleted;
                do
                {
                    prevHandler = currHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(prevHandler, value);

                    currHandler = System.Threading.Interlocked.CompareExchange(ref transferCompleted,
                            newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
        }

        /// <summary>
        /// 传输错误
        /// </summary>
        private HandleError errorOccured;
        /// <summary>
        /// Raised by FireError with the new status, after the message has been updated.
        /// </summary>
        public event HandleError ErrorOccured
        {
            add
            {
                HandleError prevHandler;
                HandleError currHandler = errorOccured;
                do
                {
                    prevHandler = currHandler;
                    HandleError newHandler = (HandleError)Delegate.Combine(prevHandler, value);

                    currHandler = System.Threading.Interlocked.CompareExchange(ref errorOccured,
                            newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
            remove
            {
                HandleError prevHandler;
                HandleError currHandler = errorOccured;
                do
                {
                    prevHandler = currHandler;
                    HandleError newHandler = (HandleError)Delegate.Remove(prevHandler, value);

                    currHandler = System.Threading.Interlocked.CompareExchange(ref errorOccured,
                            newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
        }
        #endregion

        /// <summary>
        /// Throws ArgumentNullException for a null initiator and also for an empty target array;
        /// TargetJid relies on at least one element.
        /// </summary>
        public FileTransferBase(Jid initiatorJid, Jid[] targetJids)
        {
            if (initiatorJid == null)
            {
                throw new ArgumentNullException("initiatorJid");
            }
            if (targetJids == null || targetJids.Length == 0)
            {
                throw new ArgumentNullException("targetJid");
            }

            this.initiatorJid = initiatorJid;
            this.targetJids = targetJids;
        }


        /// <summary>
        /// 为Socks5Socket的Disconnect事件提供额外的实现.
        /// </summary>
        protected virtual void DoSocks5Socket_OnDisconnect(object sender, Exception ex)
        {
        }

        /// <summary>
        /// 为Socks5Socket的Receive事件提供额外的实现.
        /// </summary>
        protected virtual void DoSocks5Socket_OnReceive(object sender, byte[] data, int count)
        {
        }
        /// <summary>
        /// 为Socks5Socket的Connect事件提供额外的实现.
        /// </summary>
        protected virtual void DoSocks5Socket_OnConnect(object sender)
        {
        }

        /// <summary>
        /// 为Socks5Socket的Error事件提供额外的实现.
        /// </summary>
        protected abstract void DoSocks5Socket_OnError(object sender, Exception ex);

        /// <summary>
        /// Forwarders subscribed in the Socks5Socket getter, so subclasses override the virtual
        /// hooks instead of subscribing themselves.
        /// </summary>
        private void socks5Socket_OnDisconnect(object sender, Exception ex)
        {
            this.DoSocks5Socket_OnDisconnect(sender, ex);
        }

        private void socks5Socket_OnReceive(object sender, byte[] data, int count)
        {
            this.DoSocks5Socket_OnReceive(sender, data, count);
        }

        private void socks5Socket_OnConnect(object sender)
        {
            this.DoSocks5Socket_OnConnect(sender);
        }

        /// <summary>
        /// The file and socket are closed before the subclass hook runs, so the hook sees them
        /// closed.
        /// </summary>
        private void socks5Socket_OnError(object sender, Exception ex)
        {
            // Ignore disposed.
            if (!ignoreSocks5Error)
            {
                CloseFileStream();
                CloseSocks5Socket(ex);
                // 继续实现.
                DoSocks5Socket_OnError(sender, ex);
            }
        }

        /// <summary>
        /// Read from the session on every access rather than cached.
        /// </summary>
        protected static agsXMPP.XmppClientConnection Connection
        {
            get { return ManagerFacade.SessionManager.XmppConnection; }
        }

        /// <summary>
        /// Only flags the socket as interrupted if it already exists; it closes nothing itself.
        /// </summary>
        public virtual void CancelTransfer()
        {
            if (socks5Socket != null)
            {
                socks5Socket.Interupted = true;
            }
        }


        /// <summary>
        /// 当前要接收的文件全名.
        /// </summary>
        public virtual string FileFullName
        {
            get
            {
                return fileFullName;
            }

            set
            {
                this.fileFullName = value;
            }
        }
        /// <summary>
        /// 代理连接用到的socket.
        /// </summary>
        public JEP65Socket Socks5Socket
        {
            // The Initiator, Target and SID in effect at first access are copied in, so Sid and
            // the targets must be set before the socket is first touched.
            get
            {
                if (socks5Socket == null)
                {
                    socks5Socket = new JEP65Socket();
                    socks5Socket.Initiator = initiatorJid;
                    socks5Socket.Target = TargetJid;
                    socks5Socket.SID = Sid;
                    socks5Socket.OnError += new agsXMPP.ErrorHandler(socks5Socket_OnError);
                    socks5Socket.OnConnect += new agsXMPP.ObjectHandler(socks5Socket_OnConnect);
                    socks5Socket.OnReceive += new agsXMPP.Net.BaseSocket.OnSocketDataHandler(socks5Socket_OnReceive);
                    socks5Socket.OnDisconnect += new agsXMPP.OnDisconnectHandler(socks5Socket_OnDisconnect);
                }
                return socks5Socket;
            }

        }

        /// <summary>
        /// 传输方式.
        /// </summary>
        protected TransferScheme Scheme
        {
            get
            {
                return scheme;
            }

            set
            {
                scheme = value;
            }
        }

        public Jid InitiatorJid
        {
            get
            {
                return initiatorJid;
            }
        }

        /// <summary>
        /// Only the first target; the constructor guarantees one exists.
        /// </summary>
        public Jid TargetJid
        {
            get
            {
                return targetJids[0];
            }
        }
        public DateTime LastProgressUpdate
        {
            get
            {
                return lastProgressUpdate;
            }
        }
        /// <summary>
        /// 读取文件块的流.
        /// </summary>
        protected FileStream FileStream
        {
            get
            {
                return fileStream;
            }

            set
            {
                this.fileStream = value;
            }
        }
        /// <summary>
        /// 是否成功建立Socks5连接.
        /// </summary>
        protected bool Socks5Connected { get { return socks5Socket != null && socks5Socket.Connected; } }
        /// <summary>
        /// 是否忽略Socks5Socket的错误。buddy.中的Phone2Phone对象会初始化一个Socketks5Socket。
        /// 因为是多个人与一个人传输，所以每个Socks5Socket注册了自己的OnError事件。为了避免
        /// 其他人CancelTransfer后传输错误，暂时忽略Socks5Socket.OnError事件。
        /// </summary>
        protected bool IgnoreSocks5Error { get { return ignoreSocks5Error; } set { this.ignoreSocks5Error = value; } }


        /// <summary>
        /// Address that ConnectToHost dials; it is a different session value from Proxy, which
        /// names the proxy in stream hosts.
        /// </summary>
        protected string RelativeProxy
        {
            get { return ManagerFacade.SessionManager.RelativeServer; }
        }

        /// <summary>
        /// Starts the speed detector whose rate FireProgressChanged reads.
        /// </summary>
        protected void StartTransfer()
        {
            speedDetector.Start();
        }

        /// <summary>
        /// 连接到代理主机.
        /// </summary>
        protected bool ConnectToHost(Jid targetJid)
        {
            JEP65Socket socks = Socks5Socket;
            if (targetJid != null)
            {
                socks.Target = targetJid;
            }
            socks.Address = RelativeProxy;
            socks.Port = PROXY_PORT;
            socks.SyncConnect();
            return socks.Connected;
        }

        protected void CloseSocks5Socket(Exception ex)
        {
            // Going through the property creates the socket if none exists; Disconnect runs only
            // on a connected socket and passes ex along.
            if (Socks5Socket != null)
            {
                if (Socks5Socket.Connected)
                {
                    Socks5Socket.Disconnect(ex);
                }
            }
        }

        /// <summary>
        /// Called before each send chain so a stale interrupt flag or byte count doesn't end the
        /// new transfer at once.
        /// </summary>
        protected void InitTransferData()
        {
            this.Socks5Socket.Interupted = false;
            this.FileMessage.TransmittedSize = 0;
        }

        /// <summary>
        /// Can be called repeatedly; nulling the field makes later calls do nothing.
        /// </summary>
        protected void CloseFileStream()
        {
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream = null;
            }
        }
        protected void FireError(FileTransferStatus status)
        {
            this.FireError(status, null);
        }
        protected void FireError(FileTransferStatus status, Exception ex)
        {
            // Status and path are written under a lock on the message, and the handlers run
            // outside the lock.
            lock (this.FileMessage)
            {
                this.FileMessage.Status = status;
                this.FileMessage.FileFullName = FileFullName;
            }

            if (errorOccured != null)
            {
                errorOccured(this, status);
            }
        }

        /// <summary>
        /// Example: 16384 of 20000 bytes gives (int)(0.8192 * 100) = 81 percent. PreTranSize is set
        /// to the current total so the next rate is measured from here.
        /// </summary>
        protected void FireProgressChanged()
        {
            long transmitted = TransmittedSize;
            string byteRate = speedDetector.GetHRByteRateString(transmitted);
            lastProgressUpdate = DateTime.Now;
            speedDetector.PreTranSize = this.TransmittedSize;
            int percent = (int)((double)transmitted / (double)FileSize * 100);
            if (progressChanged != null)
            {
                progressChanged(this, percent, FileSize, byteRate, transmitted);
            }
        }

        protected bool IsTransferCompleted
        {
            get
            {
                return FileMessage.TransferCompleted;
            }
        }
        protected void FireTransferCompleted(string filePath)
        {
            // The path is replaced only when one is given, which the receiving side needs and the
            // sender doesn't. TransferCompleted here is what IsTransferCompleted reads.
            lock (this.FileMessage)
            {
                //接收时需指定存放路径
                if (!string.IsNullOrEmpty(filePath))
                    FileMessage.FileFullName = filePath;
                // 标记已经收到完整文件.
                FileMessage.TransferCompleted = true;
                FileMessage.Status = FileTransferStatus.Completed;
            }
        }

        /// <summary>
        /// 接受窗口需要通知接收者接受完毕。这里触发此事件。
        /// </summary>
        protected void RaiseTransferCompelted()
        {
            if (transferCompleted != null)
            {
                // Handlers receive null event args.
                transferCompleted(this, null);
            }
        }
        /// <summary>
        /// FileName
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// 传输Sid,因为Initiator的Sid可以人为创建，所以放在属性里。
        /// </summary>
        public virtual string Sid
        {
            get { return sid; }
            set { sid = value; }
        }


        /// <summary>
        /// 额外的域元素
        /// </summary>
        public Field ExtentField { get; set; }



        protected abstract void DoDispose();

        protected string Proxy
        {
            // The session's server, used as both the proxy's JID and its host in stream hosts.
            get { return ManagerFacade.SessionManager.Server; }
        }

        public long TransmittedSize
        {
            get { return FileMessage.TransmittedSize; }
        }

        public long FileSize
        {
            get { return FileMessage.FileSize; }
        }

        /// <summary>
        /// Must return the same object on every call, because FireError and FireTransferCompleted
        /// lock on it.
        /// </summary>
        public abstract IFileChatMessage FileMessage
        {
            get;
        }

        public void Dispose()
        {
            // Only delegates to the subclass; the socket's event subscriptions are left in place.
            this.DoDispose();
        }


        /// <summary>
        /// One detector per transfer, started by StartTransfer.
        /// </summary>
        private SpeedDetector speedDetector = new SpeedDetector();
    }
}
