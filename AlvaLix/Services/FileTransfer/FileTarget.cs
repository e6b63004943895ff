/*
 * Receives one file over XMPP as the target side. For an online transfer, ReplyInitiate accepts
 * the offer: AcceptReceive answers with the bytestreams method and starts a five-second watchdog,
 * then connection_OnIq and HandleStreamHost connect to the first reachable proxy. Offline files
 * and chat images instead send an offline IQ to the server, and its result callback calls
 * ConnectToHost. Data is written to a .tmp file, which is renamed to its real extension only when
 * the received byte count equals the announced size.
 */
using AlvaLix.Entities;
using AlvaLix.Enums;
using AlvaLix.Tools.IM;
using AlvaLix.Xmpp.Protocol.Iq.offline;
using agsXMPP;
using agsXMPP.Exceptions;
using agsXMPP.protocol;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.bytestreams;
using agsXMPP.protocol.extensions.featureneg;
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP.protocol.extensions.si;
using agsXMPP.protocol.x.data;
using agsXMPP.Xml.Dom;
using AlvaLix.Daos.Local;
using AlvaLix.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.Threading;
using AlvaLix.Entities.Impl;
using Ws=System.Windows.Forms;
using AlvaLix.Services.Impl;
using File = System.IO.File;

namespace AlvaLix.Services.FileTransfer
{
    /// <summary>
    /// 文件传送目标方
    /// </summary>
    public class FileTarget : FileTransferBase, IFileTarget
    {
        /// <summary>
        /// This extension is used while bytes arrive. The real extension is held in fileExtName and
        /// restored on a complete disconnect.
        /// </summary>
        private static readonly string TMP_FILE_EXTENSION = ".tmp";
        /// <summary>文件接收时间</summary>
        private static readonly int RECEIVE_TIME_OUT = 5000;
        /// <summary>接收到的文件描述信息</summary>
        private ReceiveFileMessage msg;
        /// <summary>文件在本地的保存位置</summary>
        private string saveFilePath = string.Empty;
        /// <summary>是否应该通知发送方目标方已经接收到，发送端退出kcSecure之后接收端不应该通知发送方的“已发送结果”。</summary>
        private bool notifyResultToSender = true;
        /// <summary>
        /// 默认文件接收地址
        /// </summary>
        private string defaultRecFilePath = string.Empty;
        /// <summary>离线文件传送的类型</summary>
        private FileElementTag offlineType = FileElementTag.None;
        /// <summary>记录网络不稳定后端口假死和读写阻塞的线程</summary>
        private Thread waitReceiveDataThread;
        /// <summary>文件传送过程中目标端返回的form表单数据</summary>
        private Data transferFormData;
        /// <summary>
        /// 文件的扩展名
        /// </summary>
        private string fileExtName = string.Empty; 
        #region 构造函数

        /// <summary>
        /// 发送图片的构造函数
        /// </summary>
        /// <param name="fileMessage"></param>
        public FileTarget(Jid initiatorJid, ReceiveFileMessage fileMessage, bool notifyResultToSender)
            : base(fileMessage.Initiator, new Jid[] { Connection.MyJID })
        {
            // The base initiator comes from fileMessage.Initiator. No save path is preset here, so
            // DoSocks5Socket_OnConnect falls back to DefaultRecFilePath.
            this.msg = fileMessage;
            this.notifyResultToSender = notifyResultToSender;
            // Only this constructor subscribes to Connection.OnIq. Without the subscription, the
            // streamhost list for an online transfer is never handled; DoDispose removes the
            // handler.
            Connection.OnIq += connection_OnIq;
            FileName = fileMessage.FileName;
            // Holds the user's configured folder. When this is empty, DefaultRecFilePath falls
            // back to a ReceivedFiles folder.
            this.defaultRecFilePath = ManagerFacade.SessionManager.Myself.UserBaseSetting.FilePath;
        }

        /// <summary>
        /// 图片接收构造函数
        /// </summary>
        /// <param name="fileMessage"></param>
        public FileTarget(ReceiveFileMessage fileMessage) : this(Connection.Server, Connection.MyJID, fileMessage, true)
        {
        }

