// Stand-in for the company XMPP server: company data, stored state, routing of presence, messages and IQs, roster, vCards, rooms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;

namespace XmppServer
{
    class XmppError : Exception
    {
        public readonly string Condition;
        public XmppError(string condition) : base(condition) { Condition = condition; }
    }

    partial class Server
    {
        public static readonly XNamespace C = "jabber:client", Roster = "jabber:iq:roster", VCard = "vcard-temp", XData = "jabber:x:data",
            MucUser = "http://jabber.org/protocol/muc#user", MucOwner = "http://jabber.org/protocol/muc#owner", MucAdmin = "http://jabber.org/protocol/muc#admin",
            DiscoInfo = "http://jabber.org/protocol/disco#info", DiscoItems = "http://jabber.org/protocol/disco#items", Stanzas = "urn:ietf:params:xml:ns:xmpp-stanzas";
        const string CompanyRoom = "1000000";
        static readonly Dictionary<string, string> Errors = new Dictionary<string, string> {
            { "bad-request", "400 modify" }, { "forbidden", "403 auth" }, { "item-not-found", "404 cancel" }, { "not-acceptable", "406 modify" },
            { "conflict", "409 cancel" }, { "internal-server-error", "500 wait" }, { "feature-not-implemented", "501 cancel" }, { "service-unavailable", "503 cancel" } };

        public readonly string Domain, DataDir;
        public int Port, SocksPort, HttpPort;
        string Conf { get { return "conference." + Domain; } }
        readonly XElement co, st;   // company data file (read only), stored state (data/state.xml)
        readonly object L = new object();
        readonly List<Session> sessions = new List<Session>();
        readonly Dictionary<string, Dictionary<string, Occupant>> occ = new Dictionary<string, Dictionary<string, Occupant>>();
        readonly Dictionary<string, Func<Session, XElement, XElement, XElement>> iqs;
        int pushes;

        class Occupant { public Session S; public XElement P; }

        public Server(string companyFile, string dataDir, string domain)
        {
            co = XElement.Load(companyFile);
            Domain = (domain ?? (string)co.Attribute("domain") ?? "localhost").ToLowerInvariant();
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(Path.Combine(DataDir, "files"));
            Directory.CreateDirectory(Path.Combine(DataDir, "downloads", "upgrade"));
            string state = Path.Combine(DataDir, "state.xml");
            st = File.Exists(state) ? XElement.Load(state) : new XElement("state", co.Elements("seed").Elements());
            iqs = Handlers();
        }

        public void Start(int port, int socks, int? http)
        {
            Port = Bound(Program.Listen(port, c => new Session(this, c).Run()));
            if (socks != 0) SocksPort = Bound(Program.Listen(socks, Socks));
            HttpPort = http ?? int.Parse(Arg("adminConsole.port"));
            if (HttpPort != 0) HttpPort = Bound(Program.Listen(HttpPort, c => Program.ServeHttp(c, DataDir)));
        }

        static int Bound(TcpListener l) { return ((IPEndPoint)l.LocalEndpoint).Port; }

        void Save() { st.Save(Path.Combine(DataDir, "state.xml")); }

