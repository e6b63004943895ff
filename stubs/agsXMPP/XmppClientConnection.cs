// Stands in for the agsXMPP library part XmppClientConnection (TCP stream, SASL PLAIN, bind, session, stanza events), written from this project's callers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using agsXMPP.Net;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.caps;
using agsXMPP.protocol.iq.disco;
using agsXMPP.protocol.iq.roster;
using agsXMPP.Sasl;
using agsXMPP.Xml;
using agsXMPP.Xml.Dom;
using AlvaLix.Services.Impl;

namespace agsXMPP
{
    /// <summary>
    /// Open() connects on a thread of its own and logs in (no TLS, no SRV lookup). Stanzas are read on that
    /// thread; events and IqGrabber callbacks are raised in order on one dispatch thread, so a handler may
    /// block on IqGrabber.SendIq(iq) while the reader goes on.
    /// </summary>
    public class XmppClientConnection
    {
        /// <summary>
        /// Each Open creates a ClientSocket that also identifies the link: the reader loop, Closed
        /// and DispatchFor compare it with the socket field, so a link replaced by a later Open
        /// raises no OnClose. The reader sends the stream header and parses top-level elements.
        /// Handle walks the login: features start SASL PLAIN, success restarts the stream, the next
        /// features start resource bind, and the bind reply leads to a session request when one was
        /// offered, then LoggedIn. Every event is queued here and drained by one background thread
        /// that routes handler exceptions to OnError.
        /// </summary>
        private readonly BlockingCollection<Action> events = new BlockingCollection<Action>();
        private readonly object sync = new object();
        private ClientSocket socket;
        private XmppConnectionState state = XmppConnectionState.Disconnected;
        private Timer keepAliveTimer;
        private string bindId, sessionId;
        private bool sessionOffered;

        public XmppClientConnection()
        {
            Port = 5222;
            KeepAlive = true;
            KeepAliveInterval = 120;
            AutoPresence = true;
            ClientSocket = new ClientSocket();
            Capabilities = new Capabilities();
            DiscoInfo = new DiscoInfo();
            IqGrabber = new IqGrabber(this);
            RosterManager = new RosterManager(this);
            PresenceManager = new PresenceManager(this);
            Thread t = new Thread(() => { foreach (Action a in events.GetConsumingEnumerable()) Run(a); });
            t.IsBackground = true;
            t.Name = "XmppEvents";
            t.Start();
        }