        public FileTarget(Jid initiatorJid, Jid targetJid, ReceiveFileMessage fileMessage, bool notifyResultToSender)
            : base(initiatorJid, new Jid[] { targetJid })
        {
            this.notifyResultToSender = notifyResultToSender;
            // Presetting saveFilePath from the message makes DoSocks5Socket_OnConnect keep this
            // path, and SaveAs then compares it with the default path.
            this.saveFilePath = fileMessage.FileFullName;
            this.msg = fileMessage;
            FileName = fileMessage.FileName;
            this.defaultRecFilePath = ManagerFacade.SessionManager.Myself.UserBaseSetting.FilePath;
        }
        #endregion

        #region 对fileMessage修改(如果文件重复)后给外界提供可以获取事实保存地址的接口
        /// <summary>
        /// 文件保存的路径,返回的应该是xxxx,tmp等待,目的是为了防止另存为或者相同文件的时候修改本对象
        /// 中的数据
        /// </summary>
        public string SaveFilePath
        {
            get { return saveFilePath; }
            set { saveFilePath = value; }
        }

        /// <summary>
        /// 判断是否文件的接受者正在另存为
        /// </summary>
        private bool SaveAs
        {
            // True whenever the save path differs from the default path, including by letter case.
            // Reading DefaultRecFilePath also creates the receive folder if it is missing.
            get { return (string.Compare(this.DefaultRecFilePath, this.SaveFilePath, false) != 0); }
        }

        #endregion

        #region 重写FileTransferBase抽象类中的方法
        /// <summary>
        /// 文件发送端网络异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        protected override void DoSocks5Socket_OnError(object sender, Exception ex)
        {
            // A socket error with code 10054 becomes Interrupted, 10061 becomes NotConnectToHost,
            // and any other code is rethrown. Exceptions of other types fall through with no
            // action.
            if (ex is SocketException)
            {
                SocketException exSockt = ex as SocketException;
                //发送端socket关闭，主动关闭了socket
                if (exSockt.ErrorCode == 10054)
                {
                    this.FireError(FileTransferStatus.Interrupted);
                }
                else if (exSockt.ErrorCode == 10061)
                {
                    this.FireError(FileTransferStatus.NotConnectToHost);
                }
                else
                {
                    throw ex;
                }
            }
            else if (ex is SocketErrorException)
            {
                // An aborted or reset connection is reported as OverwriteFileInUse. A Success code
                // counts as an orderly close and is reported as Interrupted only while
                // IsTransferCompleted is false.
                SocketError exSocketError = (ex as SocketErrorException).ErrorCode;
                if (exSocketError == SocketError.ConnectionAborted || exSocketError == SocketError.ConnectionReset)
                {
                    this.FireError(FileTransferStatus.OverwriteFileInUse);
                }
                else if (exSocketError == SocketError.Success)
                {
                    //// 在传输在对方没有关闭端口并没有传输完文件的情况下主动关闭端口会触发此方法
                    if (!this.IsTransferCompleted)
                    {
                        this.FireError(FileTransferStatus.Interrupted);
                    }
                }
                else
                {
                    throw ex;
                }
            }
        }
        
        protected override void DoSocks5Socket_OnReceive(object sender, byte[] data, int count)
        {
             // FileStream is null when the status was Waiting or opening the .tmp file failed. In
             // that case bytes are still counted but not stored.
             if (this.FileStream != null)
            {
                this.FileStream.Write(data, 0, count);
                // Flushing after each chunk keeps the .tmp file on disk in step with
                // TransmittedSize.
                this.FileStream.Flush();
            }

             // FileMessage returns msg, so this locks the same object whose TransmittedSize is
             // updated.
             lock (this.FileMessage)
             {
                 this.msg.TransmittedSize += count;
             }

            // Progress is raised only when the Seconds part of the elapsed time is at least 1. For
            // example, 1.4 s since LastProgressUpdate fires an update and 0.9 s does not.
            TimeSpan interval = DateTime.Now - this.LastProgressUpdate;
            if (interval.Seconds >= 1)
            {
                this.FireProgressChanged();
            }

            // When the socket reports Interupted, the stream is closed after this chunk, so later
            // data is counted but no longer written.
            if (Socks5Socket.Interupted)
            {
                this.CloseFileStream();
            }
        }