        // ---- helpers
        static XAttribute A(string name, object value) { return value == null ? null : new XAttribute(name, value); }
        static string Type(XElement e) { return (string)e.Attribute("type"); }
        static string Node(string j) { int a = j == null ? -1 : j.IndexOf('@'), r = j == null ? -1 : j.IndexOf('/'); return a < 0 || (r >= 0 && r < a) ? null : j.Substring(0, a).ToLowerInvariant(); }
        static string Bare(string j) { int r = j.IndexOf('/'); return (r < 0 ? j : j.Substring(0, r)).ToLowerInvariant(); }
        static string Host(string j) { string b = Bare(j); return b.Substring(b.IndexOf('@') + 1); }
        static string Res(string j) { int r = j.IndexOf('/'); return r < 0 ? null : j.Substring(r + 1); }
        static XElement F(string var, object value) { return new XElement(XData + "field", new XAttribute("var", var), new XElement(XData + "value", value ?? "")); }
        static XElement Form(string type, params object[] fields) { return new XElement(XData + "x", new XAttribute("type", type), fields); }
        static Dictionary<string, string> Fields(XElement q)
        {
            var d = new Dictionary<string, string>();
            foreach (var f in q.Descendants(XData + "field").Where(f => f.Attribute("var") != null))
                d[(string)f.Attribute("var")] = string.Join(",", f.Elements(XData + "value").Select(v => v.Value));
            return d;
        }
        static string Get(Dictionary<string, string> d, string key) { string v; return d.TryGetValue(key, out v) ? v : null; }
        static IEnumerable<XAttribute> Attrs(XElement e) { return e.Attributes().Where(a => !a.IsNamespaceDeclaration); }
        static XElement Copy(XName name, XElement src, params object[] more)
        {
            return new XElement(name, Attrs(src), src.Elements().Select(e => Copy(name.Namespace + e.Name.LocalName, e)), more);
        }
        static XElement Addressed(XElement x, string from, string to)
        {
            var c = new XElement(x);
            c.SetAttributeValue("from", from);
            c.SetAttributeValue("to", to);
            return c;
        }
        public static XElement Result(XElement iq, Session s, object payload)
        {
            return new XElement(C + "iq", A("type", "result"), A("id", (string)iq.Attribute("id")), A("from", (string)iq.Attribute("to")), A("to", s.Jid), payload);
        }
        XElement Error(XElement x, string cond)
        {
            string[] c = Errors[cond].Split(' ');
            return new XElement(x.Name, A("type", "error"), A("id", (string)x.Attribute("id")), A("from", (string)x.Attribute("to") ?? Domain),
                A("to", (string)x.Attribute("from")), x.Elements().Where(e => e.Name.Namespace != C), new XElement(C + "error",
                A("type", c[1]), A("code", c[0]), new XElement(Stanzas + cond)));
        }
        XElement Push(string to, params object[] content)
        {
            return new XElement(C + "iq", A("type", "set"), A("id", "push" + ++pushes), A("from", Domain), A("to", to), content);
        }
        XElement Rec(string kind, string user)
        {
            var r = st.Elements(kind).FirstOrDefault(e => (string)e.Attribute("user") == user);
            if (r == null) st.Add(r = new XElement(kind, A("user", user)));
            return r;
        }
        string NextId(string kind)
        {
            var r = Rec("seq", kind);
            int n = ((int?)r.Attribute("value") ?? 0) + 1;
            r.SetAttributeValue("value", n);
            return n.ToString();
        }
        string Arg(string var) { return co.Element("args").Elements("arg").Where(a => (string)a.Attribute("var") == var).Select(a => (string)a.Attribute("value")).FirstOrDefault(); }

        // ---- users and sessions
        IEnumerable<XElement> Users { get { return co.Elements("user"); } }
        static string Name(XElement user) { return ((string)user.Attribute("userName")).ToLowerInvariant(); }
        XElement UserEl(string name) { return name == null ? null : Users.FirstOrDefault(u => Name(u) == name.ToLowerInvariant()); }
        public bool CheckPassword(string user, string password)
        {
            lock (L)
            {
                var u = UserEl(user);
                var changed = u == null ? null : st.Elements("password").FirstOrDefault(x => (string)x.Attribute("user") == Name(u));
                return u != null && (changed != null ? (string)changed.Attribute("value") : (string)u.Attribute("password")) == password;
            }
        }
        bool Allowed(string user, string code) { return ((string)UserEl(user).Attribute("permissions") ?? "").Split(' ', ',').Contains(code); }
        List<Session> Of(string user) { return sessions.Where(s => s.User == user).ToList(); }
        Session Full(string jid) { return sessions.FirstOrDefault(s => string.Equals(s.Jid, jid, StringComparison.OrdinalIgnoreCase)); }

        public void Bind(Session s)
        {
            lock (L)
            {
                var old = Full(s.Jid);
                if (old != null) old.Close("conflict");
                sessions.Add(s);
                s.Bound = true;
            }
        }

        public void Gone(Session s)
        {
            lock (L)
            {
                if (!sessions.Remove(s)) return;
                if (s.Presence != null) Broadcast(s, new XElement(C + "presence", A("type", "unavailable")));
                foreach (var room in occ.Keys.ToList()) Leave(s, room);
            }
        }

