/*
 * Keeps a single XMPP client session for the application: it logs an account in, tracks the user's
 * own online status, and reconnects on a timer after a connection drops. Login fills the one
 * connection built by the constructor and opens it. The connection's events then drive the state.
 * OnLogin restores the saved status, and OnClose marks the user offline and, unless the user chose
 * to go offline, starts the reconnect timer that reopens the connection. HandleNewState and
 * SendMyPresence carry status changes from the user out to the server, the company structure and
 * the work groups.
 */
using System;
using System.Linq;
using System.Threading;
using agsXMPP;
using agsXMPP.Net;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.chatter;
using agsXMPP.protocol.iq.disco;
using agsXMPP.protocol.x.muc;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services.Impl;
using AlvaLix.Setting;
using AlvaLix.Util;
using AlvaLix.Xmpp;

namespace AlvaLix.Services
{
    public class SessionManager
    {
        private NetSetting netSetting = NetSetting.Instance;

        private XmppSession xmppSession;

        /// <summary>
        /// Records why the last disconnect happened; OnClose reads it to choose between
        /// reconnecting and staying offline, and OnLogin resets it to NONE.
        /// </summary>
        private OfflineCondition offlineCondition = OfflineCondition.NONE;
        /// <summary>
        /// The status to restore after a reconnect; null until the first login or status change,
        /// which tells OnLogin not to send a presence.
        /// </summary>
        private System.Nullable<OnlineStatus> onlineState = null;

        private MyselfChatter myself;

        private DiscoManager discoManager;
        private MucManager mucManager;
        private ChatterManager chatterManager;

        /// <summary>
        /// Used in seconds both as the keep-alive interval and as the reconnect timer period, so
        /// the default of 11 means a tick every 11000 ms.
        /// </summary>
        private int INTERVAL = 11;
        /// <summary>
        /// Starts at int.MaxValue, so KeepLoginTick's limit check can never pass and retries go on
        /// until a login stops the timer.
        /// </summary>
        private int reConnectCount = int.MaxValue;

        // REGION 帐户状态
        public XmppSession Session
        {
            get { return xmppSession; }
        }

        private LocalAccount account;
        public LocalAccount Account
        {
            get
            {
                return account;
            }
        }

        public event EventHandler<BoolEventArgs> GetWordEnabledChanged;

        /// <summary>
        /// 是否已经登录
        /// </summary>
        private bool isLogin;
        public bool IsLogin
        {
            get { return isLogin; }
            set { isLogin = value; }
        }

        private bool inputStatusSensitive;
        public bool InputStatusSensitive
        {
            get { return inputStatusSensitive; }
            set { inputStatusSensitive = value; }
        }

        /// <summary>
        /// 能否抓屏
        /// </summary>
        private bool getWord;
        public bool GetWord
        {
            get { return getWord; }
            // Raises GetWordEnabledChanged on every assignment, even when the value does not
            // change.
            set {
                getWord = value;
                if (GetWordEnabledChanged != null)
                {
                    GetWordEnabledChanged(this, new BoolEventArgs(getWord));
                }
            }
        }
        // ENDREGION

        public ChatterManager ChatterManager
        {
            get
            {
                // Created on first use around the current connection; later calls return the same
                // manager.
                if (chatterManager == null)
                {
                    chatterManager = new ChatterManager(XmppConnection);
                }
                return chatterManager;
            }
        }

        private Timer keepLoginTimer;
        public MyselfChatter Myself
        {
            get { return myself; }
        }

        public string Server
        {
            get { return XmppConnection.Server; }
        }

        public string WorkGroupService
        {
            // Builds the conference service name by putting "conference." in front of the
            // connected server's name.
            get { return "conference."+Server; }
        }


        private string relativeServer;
        public string RelativeServer
        {
            get { return relativeServer; }
        }

        public XmppClientConnection XmppConnection
        {
            get { return xmppSession.XmppConnection; }
        }

        public bool Disconnected
        {
            get
            {
                // Reads myself, which stays null until the first successful login.
                return !Myself.IsOnline;
            }
        }

        public DiscoManager DiscoManager
        {
            get
            {
                if (discoManager == null)
                {
                    discoManager = new DiscoManager(XmppConnection);
                }
                return discoManager;
            }
        }

        private PresenceManager presenceManager;
        public PresenceManager PresenceManager
        {
            get
            {
                if (presenceManager == null)
                {
                    presenceManager = new PresenceManager(XmppConnection);
                }
                return presenceManager;
            }
        }