        protected override void DoSocks5Socket_OnDisconnect(object sender, Exception ex)
        {
            // The stream is closed first so the .tmp file is complete and released before it is
            // renamed.
            this.CloseFileStream();

            // Completion is judged only by byte count. For example, 1,048,576 of 1,048,576 bytes
            // renames x.tmp back to x.gif and raises the completion events, while any shortfall
            // leaves the .tmp file and raises nothing here.
            if (msg.TransmittedSize == msg.FileSize)
            {
                string newFileName = Path.ChangeExtension(this.saveFilePath, fileExtName);
                FileInfo fi = new FileInfo(this.saveFilePath);
                fi.MoveTo(newFileName);
                this.saveFilePath = newFileName;

                this.FireProgressChanged();
                this.FireTransferCompleted(this.saveFilePath);
                this.RaiseTransferCompelted();

                // Only a completed offline file transfer created with notifyResultToSender reports
                // back, to the sender by chat message and to the server by IQ. Chat images and
                // online transfers send neither.
                if (msg.IsOffline && this.offlineType == FileElementTag.TransferFile && this.notifyResultToSender)
                {
                    // This order is required: NotifyServerReceived sets offlineType to
                    // GetReceiveResult, and NotifyInitiorReceived reads offlineType to choose the
                    // success message type.
                    this.NotifyInitiorReceived();
                    this.NotifyServerReceived();
                }
            }
        }

        protected override void DoSocks5Socket_OnConnect(object sender)
        {
            StartTransfer();
            // An empty path means nothing was preset by the four-argument constructor or the
            // SaveFilePath setter. The default path is then used, which makes SaveAs false.
            if (string.IsNullOrEmpty(this.saveFilePath))
            {
                this.saveFilePath = DefaultRecFilePath;
            }

            // With status Waiting no file is opened, so received bytes are counted but discarded.
            if (msg.Status != FileTransferStatus.Waiting)
            {
                try
                {
                    // A user-chosen path overwrites an existing file of that name. The default
                    // path instead gets a (1) suffix from IfSameChangeFileName.
                    if (this.SaveAs)
                    {
                        if (File.Exists(this.saveFilePath))
                        {
                            try
                            {
                                File.Delete(this.saveFilePath);
                            }
                            catch (UnauthorizedAccessException ex)
                            {
                                // A failed delete is reported and logged, and execution still goes
                                // on to open the .tmp file below.
                                FireError(FileTransferStatus.OverwriteFileInUse);
                                string errorInfo = string.Format(" 接收文件时，删除同名文件失败{0} ：\r\n" + ex.Message, this.saveFilePath);
                                LogManager.AddError(errorInfo);
                            }
                        }
                    }
                    else
                    {
                        //// 改文件名ib2jb2.gif -> ib2jb2(1).gif
                        IfSameChangeFileName();
                    }
                    // The real extension is captured after any renaming, and then the path is
                    // switched to .tmp. For example, report(1).pdf is written as report(1).tmp.
                    fileExtName = Path.GetExtension(this.saveFilePath);
                    this.saveFilePath = Path.ChangeExtension(this.saveFilePath, TMP_FILE_EXTENSION);
                    // FileMode.Create truncates any existing .tmp file with the same name.
                    this.FileStream = new FileStream(this.saveFilePath, FileMode.Create);    
                }
                catch (IOException ex)
                {
                    // After an IO failure FileStream stays null, so the transfer runs without
                    // writing data. The error is only logged, not raised to listeners.
                    this.CloseFileStream();
                    string errorInfo = string.Format(" 接收文件失败{0} ：\r\n" + ex.Message, this.saveFilePath);
                    LogManager.AddError(errorInfo);
                }
            }
        }

        #endregion

        /// <summary>
        /// 记录默认文件接收地址
        /// </summary>
        public string DefaultRecFilePath
        {
            get
            {
                string savePath = string.Empty;
                if (string.IsNullOrEmpty(this.defaultRecFilePath))
                {
                    // Falls back to a ReceivedFiles folder under the user's directory when no
                    // folder is configured. The folder is created on every read if it is missing.
                    savePath = Path.Combine(ManagerFacade.SessionManager.Myself.DirectoryPath, "ReceivedFiles");
                }
                else
                {
                    savePath = this.defaultRecFilePath;
                }
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
                // Only the last segment of the message's file name is used. For example, folder
                // D:\Recv and name dir/a.gif give D:\Recv\a.gif.
                return Path.Combine(savePath, Path.GetFileName(msg.FileName));
            }
            set
            {
                this.defaultRecFilePath = value;
            }
        }
        /// <summary>
        /// 记录接受到的文件描述信息的对象
        /// </summary>
        public override IFileChatMessage FileMessage
        {
            get { return this.msg; }
        }
        /// <summary>
        /// file在初始化的时候指定对象
        /// </summary>
        public override string Sid
        {
            get { return msg.Sid; }
        }