        #region settings and state
        public string Server { get; set; }
        public int Port { get; set; }
        public string Resource { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// UseCompression, RegisterAccount, AutoResolveConnectServer and AutoAgents are only stored
        /// in this stub and nothing reads them, unlike agsXMPP, which acts on them with stream
        /// compression, in-band registration, an SRV lookup of the connect server and agent
        /// discovery.
        /// </summary>
        public bool UseCompression { get; set; }
        public bool RegisterAccount { get; set; }
        public SocketConnectionType SocketConnectionType { get; set; }
        public bool AutoResolveConnectServer { get; set; }
        public bool AutoAgents { get; set; }
        public bool AutoPresence { get; set; }
        public bool KeepAlive { get; set; }
        /// <summary>Seconds between whitespace keep-alives.</summary>
        public int KeepAliveInterval { get; set; }
        public bool EnableCapabilities { get; set; }
        public Capabilities Capabilities { get; private set; }
        public DiscoInfo DiscoInfo { get; private set; }
        public ClientSocket ClientSocket { get; private set; }
        public IqGrabber IqGrabber { get; private set; }
        public RosterManager RosterManager { get; private set; }
        public PresenceManager PresenceManager { get; private set; }
        public ShowType Show { get; set; }
        public string Status { get; set; }
        public Jid MyJID { get; private set; }

        public XmppConnectionState XmppConnectionState
        {
            get { return state; }
        }
        #endregion

        #region events
        public event XmlHandler OnReadXml;
        public event XmlHandler OnWriteXml;
        public event ObjectHandler OnLogin;
        public event OnDisconnectHandler OnClose;
        public event ErrorHandler OnError;
        public event ErrorHandler OnSocketError;
        public event PresenceHandler OnPresence;
        public event MessageHandler OnMessage;
        public event IqHandler OnIq;
        public event XmppElementHandler OnAuthError;
        public event XmppElementHandler OnStreamError;
        public event XmppConnectionStateHandler OnXmppConnectionStateChanged;
        public event SaslEventHandler OnSaslStart;
        /// <summary>Custom: the items of every roster result and roster push.</summary>
        public event RosterSetHandler OnRosterItems;
        #endregion

        /// <summary>Starts connecting and logging in; any earlier link is dropped without OnClose.</summary>
        public void Open()
        {
            ClientSocket s = new ClientSocket();
            lock (sync)
            {
                DropSocket();
                socket = s;
            }
            SetState(XmppConnectionState.Connecting);
            Thread t = new Thread(() => Read(s));
            t.IsBackground = true;
            t.Name = "XmppReader";
            t.Start();
        }

        /// <summary>Ends the link; off the event thread it returns once the link's pending events are raised.</summary>
        public void Close()
        {
            ClientSocket s = socket;
            if (s != null)
            {
                Write(s, "</stream:stream>", false);
                Closed(s, null);
            }
            if (Thread.CurrentThread.Name != "XmppEvents")
            {
                ManualResetEvent raised = new ManualResetEvent(false);
                Dispatch(() => raised.Set());
                raised.WaitOne(1000);
            }
        }

        public void Send(Element e)
        {
            Send(e.ToString());
        }

        public void Send(string xml)
        {
            Write(socket, xml, true);
        }

        private void Write(ClientSocket s, string xml, bool notify)
        {
            if (s == null || s.Stream == null) return;
            try { s.Send(xml); }
            catch (Exception ex)
            {
                Closed(s, ex);
                return;
            }
            if (notify) Dispatch(() => { if (OnWriteXml != null) OnWriteXml(this, xml); });
        }

        /// <summary>Broadcasts Show and Status, with entity capabilities when enabled.</summary>
        public void SendMyPresence()
        {
            Presence p = new Presence();
            p.Show = Show;
            p.Status = Status;
            if (EnableCapabilities)
            {
                Element c = new Element("c", null, XmppUri.CAPS);
                c.SetAttribute("hash", "sha-1");
                c.SetAttribute("node", Capabilities.Node);
                c.SetAttribute("ver", CapsVersion());
                p.AddChild(c);
            }
            Send(p);
        }

        #region reading and login
        private void Read(ClientSocket s)
        {
            try
            {
                s.Connect(Server, Port);
            }
            catch (Exception ex)
            {
                lock (sync)
                {
                    if (socket != s) return;
                    socket = null;
                }
                SetState(XmppConnectionState.Disconnected);
                DispatchFor(s, () => { if (OnSocketError != null) OnSocketError(this, ex); });
                return;
            }
            if (socket != s)
            {
                s.Close();
                return;
            }
            Exception error = null;
            try
            {
                SetState(XmppConnectionState.Connected);
                StreamParser parser = OpenStream(s);
                Element e;
                while (socket == s && (e = parser.Next()) != null)
                {
                    Element read = e;
                    Dispatch(() => { if (OnReadXml != null) OnReadXml(this, read.ToString()); });
                    if (Handle(e)) parser = OpenStream(s);
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            if (error != null && socket == s) DispatchFor(s, () => { if (OnSocketError != null) OnSocketError(this, error); });
            Closed(s, error);
        }

        private StreamParser OpenStream(ClientSocket s)
        {
            sessionOffered = false;
            s.Send("<?xml version='1.0'?><stream:stream to='" + Server + "' xmlns='jabber:client' " +
                   "xmlns:stream='http://etherx.jabber.org/streams' version='1.0'>");
            return new StreamParser(s.Stream);
        }

        /// <summary>Handles one top-level element; true when the stream must be restarted.</summary>
        private bool Handle(Element e)
        {
            if (e.TagName == "features" && e.Namespace == XmppUri.STREAM)
            {
                Element mechanisms = e.SelectSingleElement("mechanisms");
                sessionOffered = e.SelectSingleElement("session") != null;
                if (mechanisms != null && state < XmppConnectionState.Authenticated)
                {
                    SetState(XmppConnectionState.Authenticating);
                    Dispatch(() => { if (OnSaslStart != null) OnSaslStart(this, new SaslEventArgs("PLAIN")); });
                    // This stub always uses SASL PLAIN, whatever mechanisms the server lists,
                    // unlike agsXMPP, which chooses among several mechanisms such as DIGEST-MD5
                    // from the offered list.
                    string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + Username + "\0" + Password));
                    Element auth = new Element("auth", credentials, XmppUri.SASL);
                    auth.SetAttribute("mechanism", "PLAIN");
                    Send(auth);
                }
                else if (e.SelectSingleElement("bind") != null)
                {
                    SetState(XmppConnectionState.Binding);
                    Element bind = new Element("bind", null, XmppUri.BIND);
                    bind.AddChild(new Element("resource", Resource));
                    bindId = SendInternal(bind);
                }
            }
            else if (e.Namespace == XmppUri.SASL && e.TagName == "success")
            {
                SetState(XmppConnectionState.Authenticated);
                return true;
            }
            else if (e.Namespace == XmppUri.SASL && e.TagName == "failure")
            {
                Dispatch(() => { if (OnAuthError != null) OnAuthError(this, e); });
            }
            else if (e is protocol.Error)
            {
                Dispatch(() => { if (OnStreamError != null) OnStreamError(this, e); });
            }
            else if (e is IQ)
            {
                HandleIq((IQ)e);
            }
            else if (e is Message)
            {
                Dispatch(() => { if (OnMessage != null) OnMessage(this, (Message)e); });
            }
            else if (e is Presence)
            {
                Dispatch(() => { if (OnPresence != null) OnPresence(this, (Presence)e); });
            }
            return false;
        }

        private void HandleIq(IQ iq)
        {
            if (iq.MsgId != null && iq.MsgId == bindId)
            {
                Element jid = iq.Type == IqType.result && iq.FirstChild != null ? iq.FirstChild.SelectSingleElement("jid") : null;
                if (jid == null)
                {
                    Dispatch(() => { if (OnError != null) OnError(this, new Exception("resource bind refused: " + iq)); });
                    Close();
                    return;
                }
                MyJID = new Jid(jid.Value);
                SetState(XmppConnectionState.Binded);
                if (sessionOffered)
                {
                    SetState(XmppConnectionState.StartSession);
                    sessionId = SendInternal(new Element("session", null, XmppUri.SESSION));
                }
                else LoggedIn();
                return;
            }
            if (iq.MsgId != null && iq.MsgId == sessionId)
            {
                LoggedIn();
                return;
            }
            Roster roster = iq.Query as Roster;
            if (roster != null && (iq.Type == IqType.result || iq.Type == IqType.set))
            {
                List<FriendS> items = roster.GetRoster();
                Dispatch(() => { if (OnRosterItems != null) OnRosterItems(this, items); });
                if (iq.Type == IqType.set) Send(new IQ(IqType.result) { MsgId = iq.MsgId });
            }
            if (iq.Type == IqType.get && iq.Query is DiscoInfo) AnswerDiscoInfo(iq);
            IqGrabber.Handle(iq);
            Dispatch(() => { if (OnIq != null) OnIq(this, iq); });
        }

        private void LoggedIn()
        {
            SetState(XmppConnectionState.SessionStarted);
            if (KeepAlive)
            {
                int ms = Math.Max(1, KeepAliveInterval) * 1000;
                ClientSocket s = socket;
                keepAliveTimer = new Timer(o => Write(s, " ", false), null, ms, ms);
            }
            Dispatch(() => { if (OnLogin != null) OnLogin(this); });
            if (AutoPresence) SendMyPresence();
        }

        private string SendInternal(Element payload)
        {
            IQ iq = new IQ(IqType.set);
            iq.GenerateId();
            iq.AddChild(payload);
            Send(iq);
            return iq.MsgId;
        }

        private void AnswerDiscoInfo(IQ request)
        {
            IQ reply = new IQ(IqType.result);
            reply.MsgId = request.MsgId;
            reply.To = request.From;
            DiscoInfo.SetAttribute("node", request.Query.GetAttribute("node"));
            reply.Query = DiscoInfo;
            Send(reply);
        }

        /// <summary>The XEP-0115 verification string of DiscoInfo.</summary>
        private string CapsVersion()
        {
            List<string> identities = new List<string>(), features = new List<string>();
            foreach (Element i in DiscoInfo.SelectElements<DiscoIdentity>())
                identities.Add(i.GetAttribute("category") + "/" + i.GetAttribute("type") + "//" + i.GetAttribute("name"));
            foreach (Element f in DiscoInfo.SelectElements<DiscoFeature>()) features.Add(f.GetAttribute("var"));
            identities.Sort(string.CompareOrdinal);
            features.Sort(string.CompareOrdinal);
            string s = string.Join("<", identities) + "<" + (features.Count > 0 ? string.Join("<", features) + "<" : "");
            using (SHA1 sha = SHA1.Create()) return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(s)));
        }
        #endregion