        public void Route(Session s, XElement x)
        {
            lock (L)
            {
                x.SetAttributeValue("from", s.Jid);
                string to = (string)x.Attribute("to");
                try
                {
                    if (x.Name == C + "presence") OnPresence(s, x, to);
                    else if (x.Name == C + "message") OnMessage(s, x, to);
                    else if (x.Name == C + "iq") OnIq(s, x, to);
                }
                catch (XmppError e) { if (Type(x) != "error") s.Send(Error(x, e.Condition)); }
                catch (Exception e) { Console.Error.WriteLine(e); if (x.Name == C + "iq") s.Send(Error(x, "internal-server-error")); }
            }
        }

        // Sends to a full JID's session or to every session of the user; holds for later when nobody is online.
        void Deliver(string to, XElement x, bool hold)
        {
            var full = Res(to) == null ? null : Full(to);
            var targets = full != null ? new List<Session> { full } : Of(Node(to));
            targets.ForEach(t => t.Send(x));
            if (targets.Count == 0 && hold) Hold(Node(to), x);
        }

        void Hold(string user, XElement x)
        {
            var h = new XElement(x);
            if (h.Name == C + "message")
                h.Add(new XElement("{urn:xmpp:delay}delay", A("from", Domain), A("stamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"))),
                    new XElement("{jabber:x:delay}x", A("from", Domain), A("stamp", DateTime.UtcNow.ToString("yyyyMMddTHH:mm:ss"))));
            st.Add(new XElement("held", A("user", user), h));
            Save();
        }

        // Held messages, subscription requests, file offers and bulletins go out once the client says it has loaded.
        void DeliverHeld(Session s)
        {
            foreach (var h in st.Elements("held").Where(h => (string)h.Attribute("user") == s.User).ToList())
            {
                s.Send(h.Elements().First());
                h.Remove();
            }
            foreach (var a in st.Elements("alert").Where(a => a.Elements("to").Any(t => (string)t.Attribute("user") == s.User && (string)t.Attribute("received") != "true")))
                s.Send(AlertPush(a, s));
            Save();
        }

        // ---- presence and subscriptions
        void OnPresence(Session s, XElement p, string to)
        {
            string type = Type(p);
            if (to != null && Host(to) == Conf) RoomPresence(s, p, to, type);
            else if (to != null && (type == "subscribe" || type == "subscribed" || type == "unsubscribe" || type == "unsubscribed")) Subscription(s, p, type, Bare(to));
            else if (to != null) Deliver(to, p, false);
            else if (type == null || type == "unavailable")
            {
                bool first = s.Presence == null;
                s.Presence = type == null ? p : null;
                Broadcast(s, p);
                if (type == null && first)
                    foreach (var o in Contacts(s.User, "to").SelectMany(Of).Where(o => o.Presence != null)) s.Send(Addressed(o.Presence, o.Jid, s.Jid));
                if (type != null) foreach (var room in occ.Keys.ToList()) Leave(s, room);
            }
        }

        // Never to the user's own other sessions: the client reads an unavailable from its own name as a conflict.
        void Broadcast(Session s, XElement p)
        {
            foreach (var t in Contacts(s.User, "from").SelectMany(Of)) t.Send(Addressed(p, s.Jid, t.Jid));
        }

        IEnumerable<string> Contacts(string user, string flag)
        {
            return Rec("roster", user).Elements().Where(i => Has(i, flag)).Select(i => Node((string)i.Attribute("jid"))).Where(u => u != null && u != user).Distinct().ToList();
        }

        static bool Has(XElement item, string flag) { string s = (string)item.Attribute("subscription"); return s == "both" || s == flag; }
        static void SetSub(XElement item, string flag, bool on)
        {
            bool to = flag == "to" ? on : Has(item, "to"), from = flag == "from" ? on : Has(item, "from");
            item.SetAttributeValue("subscription", to && from ? "both" : to ? "to" : from ? "from" : "none");
            if (flag == "to") item.SetAttributeValue("ask", null);
        }

        XElement RosterItem(string user, string jid, bool create)
        {
            var r = Rec("roster", user);
            var i = r.Elements().FirstOrDefault(e => (string)e.Attribute("jid") == jid);
            if (i == null && create) r.Add(i = new XElement(Roster + "item", A("jid", jid), A("subscription", "none")));
            return i;
        }

        void RosterPush(string user, XElement item)
        {
            foreach (var t in Of(user)) t.Send(Push(t.Jid, new XElement(Roster + "query", item)));
        }