        protected override void DoDispose()
        {
            // Removes the OnIq handler added by the three-argument constructor, then closes the
            // file and the socket. Removing a handler that was never added has no effect.
            if (Connection != null)
            {
                Connection.OnIq -= connection_OnIq;
            }

            this.CloseFileStream();
            this.CloseSocks5Socket(null);
        }

        /// <summary>
        /// 文件描述信息的完成路径
        /// </summary>
        public override string FileFullName
        {
            get
            {
                // Before a path is chosen this returns the message's file name. Afterwards it
                // returns saveFilePath, which ends in .tmp during reception and has the real
                // extension after completion.
                if (string.IsNullOrEmpty(saveFilePath))
                {
                    return msg.FileName;
                }
                return saveFilePath;
            }
            set
            {
                // The setter writes to the base class, while the getter reads saveFilePath, so a
                // value set here is not what this getter returns.
                base.FileFullName = value;
            }
        }
        #region IFileTarget 成员
        /// <summary>
        /// 对文件传送请求的回复,并开始进行文件的传送
        /// </summary>
        /// <param name="accepted"></param>
        public void ReplyInitiate(bool accepted)
        {
            // When the user is offline, neither an acceptance nor a refusal is sent.
            if (!((Chatter)ManagerFacade.SessionManager.Myself).IsOnline)
            {
                return;
            }

            if (accepted)
            {
                AcceptReceive();
            }
            else
            {
                RefuseReceive();
            }
        }

        /// <summary>
        /// 接收图片
        /// </summary>
        public void GetChatImage()
        {
            // Only ensures the Images folder exists before asking the server for the image. The
            // data's save path still comes from saveFilePath or DefaultRecFilePath.
            string savePath = Path.Combine(ManagerFacade.SessionManager.Myself.DirectoryPath, "Images");
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }

            SendIqForOfflineFile(FileElementTag.GetChatImage);
        }

        public void CancelWhenDownloading()
        {
            if (!((Chatter)ManagerFacade.SessionManager.Myself).IsOnline)
            {
                return;
            }

            // Sends a new CancelTransFile IQ to the server, built from the message's sid, name and
            // size. The socket and file are not closed here.
            IQ iq = CreateTransIQ(FileElementTag.CancelTransFile, msg.Sid, msg.FileName, msg.FileSize);
            Connection.Send(iq);
        }
        #endregion
        #region 私有方法

        private void connection_OnIq(object sender,IQ iq)
        {
            //// 获取用于传送文件的代理节点（停止文件传输等情况）
            if (iq.Query != null && iq.Query.GetType() == typeof(ByteStream))
            {
                ByteStream bs = (ByteStream)iq.Query;

                //// 此处过滤掉传送头像时的streamhost信息
                if (bs.Sid == msg.Sid)
                {
                    //// 在新线程中依次尝试连接streamhost中描述的代理
                    Thread loopThread = new Thread(() => HandleStreamHost(bs, iq));
                    // Each host attempt can block for up to the 5000 ms connect timeout, so the
                    // loop runs on its own thread instead of the IQ event's thread.
                    loopThread.Name = "LoopStreamHosts";
                    loopThread.Start();
                }
            }
        }

        private void HandleStreamHost(ByteStream bs, IQ iq)
        {
            // A streamhost offer means the sender answered, so the watchdog started by
            // AcceptReceive is aborted before it can raise Interrupted.
            if (waitReceiveDataThread != null)
            {
                waitReceiveDataThread.Abort();
                waitReceiveDataThread = null;
            }

            if (null != bs) //// 在个人是离线文件发送过程中可能会不发送streamhost节点
            {
                JEP65Socket socks5Socket = Socks5Socket;
                StreamHost[] streamHosts = bs.GetStreamHosts();
                bool connected = false;
                // Hosts are tried in the order offered. The first one that connects is reported
                // back with streamhost-used, and the loop stops.
                foreach (StreamHost item in streamHosts)
                {
                    if (null != item.Host)
                    {
                        string host = item.Host;

                        //// #17245 文件发送不能修改proxy ip
                        if (host == Proxy)
                        {
                            host = RelativeProxy;
                        }

                        socks5Socket.Address = host;
                        socks5Socket.Port = item.Port;
                        socks5Socket.ConnectTimeout = 5000;
                        // Socket errors are suppressed during each attempt, so a failed host does
                        // not report an error before the next host is tried.
                        this.IgnoreSocks5Error = true;
                        socks5Socket.SyncConnect();
                        this.IgnoreSocks5Error = false;
                        connected = socks5Socket.Connected;
                        if (connected)
                        {
                            this.SendStreamHostUsedResponse(item, iq);
                            break;
                        }
                    }
                }

                //// 服务器streamhost中描述的代理都连不通，复位文件传送端对话框
                if (!connected)
                {
                    // When no host connects, including when the list is empty, the sender gets an
                    // item-not-found error and listeners get ProxySocks5Error.
                    this.ResponseError(iq, ErrorCondition.ItemNotFound, ErrorCode.NotFound, ErrorType.cancel);
                    this.FireError(FileTransferStatus.ProxySocks5Error);
                }
            }
        }

