// Stand-in for the company XMPP server: one client connection (XML stream splitting, SASL PLAIN, bind, session).
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace XmppServer
{
    class Session
    {
        const string Sasl = "urn:ietf:params:xml:ns:xmpp-sasl";
        readonly Server srv;
        readonly Socket sock;
        readonly object wlock = new object();
        readonly Decoder dec = Encoding.UTF8.GetDecoder();
        string buf = "";
        int pos, depth;
        public string User, Resource;
        public bool Bound, Loaded, Closed;
        bool gone;
        public XElement Presence;   // last broadcast available presence
        public string Bare { get { return User + "@" + srv.Domain; } }
        public string Jid { get { return Bare + "/" + Resource; } }

        public Session(Server srv, Socket sock) { this.srv = srv; this.sock = sock; }

        public void Run()
        {
            var bytes = new byte[8192];
            var chars = new char[8192];
            try
            {
                int n;
                while (!Closed && (n = sock.Receive(bytes)) > 0)
                    Feed(new string(chars, 0, dec.GetChars(bytes, 0, n, chars, 0)));
            }
            catch (Exception e) { if (!Closed) Console.Error.WriteLine(e.Message); }
            Close(null);
        }

        public void Send(XElement e) { Send(e.ToString(SaveOptions.DisableFormatting)); }

        public void Send(string xml)
        {
            lock (wlock)
            {
                if (Closed) return;
                try { sock.Send(Encoding.UTF8.GetBytes(xml)); } catch { Closed = true; }
            }
        }

        public void Close(string streamError)
        {
            if (streamError != null)
                Send("<stream:error><" + streamError + " xmlns='urn:ietf:params:xml:ns:xmpp-streams'/></stream:error>");
            Send("</stream:stream>");
            lock (wlock) { if (gone) return; gone = Closed = true; }
            try { sock.Shutdown(SocketShutdown.Both); } catch { }
            sock.Close();
            srv.Gone(this);
        }

        // Splits the incoming text into the stream header and whole top-level stanzas.
        void Feed(string text)
        {
            buf += text;
            while (!Closed && (pos = buf.IndexOf('<', pos)) >= 0 && pos + 1 < buf.Length)
            {
                int end = string.CompareOrdinal(buf, pos, "<?", 0, 2) == 0 ? buf.IndexOf("?>", pos, StringComparison.Ordinal)
                    : string.CompareOrdinal(buf, pos, "<!--", 0, 4) == 0 ? buf.IndexOf("-->", pos, StringComparison.Ordinal)
                    : string.CompareOrdinal(buf, pos, "<![CDATA[", 0, 9) == 0 ? buf.IndexOf("]]>", pos, StringComparison.Ordinal) : TagEnd();
                if (end < 0) return;
                end = buf.IndexOf('>', end);
                char c = buf[pos + 1];
                pos = end + 1;
                if (c == '?' || c == '!') continue;
                if (c == '/') { if (--depth <= 0) { Close(null); return; } }
                else if (depth == 0) { depth = 1; Header(); buf = buf.Substring(pos); pos = 0; continue; }
                else if (buf[end - 1] != '/') depth++;
                if (depth > 1) continue;
                string stanza = buf.Substring(0, pos);
                buf = buf.Substring(pos);
                pos = 0;
                foreach (var e in XElement.Parse("<stream:stream xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams'>"
                    + stanza + "</stream:stream>").Elements()) Stanza(e);
            }
            if (pos < 0) pos = buf.Length;
        }

        int TagEnd()
        {
            char q = '\0';
            for (int i = pos + 1; i < buf.Length; i++)
            {
                if (q != '\0') { if (buf[i] == q) q = '\0'; }
                else if (buf[i] == '"' || buf[i] == '\'') q = buf[i];
                else if (buf[i] == '>') return i;
            }
            return -1;
        }

        void Header()
        {
            Send("<?xml version='1.0' encoding='UTF-8'?><stream:stream xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' id='"
                + Guid.NewGuid().ToString("N").Substring(0, 12) + "' from='" + srv.Domain + "' version='1.0'><stream:features>"
                + (User == null ? "<mechanisms xmlns='" + Sasl + "'><mechanism>PLAIN</mechanism></mechanisms>"
                   : "<bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'/><session xmlns='urn:ietf:params:xml:ns:xmpp-session'/>")
                + "</stream:features>");
        }

        void Stanza(XElement e)
        {
            if (User == null)
            {
                if (e.Name != XName.Get("auth", Sasl)) { Close("not-authorized"); return; }
                string[] p = (string)e.Attribute("mechanism") == "PLAIN" ? Encoding.UTF8.GetString(Convert.FromBase64String(e.Value.Trim())).Split('\0') : null;
                if (p == null || p.Length != 3 || !srv.CheckPassword(p[1], p[2]))
                {
                    Send("<failure xmlns='" + Sasl + "'><" + (p == null ? "invalid-mechanism" : "not-authorized") + "/></failure>");
                    return;
                }
                User = p[1].ToLowerInvariant();
                depth = 0;   // the client restarts the stream
                Send("<success xmlns='" + Sasl + "'/>");
                return;
            }
            XElement child = e.Elements().FirstOrDefault();
            if (!Bound && e.Name.LocalName == "iq" && child != null && child.Name.LocalName == "bind")
            {
                string res = (string)child.Element(child.Name.Namespace + "resource");
                Resource = string.IsNullOrEmpty(res) ? "r" + Guid.NewGuid().ToString("N").Substring(0, 6) : res;
                srv.Bind(this);
                Send(Server.Result(e, this, new XElement(child.Name, new XElement(child.Name.Namespace + "jid", Jid))));
            }
            else if (e.Name.LocalName == "iq" && child != null && child.Name.LocalName == "session")
                Send(Server.Result(e, this, null));
            else if (Bound)
                srv.Route(this, e);
        }
    }
}