        void Subscription(Session s, XElement p, string type, string target)
        {
            string them = Node(target);
            if (UserEl(them) == null || them == s.User) return;
            bool add = type == "subscribe" || type == "subscribed";
            var mine = RosterItem(s.User, target, add);
            var theirs = RosterItem(them, s.Bare, type == "subscribed");
            if (type == "subscribe" && !Has(mine, "to")) mine.SetAttributeValue("ask", "subscribe");
            if (type.EndsWith("ed"))
            {
                if (mine != null) SetSub(mine, "from", add);
                if (theirs != null) SetSub(theirs, "to", add);
            }
            else if (type == "unsubscribe")
            {
                if (mine != null) SetSub(mine, "to", false);
                if (theirs != null) SetSub(theirs, "from", false);
            }
            if (mine != null) RosterPush(s.User, mine);
            if (theirs != null) RosterPush(them, theirs);
            Deliver(target, new XElement(C + "presence", A("type", type), A("from", s.Bare), A("to", target), p.Elements()), true);
            if (type.EndsWith("ed"))
                foreach (var o in Of(s.User)) foreach (var t in Of(them))
                        t.Send(add && o.Presence != null ? Addressed(o.Presence, o.Jid, t.Jid) : new XElement(C + "presence", A("type", "unavailable"), A("from", o.Jid), A("to", t.Jid)));
            Save();
        }

        // ---- messages
        void OnMessage(Session s, XElement m, string to)
        {
            if (to == null) return;
            if (Host(to) == Conf) { RoomMessage(s, m, to); return; }
            string user = Node(to);
            var dept = UserEl(user) == null ? co.Elements("department").FirstOrDefault(d => (string)d.Attribute("id") == user) : null;
            if (dept != null)
            {
                foreach (var u in Users.Where(u => (string)u.Attribute("departmentId") == user && Name(u) != s.User))
                {
                    var c = Addressed(m, user + "@" + Domain + "/" + s.User, Name(u) + "@" + Domain);
                    c.SetAttributeValue("type", "user");
                    Deliver(Name(u) + "@" + Domain, c, true);
                }
                return;
            }
            if (UserEl(user) == null || Host(to) != Domain) throw new XmppError("item-not-found");
            bool typing = m.Descendants().Any(h => h.Name.LocalName == "header" && h.Value == "InputStatus");
            Deliver(to, m, Type(m) != "error" && Type(m) != "headline" && !typing);
        }

        // ---- roster and vCard IQs
        XElement RosterIq(Session s, XElement iq, XElement q)
        {
            var r = Rec("roster", s.User);
            if (Type(iq) == "get") return new XElement(q.Name, r.Elements());
            foreach (var it in q.Elements(Roster + "item"))
            {
                string jid = Bare((string)it.Attribute("jid")), them = Node(jid);
                var old = RosterItem(s.User, jid, false);
                if ((string)it.Attribute("subscription") == "remove")
                {
                    if (old != null) old.Remove();
                    var theirs = UserEl(them) == null ? null : RosterItem(them, s.Bare, false);
                    if (theirs != null) { SetSub(theirs, "to", false); SetSub(theirs, "from", false); RosterPush(them, theirs); }
                    if (old != null && UserEl(them) != null)
                        Deliver(jid, new XElement(C + "presence", A("type", "unsubscribed"), A("from", s.Bare), A("to", jid)), true);
                    RosterPush(s.User, new XElement(Roster + "item", A("jid", jid), A("subscription", "remove")));
                    continue;
                }
                var item = new XElement(Roster + "item", A("jid", jid), A("name", (string)it.Attribute("name")), A("subscription", old == null ? "none" : (string)old.Attribute("subscription")),
                    A("ask", old == null ? null : (string)old.Attribute("ask")), it.Elements(Roster + "group"));
                if (old != null) old.ReplaceWith(item); else r.Add(item);
                RosterPush(s.User, item);
            }
            Save();
            return null;
        }

        XElement VCardOf(XElement user)
        {
            var saved = st.Elements("vcard").FirstOrDefault(v => (string)v.Attribute("user") == Name(user));
            if (saved != null && saved.HasElements) return new XElement(saved.Elements().First());
            return new XElement(VCard + "vCard", new XElement(VCard + "FN", (string)user.Attribute("name")), new XElement(VCard + "NICKNAME", (string)user.Attribute("nickname") ?? Name(user)),
                new XElement(VCard + "EMAIL", new XElement(VCard + "USERID", (string)user.Attribute("email"))), new XElement(VCard + "TEL", new XElement(VCard + "NUMBER", (string)user.Attribute("mobile"))));
        }