        /// <summary>
        /// 错误信息的反馈
        /// </summary>
        /// <param name="setIq"></param>
        /// <param name="condition"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        private void ResponseError(IQ setIq, ErrorCondition condition, ErrorCode code, ErrorType type)
        {
            // Mirrors the request by swapping To and From and keeping the same id, so the peer can
            // match the error to its set IQ.
            IQ iq = new IQ();
            iq.To = setIq.From;
            iq.From = setIq.To;
            iq.MsgId = setIq.MsgId;
            iq.Type = IqType.error;
            iq.Error = new agsXMPP.protocol.client.Error(condition);
            iq.Error.Code = code;
            iq.Error.Type = type;
            Connection.Send(iq);
        }
        /// <summary>
        /// 将代理地址返回到发送端
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="iq"></param>
        private void SendStreamHostUsedResponse(StreamHost sh, IQ iq)
        {
            // The result goes to msg.From with the request's id and the JID of the host that
            // connected.
            ByteStreamIq response = new ByteStreamIq(IqType.result, msg.From);
            response.MsgId = iq.MsgId;
            response.Query.StreamHostUsed = new StreamHostUsed(sh.Jid);
            Connection.Send(response);
        }

        /// <summary>
        /// 保存目录中已有同名文件时修改保存的文件名
        /// </summary>
        private void IfSameChangeFileName()
        {
            if (string.IsNullOrEmpty(saveFilePath))
            {
                // An empty path cannot be split into folder and name, so the method throws instead
                // of renaming.
                throw new ArgumentNullException("文件路径不能为空");
            }

            string fileExtName = Path.GetExtension(this.saveFilePath);
            string pureFileName = Path.GetFileNameWithoutExtension(this.saveFilePath);
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(this.saveFilePath));
            // A candidate must share the base name, have the same extension or .tmp, and its name
            // without extension must be the base name plus zero or more (1). The longest match
            // wins. For example, saving a.gif with a.gif and a(1).gif present gives a(1)(1).gif,
            // and with only a.tmp present gives a(1).gif.
            FileInfo[] existFileInfo = dir.GetFiles(pureFileName + "*", SearchOption.TopDirectoryOnly);

