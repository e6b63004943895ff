/*
 * Runs the sending side of a file transfer over XMPP. Initiate sends a stream-initiation offer,
 * and SiIqResult reports through InitiateResult whether the receiver chose SOCKS5 bytestreams.
 * SendFile() then offers two stream hosts: a local listening socket and the server proxy.
 * SendStreamHostsResult either sends directly or connects to the proxy and activates it before
 * sending. Upload is the offline path: it asks the server to accept the file, then pushes it
 * through the proxy. In every path the bytes go out through a chain of asynchronous BeginSend
 * callbacks into SendFile(IAsyncResult), and cancellation works by setting the socket's Interupted
 * flag, which that chain checks.
 */
using System;
using agsXMPP;
using System.IO;
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP.protocol.extensions.featureneg;
using agsXMPP.protocol.x.data;
using agsXMPP.protocol.extensions.bytestreams;

using System.Net.Sockets;
using agsXMPP.Collections;
using System.Net;
using AlvaLix.Enums;
using AlvaLix.Tools.IM;
using agsXMPP.protocol.extensions.si;
using AlvaLix.Entities;
using AlvaLix.Util;
using AlvaLix.Xmpp;
using AlvaLix.Daos.Local;
using AlvaLix.Resource;
using agsXMPP.protocol.client;
using AlvaLix.Entities.Tools;
using agsXMPP.protocol.stream.c2s;
using AlvaLix.Entities.Impl;
using AlvaLix.Xmpp.Protocol.Iq.offline;
using AlvaLix.Services.Impl;
namespace AlvaLix.Services.FileTransfer
{
    /// <summary>
    /// 发送方.
    /// </summary>
    public class FileInitiator : FileTransferBase, IFileInitiator
    {
        #region constex
        /// <summary>
        /// Chunk size for the send chain: each callback reads and sends at most this many bytes.
        /// </summary>
        private static readonly int BUFFER_SIZE = 8192;
        #endregion

        /// <summary>
        /// Raised with true when the receiver's reply selects bytestreams, and with false when the
        /// offer is refused with NotAcceptable.
        /// </summary>
        public event HandleInitiateResult InitiateResult;

        /// <summary>
        /// Raised for an online transfer as soon as any result reply to the offer arrives, before
        /// the chosen stream method is checked.
        /// </summary>
        public event EventHandler OnlineReceving;
        #region fields

        /// <summary>
        /// Built once in init and returned by FileMessage, so the base class's TransmittedSize,
        /// FileSize, error status and completion flag all read and write this object.
        /// </summary>
        private SendFileMessage msg;

        private FileInfo fileInfo;
        #endregion
        /// <summary>
        /// Single-target overloads wrap the Jid in a one-element array; TargetJid is always element
        /// 0.
        /// </summary>
        public FileInitiator(Jid targetJid, FileInfo fileInfo, string sid)
            : this(new Jid[] { targetJid }, fileInfo, sid)
        {

        }

        /// <summary>
        /// When true (the default), cancelling also sends the receiver a chat cancel message.
        /// </summary>
        private bool notifyWhenCancelled = true;

        /// <summary>
        /// Sid is assigned before init because CreateSendFileMessage passes Sid into the new
        /// message; the base constructor has already rejected a null initiator and an empty target
        /// list.
        /// </summary>
        public FileInitiator(Jid[] targetJids, FileInfo fileInfo, string sid)
            : base(Connection.MyJID, targetJids)
        {
            this.fileInfo = fileInfo;

            this.Sid = sid;
            init();
        }