        private static SessionManager instance;
        public static SessionManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created lazily on first access; every caller shares this one session manager
                    // and its one connection.
                    instance = new SessionManager();
                }
                return instance;
            }
        }

        public MucManager MucManager
        {
            get
            {
                if (mucManager == null)
                {
                    mucManager = new MucManager(XmppConnection);
                }
                return mucManager;
            }
        }

        private SessionManager() 
        {
            // The connection object is built once and reused for every later login and reconnect,
            // so the event handlers are attached only here.
            XmppClientConnection conn = new XmppClientConnection();
            InitConnectionProperties(conn);
            InitConnectionEvent(conn);
            xmppSession = XmppSession.CreateInstance(conn);
        }

        private XmppClientConnection InitConnection(NetSetting netSetting, LocalAccount account, string productName, string productVersion)
        {
            // Only this method assigns relativeServer, so IsInLan and OpenConnection depend on
            // Login having run first.
            relativeServer = netSetting.Server;
            // The XMPP resource is the product name and version joined by a space, for example
            // "Client 2.1".
            string resource = productName + " " + productVersion;
            account.Server = relativeServer;
            string userName = account.UserName;

            this.account = account;

            XmppClientConnection conn = XmppConnection;

            conn.Server = relativeServer;
            conn.Port = netSetting.Port;
            conn.Resource = resource;
            // Removes every '@' from the user name rather than splitting at it, so "a@b" becomes
            // "ab".
            conn.Username = userName.Replace("@", string.Empty);
            conn.Password = account.Password;
            conn.UseCompression = false;
            conn.RegisterAccount = false;
            
            // set up the disco info
            // use Entity capabilities
            conn.EnableCapabilities = true;
            conn.Capabilities.Node = "http://www.ag-software.de/miniclient/caps";
            conn.DiscoInfo.AddIdentity(new DiscoIdentity("PC", productName, "Client"));
            conn.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/disco#info"));
            conn.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/disco#items"));
            conn.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/muc"));

            return conn;
        }
        private void InitConnectionProperties(XmppClientConnection connection)
        {
            // Automatic presence is off, so the server sees no status until SendMyPresence runs
            // from OnLogin or HandleNewState.
            connection.AutoAgents = false;
            connection.AutoPresence = false;

            connection.KeepAlive = true;
            connection.KeepAliveInterval = INTERVAL;

            // At construction relativeServer is still null; OpenConnection calls this again after
            // Login has set it.
            connection.Server = relativeServer;
            connection.SocketConnectionType = SocketConnectionType.Direct;
            // Connects directly to the configured server and port without resolving another
            // connect host.
            connection.AutoResolveConnectServer = false;

        }

        private void InitConnectionEvent(XmppClientConnection connection)
        {
            connection.OnReadXml += new XmlHandler(connection_OnReadXml);
            connection.OnWriteXml += new XmlHandler(connection_OnWriteXml);
            connection.OnLogin += new ObjectHandler(connection_OnLogin);
            connection.OnClose += new OnDisconnectHandler(connection_OnClose);
            connection.OnError += new ErrorHandler(connection_OnError);
            connection.OnPresence += new PresenceHandler(connection_OnPresence);
            connection.OnMessage += new MessageHandler(connection_OnMessage);
            connection.OnIq += new IqHandler(connection_OnIq);
            connection.OnAuthError += new XmppElementHandler(connection_OnAuthError);
            connection.OnSocketError += new ErrorHandler(connection_OnSocketError);

            connection.ClientSocket.OnValidateCertificate += new System.Net.Security.RemoteCertificateValidationCallback(ClientSocket_OnValidateCertificate);

            connection.OnXmppConnectionStateChanged += connection_OnXmppConnectionStateChanged;
            connection.OnSaslStart += connection_OnSaslStart;
        }

        public void Login(LocalAccount account, string productName, string productVersion)
        {
            // Stores the account and settings on the shared connection before opening it; the rest
            // of the login happens in connection_OnLogin.
            XmppClientConnection conn = InitConnection(netSetting, account, productName, productVersion);

            conn.Open();
        }
      
        public void OpenConnection()
        {
            
            // Reapplies the base properties and opens again with the server and credentials left
            // by the last Login, which is how reconnects work.
            InitConnectionProperties(XmppConnection);

            XmppConnection.Open();
        }

        

        private void connection_OnSaslStart(object sender, agsXMPP.Sasl.SaslEventArgs args)
        {
            DebugWrite("OnSaslStart");
        }

        private void connection_OnXmppConnectionStateChanged(object sender, XmppConnectionState state)
        {
            DebugWrite("OnXmppConnectionStateChanged("+state+")");
        }

        private bool ClientSocket_OnValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            DebugWrite("OnValidateCertificate");

            // Accepts the server certificate only when the platform reports no SSL policy errors.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private void connection_OnSocketError(object sender, Exception ex)
        {
            DebugWrite("OnSocketError");
            DebugWrite(ex);
        }

        private void connection_OnAuthError(object sender, Element e)
        {
            DebugWrite("OnAuthError");
            // Closes the connection when authentication fails, unless it has already closed;
            // OnClose then applies its reconnect rule.
            if (XmppConnection.XmppConnectionState != XmppConnectionState.Disconnected)
            {
                XmppConnection.Close();
            }
        }

        public void Offline(OfflineCondition condition)
        {
            // A user-chosen disconnect keeps the current status so it can be restored later.
            if (condition == OfflineCondition.ManMade)
            {
                onlineState = myself.OnlineState;
            }

            // The timer is stopped before closing so that no tick reopens the connection in the
            // meantime.
            DestroyKeepLoginTimer();

            // The condition must be set before Close, because OnClose reads it to decide whether
            // to reconnect.
            this.offlineCondition = condition;
            if (XmppConnection != null && XmppConnection.XmppConnectionState != XmppConnectionState.Disconnected)
            {
                XmppConnection.Close();
            }

        }

        public OfflineCondition OfflineCondition
        {
            get { return offlineCondition; }
        }

        private void DestroyKeepLoginTimer()
        {
            if (keepLoginTimer == null)
            {
                return;
            }
            keepLoginTimer.Dispose();
            keepLoginTimer = null;
        }

        

        public int ReConnectInterval
        {
            get { return INTERVAL; }
            set { INTERVAL = value; }
        }

        public int ReConnectCount
        {
            get { return reConnectCount; }
            set { reConnectCount = value; }
        }

        private void StartKeepLoginTimer()
        {
            // Any running timer is disposed first, so at most one reconnect timer exists at a
            // time.
            DestroyKeepLoginTimer();

            TimerCallback tc = new TimerCallback(KeepLoginTick);
            // The first tick comes one full interval after the start, then repeats every interval.
            keepLoginTimer = new Timer(tc, null, INTERVAL * 1000, INTERVAL * 1000);
        }

        int connectCount = 0;

        /// <summary>
        /// Runs on a thread-pool thread; it reopens the connection only while it is Disconnected or
        /// Connecting and leaves other states alone.
        /// </summary>
        private void KeepLoginTick(object state)
        {
            if (XmppConnection != null)
            {
                XmppConnectionState status = XmppConnection.XmppConnectionState;
                if (status == XmppConnectionState.Disconnected ||
                    status == XmppConnectionState.Connecting)
                {
                    OpenConnection();

                    connectCount++;
                    // With a limit of 3, the fourth failed tick resets the counter and stops the
                    // timer; with the default limit this branch never runs.
                    if (connectCount > reConnectCount)//如果连接次数达到限制次数，则清空计数器并且取消连接
                    {
                        connectCount = 0;
                        keepLoginTimer.Dispose();
                        keepLoginTimer = null;
                    }
                }
            }
        }


        void connection_OnIq(object sender, IQ iq)
        {
            DebugWrite("OnIq");
        }

        
        void connection_OnMessage(object sender, Message msg)
        {
            DebugWrite("OnMessage");
        }

        void connection_OnPresence(object sender, Presence pres)
        {
            DebugWrite("OnPresence");
        }
      
        void connection_OnError(object sender, Exception ex)
        {
            DebugWrite("OnError");
            DebugWrite(ex.Message);
        }

        public OnlineStatus? OldOnlineState
        {
            get { return onlineState; }
        }

        void connection_OnClose(object sender, Exception ex)
        {
            // A close before any successful login finds no self chatter, so this method returns
            // early and starts no reconnect timer.
            if ( myself == null )
            {
                return;
            }

            if (myself.OnlineState != OnlineStatus.Offline)
            {
                // Saves the status in effect before the drop, so OnLogin can restore it after a
                // reconnect.
                onlineState = myself.OnlineState;//保存状态

                myself.SetOnlineState(OnlineStatus.Offline);

                // For each chatter whose message window is not open, pending file-receive messages
                // are marked Interrupted, because the transfers cannot go on once the connection
                // is closed.
                foreach (IChatter chatter in Chatter.All.Values)
                {
                    if (chatter.MessageTaskView == null)
                    {
                        var recieveFileMsgs = chatter.UnreadMessageQueue.OfType<ReceiveFileMessage>();

                        //如果聊天窗口没有开启，则将接收文件程序停止
                        var notEmpty = recieveFileMsgs.Count() > 0;
                        if (notEmpty)
                        {
                            foreach (var fm in recieveFileMsgs)
                            {
                                fm.Status = FileTransferStatus.Interrupted;
                            }
                        }
                    }

                }
            }

            // Any cause other than ManMade is recorded as NetError, and the timer then keeps
            // reopening the connection.
            if (offlineCondition != OfflineCondition.ManMade && offlineCondition != OfflineCondition.ManMade)
            {
                offlineCondition = OfflineCondition.NetError;

                StartKeepLoginTimer();
            }
            else
            {
                DestroyKeepLoginTimer();
            }

            DebugWrite("OnClose:" + onlineState);
        }

        void connection_OnLogin(object sender)
        {
            
            if (myself == null)
            {
                // The self chatter is created on the first login only; later reconnects reuse it.
                myself = MyselfChatter.GetInstance(account, XmppConnection.MyJID);
            }

            // On a reconnect, or after an earlier status choice, the saved status is sent as
            // presence, which also tells the work groups.
            if (onlineState != null)
            {
                SendMyPresence(onlineState.Value, true);
            }

            
            if (onlineState != null)
            {
                myself.SetOnlineState(onlineState.Value);
            }
            else
            {
                // On the first login no status was saved, so the chatter's current status becomes
                // the one to restore later.
                onlineState = myself.OnlineState;
            }

            // A successful login ends any reconnect loop and clears the recorded disconnect cause.
            DestroyKeepLoginTimer();
            offlineCondition = OfflineCondition.NONE;

        }

        /// <summary>
        /// Applies a status the user picked: coming back from offline opens the connection and lets
        /// OnLogin send the saved status, choosing offline disconnects with ManMade, and any other
        /// change is sent as presence at once.
        /// </summary>
        public void HandleNewState(OnlineStatus state)
        {

            // Saved first so that OpenConnection's later login restores this exact status.
            this.onlineState = state;

            if (myself.OnlineState == OnlineStatus.Offline
                && state != OnlineStatus.Offline)
            {
                OpenConnection();
            }
            else if (state == OnlineStatus.Offline)
            {
                Offline(OfflineCondition.ManMade);
            }
            else
            {
                SendMyPresence(state, true);
            }
        }

        /// <summary>
        /// 改变在线状态
        /// </summary>
        /// <param name="state"></param>
        public void SendMyPresence(OnlineStatus state, bool needPresWrokGroup)
        {
            // Updates the local self chatter first, then sends the mapped show type with the
            // signature as the presence status text.
            myself.SetOnlineState(state);
            ShowType showType = PresentStatus.ToShowType(state);
            string signature = myself.Signature;
            XmppConnection.Show = showType;
            XmppConnection.Status = signature;
            XmppConnection.SendMyPresence();

            // The same show type and signature are also passed to the company structure manager.
            ManagerFacade.StructureManager.PresentCompany(showType, signature);

            //向公共服务会议室广播用户状态改变
            if (needPresWrokGroup)
            {
                ManagerFacade.WorkGroupManager.PresenceAllWorkGroup();
            }
        }

        /// <summary>
        /// 调试输出
        /// </summary>
        /// <param name="value"></param>
        private void DebugWrite(object value)
        {
        }

        void connection_OnWriteXml(object sender, string xml)
        {
            DebugWrite("OnWriteXml");
            // Outgoing auth and SASL response stanzas are replaced by a placeholder before
            // logging, so credentials never reach the debug log.
            string logged = xml != null && (xml.Contains("<auth") || xml.Contains("<response")) ? "[credentials omitted]" : xml;
            LogManager.AddDebug("OnWriteXml:\r\n" + logged);
        }

        void connection_OnReadXml(object sender, string xml)
        {
            DebugWrite("OnReadXml");
            // Incoming XML is logged in full, with no filtering.
            LogManager.AddDebug("OnReadXml:\r\n" + xml);
        }

        public bool IsInLan()
        {
            string server = relativeServer;
            // Uses the server from the last Login; before any Login, relativeServer is null.
            return server.IsLan();
        }

        public string CompanyId{get;private set;}
    }
}