            //// 搜索当前已经存在的文件，获取拥有同样扩展名的和相对应的临时文件
            //// 为了防止正好有整数文件覆盖
            FileInfo fi = existFileInfo.Where(f => (f.Extension.Equals(fileExtName) || f.Extension.Equals(TMP_FILE_EXTENSION))
                && Regex.IsMatch(Path.GetFileNameWithoutExtension(f.Name), "^" + Regex.Escape(pureFileName) + @"(\(1\))*$", RegexOptions.IgnoreCase))
                .OrderByDescending(f => f.Name.Length).FirstOrDefault();
            // With no match, saveFilePath is left as it is.
            if (fi != null)
            {
                saveFilePath = Path.Combine(dir.FullName, Path.GetFileNameWithoutExtension(fi.FullName) + "(1)" + fileExtName);
            }
        }
        /// <summary>
        /// 接受文件的传送
        /// </summary>
        private void AcceptReceive()
        {
            if (msg.IsOffline)
            {
                // An offline file is fetched through the server, and the actual connection happens
                // later in TransIqCallback.
                this.SendIqForOfflineFile(FileElementTag.TransferFile);
            }
            else
            {
                FeatureNeg featureneg = msg.Si.FeatureNeg;
                if (null != featureneg)
                {
                    Data data = featureneg.Data;
                    if (null != data)
                    {
                        // Only an offer whose negotiation form has exactly one field listing the
                        // bytestreams method is answered. Any other offer returns with no reply
                        // and no error.
                        Field[] fieldArr = data.GetFields();
                        //// IQ iq parse several field
                        if (fieldArr.Length == 1) //// stream-method与si-profile通信类型
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            foreach (Option option in fieldArr[0].GetOptions())
                            {
                                string optionValue = option.GetValue();
                                // Dictionary.Add throws ArgumentException if the same option value
                                // appears twice in the offer.
                                dic.Add(optionValue, optionValue);
                            }

                            if (dic.ContainsKey("http://jabber.org/protocol/bytestreams"))
                            {
                                //// IQ rs
                                SIIq rsSi = new SIIq();
                                // The result reuses the offer's id with To and From swapped, so
                                // the initiator can match it to its stream-initiation request.
                                rsSi.MsgId = msg.Iq.MsgId;
                                rsSi.From = msg.Iq.To;
                                rsSi.To = msg.Iq.From;
                                rsSi.Type = IqType.result;

                                rsSi.SI.FeatureNeg = new FeatureNeg();
                                rsSi.SI.FeatureNeg.Data = new Data();
                                rsSi.SI.FeatureNeg.Data.Type = XDataFormType.submit;
                                Field rsField = new Field();
                                rsField.Var = "stream-method";
                                rsField.AddValue("http://jabber.org/protocol/bytestreams");
                                rsSi.SI.FeatureNeg.Data.AddField(rsField);

                                Connection.Send(rsSi);

                                //// 当接收方收到后发送响应报文后发送端发现网络故障会直接把本端口关闭，下面是为了防止网络
                                //// 故障时可能出现的假死形式，通过新开一个线程平时读写阻塞和端口的假死的时间
                                waitReceiveDataThread = new Thread(WaitReceiveData);
                                waitReceiveDataThread.IsBackground = true;
                                waitReceiveDataThread.Start();
                            }
                        }
                    }
                }
            }
        }

        private void WaitReceiveData()
        {
            try
            {
                // HandleStreamHost aborts this thread while it sleeps. The abort is caught and the
                // method returns without raising an error.
                Thread.Sleep(RECEIVE_TIME_OUT);
            }
            catch (ThreadAbortException)
            {
                return;
            }
            this.FireError(FileTransferStatus.Interrupted);
        }
        /// <summary>
        /// 拒绝文件的传送
        /// </summary>
        private void RefuseReceive()
        {
            if (msg.IsOffline)
            {
                // An offline refusal tells the server with a RefuseFile IQ and the sender by chat
                // message. Because offlineType is then RefuseFile, that message uses
                // ChatImageMessage and ends in False.
                this.SendIqForOfflineFile(FileElementTag.RefuseFile);
                this.NotifyInitiorReceived();

            }
            else
            {
                // An online refusal answers the offer IQ with a not-acceptable error and copies
                // the offer's id onto the message.
                this.ResponseError(msg.Iq, ErrorCondition.NotAcceptable, ErrorCode.NotAcceptable, ErrorType.auth);
                msg.MsgId = msg.Iq.MsgId;
            }
        }
        /// <summary>
        /// 发送离线文件传送所需要的iq报文
        /// </summary>
        /// <param name="offlineType"></param>
        private void SendIqForOfflineFile(FileElementTag offlineType)
        {
            IQ iq=null;
            if (offlineType == FileElementTag.None)
            {
                return;
            }

            // Stored because TransIqCallback, NotifyInitiorReceived and
            // DoSocks5Socket_OnDisconnect all branch on it.
            this.offlineType = offlineType;
            // When the original offline IQ is available it is reused: its tag is changed,
            // direction swapped, type set to set and a new id generated. Its data form is stored
            // as TransferFormData for IQs that CreateTransIQ builds later.
            if (msg != null && msg.Iq != null && msg.Iq.Query != null)
            {
                (msg.Iq.Query as OfflineQuery).Tag = offlineType;
                msg.Iq.SwitchDirection();
                msg.Iq.Type = IqType.set;
                msg.Iq.GenerateId();
                iq = msg.Iq;
                this.TransferFormData=msg.Iq.Query.SelectSingleElement<Data>();
            }
            else
            {
                iq = CreateTransIQ(offlineType, msg.Sid, msg.FileName, msg.FileSize);
            }
            
            // Only transfer and chat-image requests wait for the server's reply through
            // TransIqCallback. Other tags are sent without a callback.
            if (this.offlineType == FileElementTag.TransferFile || this.offlineType == FileElementTag.GetChatImage)
            {
                Connection.IqGrabber.SendIq(iq, new IqCB(this.TransIqCallback));
            }
            else
            {
                Connection.Send(iq);
            }
        }

        private OfflineTransIq CreateTransIQ(FileElementTag offlineType, string sid, string fileName, long fileSize)
        {
            // Addressed to the server, not the sender. It carries an SI element with the file
            // name, size and sid under the file-transfer profile.
            OfflineTransIq iq = new OfflineTransIq(IqType.set);
            iq.From = Connection.MyJID;
            iq.To = new Jid(Connection.Server);

            SI si = new SI();
            si.File = new agsXMPP.protocol.extensions.filetransfer.File(fileName, fileSize);
            si.Profile = "http://jabber.org/protocol/si/profile/file-transfer";
            si.Id = sid;
            iq.Query.Tag = offlineType;
            iq.Query.AddChild(si);

            // The TransferFormData getter builds an initiator form when none is stored, so a form
            // is added whenever InitiatorJid is set.
            if (this.TransferFormData != null)
            {
                iq.Query.AddChild(this.TransferFormData);
            }
            return iq;
        }

        private void TransIqCallback(object sender, IQ iq, object data)
        {
            // A result makes transfer and chat-image requests connect to the host.
            if (iq.Type == IqType.result)
            {
                if ((this.offlineType == FileElementTag.TransferFile || this.offlineType == FileElementTag.GetChatImage))
                {
                    this.ConnectToHost(null);
                }
            }
            else if (iq.Type == IqType.error)
            {
                // An item-not-found error maps to NotConnectToHost and any other error to
                // ProxySocks5Error. The transfer is cancelled before listeners are told.
                FileTransferStatus status = FileTransferStatus.NotConnectToHost;
                if (iq.Error.Condition == ErrorCondition.ItemNotFound)
                {
                    status = FileTransferStatus.NotConnectToHost;
                }
                else
                {
                    status = FileTransferStatus.ProxySocks5Error;
                }
                this.CancelTransfer();
                this.FireError(status);
            }
        }
        /// <summary>
        /// 通知发送端目标端已经接收到消息
        /// </summary>
        private void NotifyInitiorReceived()
        {
            bool sendSuccess = (this.offlineType == FileElementTag.TransferFile);
            CustomMsgType customMsgType = sendSuccess ? CustomMsgType.OfflineFileAcceptSuccess : CustomMsgType.ChatImageMessage;
            // The content is the file name, the size formatted by StringUtils.HRSize and True or
            // False, joined by semicolons.
            string msgContent = this.FileMessage.FileName + ";" + StringUtils.HRSize(this.FileMessage.FileSize) + ";" + sendSuccess;
            Message messageS = MsgExtensionFactory.Create(MessageType.chat, InitiatorJid, customMsgType, msgContent);
            Connection.Send(messageS);
        }
        /// <summary>
        /// 通知发送端已经接收到
        /// </summary>
        private void NotifyServerReceived()
        {
            // Overwrites offlineType, so code that reads it afterwards sees GetReceiveResult. For
            // that reason NotifyInitiorReceived must run before this method.
            this.offlineType = FileElementTag.GetReceiveResult;
            IQ iq = CreateTransIQ(this.offlineType, this.FileMessage.Sid, this.FileMessage.FileName, this.FileMessage.FileSize);
            Connection.Send(iq);
        }

        private Data TransferFormData
        {
            set
            {
                this.transferFormData = value;
            }
            get
            {
                // A stored form, such as one taken from the original offline IQ, takes priority.
                // Otherwise every read builds a new submit form with an initiator field holding
                // InitiatorJid and, if present, ExtentField.
                if (this.transferFormData != null)
                {
                    return this.transferFormData;
                }
                if (this.InitiatorJid == null)
                {
                    return null;
                }
                Data data = new Data(XDataFormType.submit);
                Field field = new Field("initiator", "InitiatorJid", FieldType.Jid_Multi);
                field.AddValue(this.InitiatorJid);
                data.AddChild(field);

                //// 加上网络质量检测的报告的域
                if (ExtentField != null)
                {
                    data.AddChild(ExtentField);
                }
                return data;
            }
        }
       #endregion
    }
}