        // A get to the server with TITLE = a colleague id asks for that colleague's card (photo); without it, for one's own.
        XElement VCardIq(Session s, XElement iq, XElement q)
        {
            if (Type(iq) == "set")
            {
                var r = Rec("vcard", s.User);
                r.RemoveNodes();
                r.Add(new XElement(q));
                Save();
                return null;
            }
            string title = (string)q.Element(VCard + "TITLE");
            var u = iq.Attribute("to") != null && !string.IsNullOrEmpty(title) ? Users.FirstOrDefault(x => (string)x.Attribute("id") == title) : UserEl(s.User);
            if (u == null) throw new XmppError("item-not-found");
            return VCardOf(u);
        }

        // ---- IQ routing
        void OnIq(Session s, XElement iq, string to)
        {
            var q = iq.Elements().FirstOrDefault();
            bool request = Type(iq) == "get" || Type(iq) == "set";
            string user = to == null ? null : Node(to);
            if (user != null && Host(to) == Domain && UserEl(user) != null)
            {
                if (q != null && q.Name == VCard + "vCard" && Type(iq) == "get")
                    s.Send(Result(iq, s, VCardOf(UserEl(user))));
                else if (Full(to) != null || (request && Of(user).Count > 0))
                    (Full(to) ?? Of(user)[0]).Send(iq);
                else if (request) throw new XmppError("service-unavailable");
                return;
            }
            if (!request)
            {
                if (Type(iq) == "result" && q != null && q.Name.NamespaceName == "jabber:x:iq:electronalert") AlertAck(s, q);
                return;
            }
            if (to != null && Host(to).EndsWith(Conf)) s.Send(Result(iq, s, RoomIq(s, iq, Bare(to), q)));
            else if (to != null && Host(to) != Domain) throw new XmppError("item-not-found");
            else
            {
                Func<Session, XElement, XElement, XElement> h = null;
                if (q != null && !iqs.TryGetValue(q.Name.NamespaceName, out h)) throw new XmppError("feature-not-implemented");
                s.Send(Result(iq, s, h == null ? null : h(s, iq, q)));
            }
        }

        // ---- rooms (work groups on conference.<domain>; 1000000 is the company room with every user)
        XElement Room(string room) { return st.Elements("room").FirstOrDefault(r => (string)r.Attribute("jid") == room); }
        bool IsCompany(string room) { return Node(room) == CompanyRoom; }
        IEnumerable<string> Members(string room)
        {
            if (IsCompany(room)) return Users.Select(u => Name(u) + "@" + Domain).ToList();
            var r = Room(room);
            return r == null ? new List<string>() : r.Elements("member").Select(m => (string)m.Attribute("jid")).ToList();
        }
        string Affiliation(string room, string bare)
        {
            var r = Room(room);
            return r != null && (string)r.Attribute("owner") == bare ? "owner" : Members(room).Contains(bare) ? "member" : "none";
        }
        Dictionary<string, Occupant> Occ(string room)
        {
            Dictionary<string, Occupant> o;
            if (!occ.TryGetValue(room, out o)) occ[room] = o = new Dictionary<string, Occupant>();
            return o;
        }
        // A room made by a join stays locked (member list empty) until its owner submits the configuration form.
        XElement NewRoom(string room, string owner)
        {
            var r = new XElement("room", A("jid", room), A("owner", owner), A("name", Node(room)), A("locked", "true"), new XElement("member", A("jid", owner)));
            st.Add(r);
            Save();
            return r;
        }
        void AddMember(string room, string bare)
        {
            var r = Room(room);
            if (r != null && !Members(room).Contains(bare)) { r.Add(new XElement("member", A("jid", bare))); Save(); }
        }

        XElement RoomPresence(string room, string nick, Occupant o, string to, string type, params string[] codes)
        {
            string aff = type == null ? Affiliation(room, o.S.Bare) : "none";
            return new XElement(C + "presence", A("from", room + "/" + nick), A("to", to), A("type", type),
                type == null ? o.P.Elements().Where(e => e.Name.Namespace == C) : null,
                new XElement(MucUser + "x", new XElement(MucUser + "item", A("affiliation", aff), A("role", type != null ? "none" : aff == "owner" ? "moderator" : "participant"), A("jid", o.S.Jid)),
                    codes.Select(c => new XElement(MucUser + "status", A("code", c)))));
        }