        #region closing and dispatch
        /// <summary>Ends the link s once: state, keep-alive, waiting requests, then OnClose.</summary>
        private void Closed(ClientSocket s, Exception ex)
        {
            lock (sync)
            {
                if (socket != s || s == null) return;
                DropSocket();
            }
            SetState(XmppConnectionState.Disconnected);
            DispatchFor(s, () => { if (OnClose != null) OnClose(this, ex); });
        }

        private void DropSocket()
        {
            if (keepAliveTimer != null) keepAliveTimer.Dispose();
            keepAliveTimer = null;
            if (socket != null) socket.Close();
            socket = null;
            bindId = sessionId = null;
            IqGrabber.Clear();
        }

        private void SetState(XmppConnectionState newState)
        {
            if (state == newState) return;
            state = newState;
            Dispatch(() => { if (OnXmppConnectionStateChanged != null) OnXmppConnectionStateChanged(this, newState); });
        }

        internal void Dispatch(Action a)
        {
            events.Add(a);
        }

        /// <summary>An event of link s is dropped if another link was opened before it is handled.</summary>
        private void DispatchFor(ClientSocket s, Action a)
        {
            Dispatch(() => { ClientSocket now = socket; if (now == null || now == s) a(); });
        }

        private void Run(Action a)
        {
            try { a(); }
            catch (Exception ex)
            {
                try { if (OnError != null) OnError(this, ex); }
                catch (Exception) { }
            }
        }
        #endregion
    }

    public delegate void SaslEventHandler(object sender, SaslEventArgs args);

    /// <summary>Matches replies to requests by id: SendIq(iq[, ms]) blocks (null on time-out), SendIq(iq, cb[, data]) calls back.</summary>
    public class IqGrabber
    {
        private class Pending
        {
            public IqCB Callback;
            public object Data;
            public IQ Reply;
            public ManualResetEvent Done;
        }

        private readonly XmppClientConnection connection;
        private readonly Dictionary<string, Pending> pending = new Dictionary<string, Pending>();

        public IqGrabber(XmppClientConnection connection)
        {
            this.connection = connection;
        }

        public IQ SendIq(IQ iq)
        {
            return SendIq(iq, 10000);
        }

        public IQ SendIq(IQ iq, int timeout)
        {
            Pending p = new Pending { Done = new ManualResetEvent(false) };
            string id = Register(iq, p);
            connection.Send(iq);
            p.Done.WaitOne(timeout);
            lock (pending) pending.Remove(id);
            return p.Reply;
        }

        public void SendIq(IQ iq, IqCB cb)
        {
            SendIq(iq, cb, null);
        }

        public void SendIq(IQ iq, IqCB cb, object data)
        {
            Register(iq, new Pending { Callback = cb, Data = data });
            connection.Send(iq);
        }

        private string Register(IQ iq, Pending p)
        {
            if (iq.MsgId == null) iq.GenerateId();
            lock (pending) pending[iq.MsgId] = p;
            return iq.MsgId;
        }

        /// <summary>Called by the reader for every incoming IQ.</summary>
        internal void Handle(IQ iq)
        {
            if (iq.MsgId == null || (iq.Type != IqType.result && iq.Type != IqType.error)) return;
            Pending p;
            lock (pending)
            {
                if (!pending.TryGetValue(iq.MsgId, out p)) return;
                pending.Remove(iq.MsgId);
            }
            p.Reply = iq;
            if (p.Done != null) p.Done.Set();
            else if (p.Callback != null) connection.Dispatch(() => p.Callback(connection, iq, p.Data));
        }

        /// <summary>On disconnect: blocked senders get null at once; callbacks are dropped.</summary>
        internal void Clear()
        {
            lock (pending)
            {
                foreach (Pending p in pending.Values) if (p.Done != null) p.Done.Set();
                pending.Clear();
            }
        }
    }
}

namespace agsXMPP.protocol.extensions.caps
{
    public class Capabilities
    {
        public string Node { get; set; }
    }
}