        public FileInitiator(Jid targetJid, IFileInfo fileInfo)
            : this(new Jid[] { targetJid }, fileInfo)
        {

        }
        public FileInitiator(Jid[] targetJids, IFileInfo fileInfo)
            : base(Connection.MyJID, targetJids)
        {
            // Only the path and Sid are taken from the IFileInfo; name and length are read from a
            // new FileInfo for that path.
            this.fileInfo = new FileInfo(fileInfo.FileFullName);
            this.Sid = fileInfo.Sid;
            init();
        }
        /// <summary>
        /// FileFullName and FileName must be set before the message is built, and the message needs
        /// Sid and TargetJid already in place.
        /// </summary>
        private void init()
        {
            this.FileFullName = fileInfo.FullName;
            FileName = fileInfo.Name;
            msg = CreateSendFileMessage(this.fileInfo);
        }

        private void FireInitiateResult(bool accept){
            if (InitiateResult != null){
                InitiateResult ( this, accept );
            }
        }

        private void FireOnlineReceving()
        {
            if (OnlineReceving  != null)
            {
                OnlineReceving(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 根据发送文件创建发送文件消息.
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        private SendFileMessage CreateSendFileMessage(FileInfo fileInfo)
        {
            // The sender's nickname and the timer manager's clock stamp the message, while
            // SendTime below uses the local clock.
            IChatter myself = ManagerFacade.SessionManager.Myself;
            DateTime now = ManagerFacade.TimerManager.Now;

            SendFileMessage msg = new SendFileMessage(myself.Nickname, now,
                    Sid, this.TargetJid);
            // size.
            msg.FileSize = fileInfo.Length;
            // From.
            msg.From = myself.Jid;
            // To.
            msg.To = TargetJid;
            // File full name.
            msg.FileFullName = fileInfo.FullName;
            // File name.
            msg.FileName = fileInfo.Name;

            msg.SendTime = System.DateTime.Now;

            // Starts at zero; SendFile adds each read count and compares the total with the file
            // length to detect the end.
            msg.TransmittedSize = 0;
            return msg;
        }

        /// <summary>
        /// Builds the offer: the file element carries the name and size with an empty Range, and
        /// the feature-negotiation form has one single-choice "stream-method" field offering only
        /// the bytestreams method.
        /// </summary>
        private void SendSiIq()
        {
            SIIq siIq = new SIIq();
            siIq.To = TargetJid;
            siIq.Type = IqType.set;
            agsXMPP.protocol.extensions.filetransfer.File f =
                    new agsXMPP.protocol.extensions.filetransfer.File(
                    System.IO.Path.GetFileName(FileFullName), this.FileSize);
            // add Range late.
            f.Range = new agsXMPP.protocol.extensions.filetransfer.Range();

            FeatureNeg featureNeg = new FeatureNeg();
            Data data = new Data(XDataFormType.form);
            Field field = new Field(FieldType.List_Single);
            field.Var = "stream-method";
            field.AddOption().SetValue("http://jabber.org/protocol/bytestreams");
            data.AddField(field);
            featureNeg.Data = data;


            siIq.SI.File = f;
            siIq.SI.FeatureNeg = featureNeg;
            siIq.SI.Profile = "http://jabber.org/protocol/si/profile/file-transfer";
            siIq.SI.Id = Sid;
            // The message takes the IQ's id so it can be matched with the offer.
            msg.MsgId = siIq.MsgId;
            // The reply is handled asynchronously by SiIqResult.
            Connection.IqGrabber.SendIq(siIq, new IqCB(SiIqResult), null);

        }

        /// <summary>
        /// A result with the bytestreams method fires InitiateResult(true), and a NotAcceptable
        /// error fires InitiateResult(false); any other reply fires neither, apart from
        /// OnlineReceving for online results.
        /// </summary>
        private void SiIqResult(object sender, IQ iq, object data)
        {
            if (iq.Type == IqType.result)
            {
                // 如果是离线文件 不会进入此分支 ,在线文件,则强制切换到对方回执到达状态。表示对方已收到
                if (FileMessage.IsOffline)
                    return;
                    
                FireOnlineReceving();

                SI si = iq.SelectSingleElement(typeof(SI)) as SI;
                if (si != null)
                {
                    FeatureNeg fn = si.FeatureNeg;
                    if (SelectedByteStream(fn))
                    {
                        FireInitiateResult(true);
                        return;
                    }
                }
            }
            else if (iq.Type == IqType.error)
            {
                Error error = iq.Error;
                if (error != null)
                {
                    ErrorCode errorCode = error.Code;
                    if (errorCode == ErrorCode.NotAcceptable)
                    {
                        FireInitiateResult(false);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at the first "stream-method" field whose value is the bytestreams
        /// namespace; a missing negotiation element, form, or matching field gives false.
        /// </summary>
        private bool SelectedByteStream(FeatureNeg fn)
        {
            if (fn != null)
            {
                Data data = fn.Data;
                if (data != null)
                {
                    foreach (Field f in data.GetFields())
                    {
                        if (f != null && f.Var == "stream-method" &&
                                f.GetValue() == "http://jabber.org/protocol/bytestreams")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Listens on the local address at LOCAL_LISTEN_PORT before sending, so the receiver can
        /// connect directly. Two hosts are offered in order: this client's full JID with the local
        /// IP, then the server as proxy on PROXY_PORT. The listening socket is passed as callback
        /// state.
        /// </summary>
        private void SendStreamHosts()
        {
            ByteStreamIq stream = new ByteStreamIq();
            stream.To = TargetJid;
            stream.Type = IqType.set;
            stream.Query.Sid = Sid;

            IPAddress ip = IPAddressExtension.GetLocalIpAddress();
           JEP65Socket sock = Socks5Socket;
            
            //创建用来侦听的Socket,此侦听对象一直等待到对方连接.
            Socket listenSocket = sock.Listen(ip, LOCAL_LISTEN_PORT);

            stream.Query.AddStreamHost(Connection.MyJID, ip.ToString(), LOCAL_LISTEN_PORT);

            stream.Query.AddStreamHost(new Jid(Proxy), Proxy, PROXY_PORT);

            Connection.IqGrabber.SendIq(stream, new IqCB(SendStreamHostsResult), listenSocket);
        }

        /// <summary>
        /// 发送发送端streamhost后返回的结果,主要判断对方返回用的是哪种传送方式,如果没有协助关系,将使用Proxy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="iq"></param>
        /// <param name="data"></param>
        private void SendStreamHostsResult(object sender, IQ iq, object data)
        {
            if (iq.Type == IqType.result)
            {
                ByteStream bs = iq.Query as ByteStream;
                if (bs != null)
                {
                    // The receiver names the host it used, compared by full JID. Its own JID means
                    // P2P and sending starts at once; the server's JID means the proxy path. Any
                    // other value does nothing.
                    Jid jid = bs.StreamHostUsed.Jid;

                    // 直传连接方式.
                    if (jid != null && jid.Equals(Connection.MyJID, new FullJidComparer()))
                    {
                        Scheme = TransferScheme.P2P;
                        SendFile(null);
                    }

                    // 协助连接方式.
                    if (jid != null && jid.Equals(new Jid(Proxy), new FullJidComparer()))
                    {
                        Scheme = TransferScheme.Proxy;
                        // With a null argument the socket keeps TargetJid as its target and
                        // connects synchronously.
                        bool result = ConnectToHost(null);
                        if (result)
                        { // 连接协助关系.
                            // Activation is only requested after a successful connect; a failed
                            // connect ends this path without an event.
                            ActivateBytestream(new Jid(Proxy));
                        }
                    }
                }
            }
            else if (iq.Type == IqType.error)
            {
                Error er = iq.Error;
                if (er != null)
                {
                    ErrorCode errCode = er.Code;
                    //用户取消
                    if (errCode == ErrorCode.NotFound)
                    {
                        // A NotFound error to the stream-host offer is reported as a cancellation
                        // by the receiver.
                        FireError(FileTransferStatus.CanceledByReceive);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the proxy to join this connection to the receiver's for this Sid; sending starts
        /// only after the proxy's result.
        /// </summary>
        private void ActivateBytestream(Jid streamHost)
        {
            ByteStreamIq stream = new ByteStreamIq();
            stream.To = streamHost;
            stream.Type = IqType.set;
            stream.Query.Sid = Sid;
            stream.Query.Activate = new Activate(TargetJid);
            Connection.IqGrabber.SendIq(stream, new IqCB(ActivateBytestreamResult), null);
        }

        private void ActivateBytestreamResult(object sender, IQ iq, object dat)
        {
            if (iq.Type == IqType.result)
            {
                // 如果对面的监听已经初始化数据了,那么再次初始化会报错.
                InitTransferData();

                SendFile(null);
            }

        }

        /// <summary>
        /// With a null argument this starts a transfer: it starts the speed detector and opens the
        /// file for shared reading. Otherwise it is the BeginSend callback, which finishes the
        /// previous send, takes the file stream from AsyncState, and reports progress. After that
        /// it stops on interruption, completes when the byte count reaches the file length, or
        /// reads the next chunk and sends it with itself as callback.
        /// </summary>
        private void SendFile(IAsyncResult ar)
        {
            try
            {
                byte[] buff = new byte[BUFFER_SIZE];
                if (ar == null)
                {
                    StartTransfer();
                    FileStream = new FileStream(FileFullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else
                {
                    FileStream = ar.AsyncState as FileStream;
                    if (Socks5Socket.Socket.Connected)
                    {
                        SocketError se;
                        // The byte count returned by EndSend only gates the progress report;
                        // TransmittedSize was already increased when the chunk was read.
                        int sentSize = Socks5Socket.Socket.EndSend(ar, out se);
                        if (sentSize > 0)
                        {
                            // Throttles progress events to about one per second, because
                            // FireProgressChanged resets LastProgressUpdate.
                            if ((DateTime.Now - LastProgressUpdate).TotalSeconds >= 1)
                            {
                                FireProgressChanged();
                            }
                        }
                    }
                }
                //虽然传输已经中断,但是BeginSend的任务还在等待队列,所以报了此异常.
                if (Socks5Socket.Interupted)
                {
                    CloseFileStream();
                    CloseSocks5Socket(null);
                }
                else
                {
                    // Example: a 20000-byte file is read as 8192, 8192 and 3616 bytes; the
                    // callback after the third send sees 20000 == 20000 and completes. An empty
                    // file completes on the first call without sending anything.
                    if (msg.TransmittedSize == fileInfo.Length)
                    {
                        HandleCompleted();
                    }
                    else
                    {
                        int readCount = FileStream.Read(buff, 0, BUFFER_SIZE);
                        msg.TransmittedSize += readCount;
                        // The chain stops silently when the read returns 0 or the socket has
                        // disconnected.
                        if (readCount > 0 && Socks5Socket.Connected)
                        {
                            // The FileStream is passed as state so the callback can recover it.
                            Socks5Socket.Socket.BeginSend(buff, 0, readCount, SocketFlags.None, new AsyncCallback(SendFile), FileStream);
                        }

                    }
                }
            }
            catch (IOException ex)
            {
                // File read failures cancel with FileReadError, which also notifies the receiver
                // and interrupts or cancels the upload.
                CancelTransfer(FileTransferStatus.FileReadError, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                CancelTransfer(FileTransferStatus.FileReadError, ex);
            }
            catch (Exception ex)
            {
                // A send callback after a cancel, or after the socket was closed (and reported)
                // by socks5Socket_OnError, only closes the file.
                if (Socks5Socket.Interupted || !Socks5Socket.Connected)
                {
                    CloseFileStream();
                }
                else
                {
                    CancelTransfer(FileTransferStatus.Interrupted, ex);
                }
            }
        }


        /// <summary>
        /// 传输完成.
        /// </summary>
        private void HandleCompleted()
        {
            // Marks the message completed before closing the socket and file, then raises
            // TransferCompleted for the UI.
            FireTransferCompleted(null);
            CloseSocks5Socket(null);
            CloseFileStream();
            // 通知页面更新UI.
            RaiseTransferCompelted();
        }



        /// <summary>
        /// 发送离线文件. 
        /// </summary>
        private void UploadCallback(object sender, IQ iq, object data)
        {
            // Runs after the server accepts the offline upload. It connects to the proxy with the
            // server's JID as target, marks the scheme as Offline, and starts the send chain. The
            // counters were already reset in Upload.
            if (iq.Type == IqType.result)
            {
                bool connectResult = ConnectToHost(new Jid(Connection.Server));
                if (connectResult)
                {
                    Scheme = TransferScheme.Offline;
                    msg.IsOffline = true;
                    SendFile(null);
                }
            }
        }

        /// <summary>
        /// 取消离线文件发送回调方法
        /// </summary>
        private void CancelUploadCallback(object sender, IQ iq, object data)
        {
            if (iq.Type == IqType.result)
            {
                // The local interrupt happens only after the server confirms the cancellation.
                Interupt();
            }
        }


        /// <summary>
        /// 取消传输.
        /// </summary>
        private void CancelTransfer(FileTransferStatus status, Exception ex)
        {
            // The error is raised first so the message status is set before anything else. An
            // offline upload asks the server to cancel and interrupts only when the reply arrives;
            // an online transfer interrupts at once.
            FireError(status, ex);
            if (notifyWhenCancelled)
            {
                SendCancelFileMsg(false);
            }
            if (FileMessage.IsOffline)
            {
                SendFileIq(FileElementTag.CancelUpload, new IqCB(this.CancelUploadCallback));
            }
            else
            {
                Interupt();
            }
        }
        /// <summary>
        /// 中断文件传输
        /// </summary>
        private void Interupt()
        {
            // Interupted is set before Disconnect so a pending send callback and the error handler
            // see it and only close the file instead of reporting a new error.
            if (Socks5Socket != null)
            {
                this.Socks5Socket.Interupted = true;
                this.Socks5Socket.Disconnect(null);
            }

            CloseFileStream();
        }

        #region 消息
        /// <summary>
        /// 发送传输完成的消息.
        /// </summary>
        public void SendFileCompeletedMsg(MessageType type)
        {
            Message msg = MsgExtensionFactory.Create(type, TargetJid, CustomMsgType.FileCompleted, Sid);
            Connection.Send(msg);
        }
        #endregion

        #region 发送文件
        /// <summary>
        /// The status becomes Waiting right after the offer is sent; the outcome arrives later
        /// through InitiateResult.
        /// </summary>
        public void Initiate()
        {
            SendSiIq();
            FileMessage.Status = FileTransferStatus.Waiting;
        }
        /// <summary>
        /// Called after InitiateResult(true); the transfer then continues in SendStreamHostsResult.
        /// </summary>
        public void SendFile()
        {
            // 发送stream hosts, 等待连接协商.
            SendStreamHosts();
        }
        public override IFileChatMessage FileMessage
        {
            get { return msg; }
        }

        public void SendCancelFileMsg(bool transferOnlineToOffline)
        {
            // true sends OnlineToOffline, false sends FileCancelMessage; in both cases
            // FileMessage.MsgId is replaced by the sent message's id.
            CustomMsgType cmt = transferOnlineToOffline ? CustomMsgType.OnlineToOffline : CustomMsgType.FileCancelMessage;
            Message msg = MsgExtensionFactory.Create(MessageType.chat, FileMessage.To, cmt, Sid);

            Connection.Send(msg);
            FileMessage.MsgId = msg.MsgId;
        }
        #endregion

        #region 离线文件


        public void Upload(FileElementTag fileElementTag)
        {
            // Files over 2147483648 bytes are cancelled, which also notifies the receiver, and
            // then rejected with FileSizeOutOfRangeException.
            long maxSize = 2147483648;
            if (this.FileMessage.FileSize > maxSize)
            {
                this.CancelTransfer();
                throw new FileSizeOutOfRangeException(maxSize);
            }
            InitTransferData();
            FileMessage.IsOffline = true;
            FileMessage.Status = FileTransferStatus.Uploading;
            // The tag tells the server what the request is for; UploadCallback continues the
            // upload.
            SendFileIq(fileElementTag, new IqCB(UploadCallback));
        }
        /// <summary>
        /// 通知服务器发送/取消发送离线文件的Iq mehotd.
        /// </summary>
        /// <param name="fileElementTag"></param>
        /// <param name="cb"></param>
        private void SendFileIq(FileElementTag fileElementTag, IqCB cb)
        {
            // 发送离线通知.
            OfflineTransIq offlineTransIq = new OfflineTransIq(IqType.set);
            offlineTransIq.From = InitiatorJid;
            offlineTransIq.To = new Jid(Connection.Server);

            SI si = new SI();
            si.File = new agsXMPP.protocol.extensions.filetransfer.File(this.FileName, FileSize);
            si.Profile = "http://jabber.org/protocol/si/profile/file-transfer";
            si.Id = Sid;

            offlineTransIq.Query.AddChild(si);

            if (TransferFormData != null)
            {
                offlineTransIq.Query.AddChild(TransferFormData);
            }
            offlineTransIq.Query.Tag = fileElementTag;
            Connection.IqGrabber.SendIq(offlineTransIq, cb);
        }
        #endregion
        /// <summary>
        /// Called after the base class has already closed the file and the socket.
        /// ConnectionAborted is reported as Interrupted, ConnectionReset as NotConnectToHost, and
        /// Success as NotConnectToHost unless the transfer completed or was interrupted. Other
        /// exceptions and codes raise nothing.
        /// </summary>
        protected override void DoSocks5Socket_OnError(object sender, Exception ex)
        {
            if (ex is SocketErrorException)
            {
                SocketError errorCode = (ex as SocketErrorException).ErrorCode;
                //对方关闭了Socket
                if (errorCode == SocketError.ConnectionAborted)
                {
                    FireError(FileTransferStatus.Interrupted, null);
                }
                //对方非正常下线
                if (errorCode == SocketError.ConnectionReset)
                {
                    //传输前,对方非正常下线.
                    FireError(FileTransferStatus.NotConnectToHost);
                }
                //对方正常下线.
                if (errorCode == SocketError.Success)
                {
                    if (!IsTransferCompleted)
                    {
                        if (Socks5Socket != null && Socks5Socket.Interupted)
                        {
                            return;
                        }
                        FireError(FileTransferStatus.NotConnectToHost);
                    }
                }
            }
        }

        public override void CancelTransfer()
        {
            // Does not call the base version; Interupt or the upload-cancel callback sets the
            // Interupted flag instead.
            CancelTransfer(FileTransferStatus.CanceledBySender, null);
        }

        protected override void DoDispose()
        {
            // Closes the file before the socket.
            CloseFileStream();
            CloseSocks5Socket(null);
        }



        /// <summary>
        /// Set to false before cancelling to keep the chat cancel message from being sent.
        /// </summary>
        public bool NotifyWhenCancelled
        {
            get { return this.notifyWhenCancelled; }
            set { this.notifyWhenCancelled = value; }
        }


        /// <summary>
        /// 附加在Thumnail文件传送上的传输方式.
        /// </summary>
        private Data TransferFormData
        {
            get
            {

                // Returns null only when TargetJid is null; otherwise it builds a new form on
                // every read.
                if (TargetJid == null)
                    return null;

                // A submit form whose "targets" field lists every target Jid, followed by
                // ExtentField when it is set.
                Data data = new Data(XDataFormType.submit);
                Field field = new Field("targets", "TargetJid", FieldType.Jid_Multi);
                foreach (Jid j in targetJids)
                {
                    field.AddValue(j);
                }
                data.AddChild(field);
                if (ExtentField != null)
                    data.AddChild(ExtentField);
                return data;
            }
        }
    }
}