        // The nick in a room is always the account name: the client takes group chat senders from the room resource.
        void RoomPresence(Session s, XElement p, string to, string type)
        {
            string room = Bare(to), nick = s.User;
            if (type == "unavailable") { Leave(s, room); return; }
            if (type != null) return;
            bool created = !IsCompany(room) && Room(room) == null;
            if (created) NewRoom(room, s.Bare);
            AddMember(room, s.Bare);
            var o = Occ(room);
            Occupant prev;
            bool joined = o.TryGetValue(nick, out prev) && prev.S == s;
            if (prev != null && prev.S != s) prev.S.Send(RoomPresence(room, nick, prev, prev.S.Jid, "unavailable", StatusConflict));
            var me = o[nick] = new Occupant { S = s, P = p };
            if (!joined) foreach (var x in o.Where(x => x.Key != nick)) s.Send(RoomPresence(room, x.Key, x.Value, s.Jid, null));
            // The echo to the joiner carries no status code: the client takes a coded room presence for a conflict or removal only.
            foreach (var x in o.Values) x.S.Send(RoomPresence(room, nick, me, x.S.Jid, null));
        }

        void Leave(Session s, string room, params string[] codes)
        {
            var o = Occ(room);
            Occupant me;
            if (!o.TryGetValue(s.User, out me) || me.S != s) return;
            o.Remove(s.User);
            foreach (var x in o.Values) x.S.Send(RoomPresence(room, s.User, me, x.S.Jid, "unavailable", codes));
            s.Send(RoomPresence(room, s.User, me, s.Jid, "unavailable", codes.Length > 0 ? codes : new[] { "110" }));
        }

        void RemoveMember(string room, string bare)
        {
            var r = Room(room);
            if (r == null || (string)r.Attribute("owner") == bare) return;
            r.Elements("member").Where(m => (string)m.Attribute("jid") == bare).Remove();
            foreach (var x in Occ(room).Values.Where(x => x.S.Bare == bare).ToList()) Leave(x.S, room, StatusRemoved);
            Save();
        }

        void RoomMessage(Session s, XElement m, string to)
        {
            string room = Bare(to);
            var r = Room(room);
            if (r == null && !IsCompany(room)) throw new XmppError("item-not-found");
            var invites = m.Elements(MucUser + "x").Elements().Where(e => e.Name.LocalName == "invite").ToList();
            foreach (var inv in invites)
            {
                string who = Bare((string)inv.Attribute("to"));
                AddMember(room, who);
                Deliver(who, new XElement(C + "message", A("type", "announce"), A("from", room), A("to", who), new XElement(MucUser + "x", new XElement(MucUser + "invite",
                    A("from", s.Bare), new XElement(MucUser + "reason", inv.Elements().Where(e => e.Name.LocalName == "reason").Select(e => e.Value).FirstOrDefault())))), true);
            }
            if (invites.Count > 0) return;
            var o = Occ(room);
            if (Res(to) != null)
            {
                Occupant t;
                if (!o.TryGetValue(Res(to), out t)) throw new XmppError("item-not-found");
                t.S.Send(Addressed(m, room + "/" + s.User, t.S.Jid));
                return;
            }
            var subject = m.Element(C + "subject");
            if (subject != null && r != null) { r.SetAttributeValue("subject", subject.Value); Save(); }
            foreach (var x in o.Values) x.S.Send(Addressed(m, room + "/" + s.User, x.S.Jid));
            if (r != null && m.Element(C + "body") != null)
                foreach (var member in Members(room).Where(b => Of(Node(b)).Count == 0))
                    Hold(Node(member), Addressed(m, room + "/" + s.User, member));
        }

        XElement RoomIq(Session s, XElement iq, string room, XElement q)
        {
            string ns = q == null ? null : q.Name.NamespaceName;
            bool set = Type(iq) == "set";
            if (room == Conf)
            {
                if (q != null && q.Name.Namespace == DiscoItems)
                    return new XElement(q.Name, st.Elements("room").Where(r => Members((string)r.Attribute("jid")).Contains(s.Bare)).Select(r =>
                        new XElement(DiscoItems + "item", A("jid", (string)r.Attribute("jid")), A("name", (string)r.Attribute("name")), A("node", (string)r.Attribute("owner")))),
                        new XElement(DiscoItems + "item", A("jid", CompanyRoom + "@" + Conf), A("name", (string)co.Attribute("name"))));
                if (q != null && q.Name.Namespace == DiscoInfo)
                    return new XElement(q.Name, new XElement(DiscoInfo + "identity", A("category", "conference"), A("type", "text"), A("name", "Work groups")),
                        new XElement(DiscoInfo + "feature", A("var", "http://jabber.org/protocol/muc")));
                throw new XmppError("feature-not-implemented");
            }
            var rec = Room(room);
            if (ns == MucOwner.NamespaceName && !set && rec == null && !IsCompany(room)) rec = NewRoom(room, s.Bare);
            if (rec == null) throw new XmppError(IsCompany(room) ? "forbidden" : "item-not-found");
            bool owner = (string)rec.Attribute("owner") == s.Bare;
            if (q != null && q.Name.Namespace == DiscoInfo)
                return new XElement(q.Name, new XElement(DiscoInfo + "identity", A("category", "conference"), A("type", "text"), A("name", (string)rec.Attribute("name"))),
                    new XElement(DiscoInfo + "feature", A("var", "http://jabber.org/protocol/muc")),
                    Form("result", F("FORM_TYPE", "http://jabber.org/protocol/muc#roominfo"), F("muc#roominfo_description", (string)rec.Attribute("desc")),
                        F("muc#roominfo_subject", (string)rec.Attribute("subject")), F("muc#roominfo_occupants", Occ(room).Count)));
            if (q != null && q.Name.Namespace == DiscoItems) return new XElement(q.Name);
            if (ns == MucOwner.NamespaceName)
            {
                if (!set) return new XElement(q.Name, Form("form", F("FORM_TYPE", "http://jabber.org/protocol/muc#roomconfig"),
                    F("muc#roomconfig_roomname", (string)rec.Attribute("name")), F("muc#roomconfig_roomdesc", (string)rec.Attribute("desc")), F("muc#roomconfig_persistentroom", 1)));
                var destroy = q.Elements().FirstOrDefault(e => e.Name.LocalName == "destroy");
                if (destroy != null)
                {
                    if (!owner) throw new XmppError("forbidden");
                    foreach (var x in Occ(room).ToList())
                        x.Value.S.Send(new XElement(C + "presence", A("from", room + "/" + x.Key), A("to", x.Value.S.Jid), A("type", "unavailable"),
                            new XElement(MucUser + "x", new XElement(MucUser + "item", A("affiliation", "none"), A("role", "none")),
                                new XElement(MucUser + "destroy", A("jid", room), destroy.Elements().Select(e => new XElement(MucUser + e.Name.LocalName, e.Value))))));
                    occ.Remove(room);
                    rec.Remove();
                    Save();
                    return null;
                }
                rec.SetAttributeValue("locked", null);
                foreach (var f in Fields(q))
                    if (f.Key.EndsWith("roomname")) rec.SetAttributeValue("name", f.Value);
                    else if (f.Key.EndsWith("roomdesc") || f.Key.EndsWith("description")) rec.SetAttributeValue("desc", f.Value);
                    else if (f.Key.EndsWith("subject")) rec.SetAttributeValue("subject", f.Value);
                Save();
                return null;
            }
            if (ns == MucAdmin.NamespaceName || ns == NsMembers)
            {
                XNamespace n = q.Name.Namespace;
                if (!set) return new XElement(q.Name, Members(room).Where(b => rec.Attribute("locked") == null).Select(b => UserEl(Node(b))).Where(u => u != null).Select(u =>
                    Info(u, n + "item", false, A("affiliation", Affiliation(room, Name(u) + "@" + Domain)))));
                foreach (var it in q.Elements())
                {
                    string jid = Bare((string)it.Attribute("jid") ?? "");
                    string aff = (string)it.Attribute("affiliation") ?? ((string)it.Attribute("subscription") == "remove" ? "none" : "member");
                    if (aff == "none" || aff == "outcast") RemoveMember(room, jid);
                    else if (UserEl(Node(jid)) != null) AddMember(room, jid);
                }
                return null;
            }
            throw new XmppError("feature-not-implemented");
        }
    }
}
