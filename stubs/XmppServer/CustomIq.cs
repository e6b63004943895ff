// Stand-in for the company XMPP server: the company's own IQs (structure, permissions, settings, VoIP, bulletins, stores, SMS, meetings).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace XmppServer
{
    partial class Server
    {
        const string NsChatter = "jabber:x:iq:chatter", NsMembers = "http://x.jabber.org/protocol/muc#member", NsAlert = "jabber:x:iq:electronalert",
            StatusRemoved = "321", StatusConflict = "409";
        static readonly string[] Hidden = { "password", "permissions", "smsBalance", "weight" }, Editable = { "telephoneExt", "mobile", "shortNO", "email" };

        Dictionary<string, Func<Session, XElement, XElement, XElement>> Handlers()
        {
            var h = new Dictionary<string, Func<Session, XElement, XElement, XElement>>
            {
                { Roster.NamespaceName, RosterIq },
                { VCard.NamespaceName, VCardIq },
                { "jabber:iq:time", (s, iq, q) => new XElement(q.Name, new XElement(q.Name.Namespace + "utc", DateTime.UtcNow.ToString("yyyyMMddTHH:mm:ss")),
                    new XElement(q.Name.Namespace + "tz", "UTC"), new XElement(q.Name.Namespace + "display", DateTime.UtcNow.ToString("R"))) },
                { "jabber:iq:version", (s, iq, q) => new XElement(q.Name, new XElement(q.Name.Namespace + "name", "XmppServer"), new XElement(q.Name.Namespace + "version", "1.0")) },
                { "urn:xmpp:ping", (s, iq, q) => null },
                // Password change (XEP-0077): only for the logged-in user's own account; kept in the stored state.
                { "jabber:iq:register", (s, iq, q) => {
                    string user = (string)q.Element(q.Name.Namespace + "username"), password = (string)q.Element(q.Name.Namespace + "password");
                    if (Type(iq) != "set" || user == null || user.ToLowerInvariant() != s.User || string.IsNullOrEmpty(password)) throw new XmppError("forbidden");
                    st.Elements("password").Where(x => (string)x.Attribute("user") == s.User).Remove();
                    st.Add(new XElement("password", A("user", s.User), A("value", password)));
                    Save();
                    return null; } },
                { DiscoInfo.NamespaceName, (s, iq, q) => new XElement(q.Name, new XElement(DiscoInfo + "identity", A("category", "server"), A("type", "im"), A("name", (string)co.Attribute("name"))),
                    new[] { DiscoInfo.NamespaceName, DiscoItems.NamespaceName, VCard.NamespaceName, Roster.NamespaceName }.Select(f => new XElement(DiscoInfo + "feature", A("var", f)))) },
                { DiscoItems.NamespaceName, (s, iq, q) => new XElement(q.Name, new XElement(DiscoItems + "item", A("jid", Conf), A("name", "Work groups")),
                    SocksPort == 0 ? null : new XElement(DiscoItems + "item", A("jid", Domain), A("name", "File proxy"))) },
                { "jabber:x:iq:permission", (s, iq, q) => new XElement(q.Name, ((string)UserEl(s.User).Attribute("permissions") ?? "").Split(' ', ',')
                    .Where(c => c != "").Select(c => new XElement(q.Name.Namespace + "permission", A("functionCode", c)))) },
                { NsChatter, Chatter },
                { "jabber:x:iq:structure", (s, iq, q) => new XElement(q.Name,
                    co.Elements("department").Select(d => Copy(q.Name.Namespace + "department", d, A("subscription", "both"))),
                    co.Elements("position").Select(p => Copy(q.Name.Namespace + "position", p)),
                    Users.Select(u => Info(u, q.Name.Namespace + "employee", true)),
                    co.Elements("searchcompany").Select(c => Copy(q.Name.Namespace + "searchcompany", c))) },
                { "http://x.jabber.org/protocol/server#args", (s, iq, q) => new XElement(q.Name, Form("result", co.Element("args").Elements("arg").Select(a =>
                    F((string)a.Attribute("var"), (string)a.Attribute("var") == "adminConsole.port" ? HttpPort.ToString() : (string)a.Attribute("value"))))) },
                { "jabber:x:iq:sip", (s, iq, q) => new XElement(q.Name, UserEl(s.User).Elements("sip").Select(x => Copy(q.Name.Namespace + "item", x))) },
                { "http://x.jabber.org/protocol/user#setting", UserSetting },
                { "http://x.jabber.org/protocol/voip#user", CallLog },
                { "http://x.jabber.org/protocol/voip#mobile", MobileMemory },
                { "jabber:x:iq:contact", ContactLookup },
                { NsAlert, Alert },
                { "http://x.jabber.org/protocol/sm#admin", SystemMessage },
                { "jabber:iq:clientloaded", (s, iq, q) => { s.Loaded = true; s.Send(Push(s.Jid, new XElement(Roster + "query", Rec("roster", s.User).Elements()))); DeliverHeld(s); return null; } },
                { NsFiles, Files },
                { "http://jabber.org/protocol/bytestreams", Activate },
                { "jabber:x:iq:smscount", (s, iq, q) => new XElement(q.Name, new XElement(q.Name.Namespace + "smscount",
                    A("totalbalance", Balance("*")), A("userbalance", Balance(s.User)))) },
                { "jabber:x:iq:smstemplete", (s, iq, q) => Type(iq) == "set" ? StoreIq(s, q, "", "id", "title", null)
                    : new XElement(q.Name, co.Elements("smstype").Select(t => Copy(q.Name.Namespace + "type", t)), Box(q.Name.NamespaceName, "").Elements()) },
                { "http://x.jabber.org/protocol/sms#user", Sms },
                { "jabber:x:iq:meeting", (s, iq, q) => Type(iq) == "set" ? StoreIq(s, q, "", "serial", null, m => Meeting(s, m)) : new XElement(q.Name, Box(q.Name.NamespaceName, "").Elements()) },
                { "jabber:x:iq:workgroup", (s, iq, q) => new XElement(q.Name, st.Elements("room").Where(r => Members((string)r.Attribute("jid")).Contains(s.Bare)).Select(r =>
                    new XElement(q.Name.Namespace + "workgroup", A("jid", (string)r.Attribute("jid")), A("name", (string)r.Attribute("name")), A("owner", (string)r.Attribute("owner"))))) },
            };
            foreach (string store in new[] { "publicContact", "publicContactGroup", "privateContact", "privateContactGroup", "company", "companyGroup" })
                h["jabber:x:iq:" + store] = (s, iq, q) => Type(iq) == "set" ? StoreIq(s, q, store.StartsWith("private") ? s.User : "", "id", "name", null)
                    : new XElement(q.Name, Box(q.Name.NamespaceName, store.StartsWith("private") ? s.User : "").Elements().Select(e => Weighed(s, e)));
            return h;
        }

        // A group as the user sees it: with the user's own weight (company.xml) where the user has one.
        XElement Weighed(Session s, XElement e)
        {
            var c = new XElement(e);
            string w = (string)UserEl(s.User).Attribute("weight");
            if (w != null && c.Attribute("weight") != null) c.SetAttributeValue("weight", w);
            return c;
        }

        // A user as a chatter / employee / contact item: the data file's attributes, what the user changed, and the derived names.
        XElement Info(XElement u, XName name, bool posts, params object[] more)
        {
            var dept = co.Elements("department").FirstOrDefault(d => (string)d.Attribute("id") == (string)u.Attribute("departmentId"));
            var e = new XElement(name, Attrs(u).Where(a => !Hidden.Contains(a.Name.LocalName)), A("jid", Name(u) + "@" + Domain),
                A("departmentName", dept == null ? null : (string)dept.Attribute("name")), A("departmentCoding", dept == null ? null : (string)dept.Attribute("coding")),
                A("postNames", string.Join(",", u.Elements("post").SelectMany(p => co.Elements("position").Where(x => (string)x.Attribute("id") == (string)p.Attribute("id")))
                    .Select(x => (string)x.Attribute("name")))),
                A("companyName", (string)co.Attribute("name")), A("companyShortName", (string)co.Attribute("shortName")), A("subscription", "both"), more);
            var card = st.Elements("vcard").Where(v => (string)v.Attribute("user") == Name(u)).Descendants(VCard + "SIGNATURE").FirstOrDefault();
            if (card != null) e.SetAttributeValue("signature", card.Value);
            var saved = st.Elements("info").FirstOrDefault(i => (string)i.Attribute("user") == Name(u));
            if (saved != null) foreach (var a in saved.Attributes().Where(a => a.Name != "user")) e.SetAttributeValue(a.Name, a.Value);
            if (posts) e.Add(u.Elements("post").Select(p => Copy(name.Namespace + "post", p)));
            return e;
        }

        XElement Chatter(Session s, XElement iq, XElement q)
        {
            var item = q.Elements().FirstOrDefault();
            XName name = item == null ? q.Name.Namespace + "item" : item.Name;
            if (Type(iq) == "set" && item != null)
            {
                var saved = Rec("info", s.User);
                foreach (var a in Editable.Where(a => item.Attribute(a) != null)) saved.SetAttributeValue(a, (string)item.Attribute(a));
                Save();
            }
            var u = Type(iq) == "set" || item == null || item.Attribute("jid") == null ? UserEl(s.User) : UserEl(Node((string)item.Attribute("jid")));
            return new XElement(q.Name, u == null ? null : Info(u, name, false));
        }

        XElement UserSetting(Session s, XElement iq, XElement q)
        {
            var saved = Rec("setting", s.User);
            if (!saved.HasElements) saved.Add(co.Elements("setting").Select(d => F((string)d.Attribute("var"), (string)d.Attribute("value"))));
            if (Type(iq) == "get") return new XElement(q.Name, Form("form", saved.Elements()));
            Merge(saved, q);
            Save();
            return null;
        }

        static void Merge(XElement saved, XElement q)
        {
            foreach (var f in q.Descendants(XData + "field").Where(f => f.Attribute("var") != null))
            {
                saved.Elements().Where(e => (string)e.Attribute("var") == (string)f.Attribute("var")).Remove();
                saved.Add(new XElement(XData + "field", f.Attribute("var"), f.Elements(XData + "value")));
            }
        }

        // A call log with voip#talkTime is new and gets an id; one with only voip#id updates that log.
        XElement CallLog(Session s, XElement iq, XElement q)
        {
            var f = Fields(q);
            string id = Get(f, "voip#id");
            XElement log;
            if (f.ContainsKey("voip#talkTime")) st.Add(log = new XElement("call", A("user", s.User), A("id", id = NextId("call"))));
            else log = st.Elements("call").FirstOrDefault(c => (string)c.Attribute("id") == id && (string)c.Attribute("user") == s.User);
            if (log == null) throw new XmppError("item-not-found");
            Merge(log, q);
            Save();
            return new XElement(q.Name, Form("result", F("voip#id", id)));
        }

        XElement MobileMemory(Session s, XElement iq, XElement q)
        {
            var item = q.Elements().FirstOrDefault();
            if (item == null) throw new XmppError("bad-request");
            string server = (string)item.Attribute("server"), mobile = (string)item.Attribute("mobile");
            var saved = st.Elements("mobile").FirstOrDefault(m => (string)m.Attribute("user") == s.User && (string)m.Attribute("server") == server && (string)m.Attribute("mobile") == mobile);
            if (Type(iq) == "set")
            {
                if (saved == null) st.Add(saved = new XElement("mobile", A("user", s.User), A("server", server), A("mobile", mobile)));
                saved.SetAttributeValue("local", (string)item.Attribute("local") ?? "false");
                Save();
                return null;
            }
            var r = new XElement(item);
            r.SetAttributeValue("local", saved == null ? "false" : (string)saved.Attribute("local"));
            return new XElement(q.Name, r);
        }

        // Who owns a phone number: a colleague, then a public contact, then one of the asker's private contacts.
        XElement ContactLookup(Session s, XElement iq, XElement q)
        {
            var item = q.Elements().FirstOrDefault();
            if (item == null) return new XElement(q.Name);
            var keys = new[] { "mobile", "telephone", "telephoneExt" }.Where(k => !string.IsNullOrEmpty((string)item.Attribute(k))).ToList();
            Func<XElement, bool> match = e => keys.Any(k => (string)e.Attribute(k) == (string)item.Attribute(k) || k == "telephoneExt" && (string)e.Attribute("sipExt") == (string)item.Attribute(k));
            var u = Users.FirstOrDefault(match);
            if (u != null) return new XElement(q.Name, Info(u, item.Name, false, A("otype", "Colleague")));
            var c = Box("jabber:x:iq:publicContact", "").Elements().Concat(Box("jabber:x:iq:privateContact", s.User).Elements()).FirstOrDefault(match);
            return new XElement(q.Name, c == null ? null : new XElement(item.Name, Attrs(c), A("otype", c.Name.NamespaceName.EndsWith("publicContact") ? "PublicContact" : "PrivateContact")));
        }

        // Bulletins: a new one (no id) goes to the receivers (account names or JIDs; department ids when isdepart; everyone when empty).
        XElement Alert(Session s, XElement iq, XElement q)
        {
            var reply = new XElement(q.Name);
            foreach (var item in q.Elements())
            {
                string id = (string)item.Attribute("id");
                var a = st.Elements("alert").FirstOrDefault(x => (string)x.Attribute("id") == id);
                if (Type(iq) == "get")
                {
                    if (a == null) throw new XmppError("item-not-found");
                    Func<bool, string> who = read => string.Join(", ", a.Elements("to").Where(t => ((string)t.Attribute("read") == "true") == read)
                        .Select(t => (string)UserEl((string)t.Attribute("user")).Attribute("name")));
                    reply.Add(new XElement(item.Name, A("id", id), A("content", "已读: " + who(true) + "; 未读: " + who(false))));
                }
                else if (string.IsNullOrEmpty(id) || id == "0")
                {
                    if (!Allowed(s.User, "ALLOW_ELECTRONALERT")) throw new XmppError("forbidden");
                    var names = ((string)item.Attribute("receiver") ?? "").Split(',', ';', ' ').Where(n => n != "").ToList();
                    bool dept = (string)item.Attribute("isdepart") == "true";
                    a = new XElement("alert", Attrs(item).Where(x => x.Name != "id" && x.Name != "isread"), A("id", NextId("alert")), A("createdate", DateTime.Now.ToString("s")),
                        Users.Where(u => names.Count == 0 || (dept ? names.Contains((string)u.Attribute("departmentId")) : names.Any(n => Name(u) == (Node(n) ?? n).ToLowerInvariant())))
                            .Select(u => new XElement("to", A("user", Name(u)), A("read", "false"), A("received", "false"))));
                    if (a.Attribute("created") == null) a.Add(A("created", s.User));
                    st.Add(a);
                    reply.Add(new XElement(item.Name, A("id", (string)a.Attribute("id"))));
                    foreach (var t in a.Elements("to").SelectMany(t => Of((string)t.Attribute("user"))).Where(t => t.Loaded)) t.Send(AlertPush(a, t));
                }
                else if (a != null && (string)item.Attribute("isread") == "true")
                    a.Elements("to").Where(t => (string)t.Attribute("user") == s.User).ToList().ForEach(t => t.SetAttributeValue("read", "true"));
            }
            Save();
            return reply;
        }

        XElement AlertPush(XElement a, Session t)
        {
            var to = a.Elements("to").First(x => (string)x.Attribute("user") == t.User);
            return Push(t.Jid, new XElement((XNamespace)NsAlert + "query", new XElement((XNamespace)NsAlert + "item", Attrs(a), A("isread", (string)to.Attribute("read")))));
        }

        void AlertAck(Session s, XElement q)
        {
            foreach (var item in q.Elements().Where(i => (string)i.Attribute("isreceived") == "true"))
                st.Elements("alert").Where(a => (string)a.Attribute("id") == (string)item.Attribute("id")).Elements("to")
                    .Where(t => (string)t.Attribute("user") == s.User).ToList().ForEach(t => t.SetAttributeValue("received", "true"));
            Save();
        }

        // A system message (sm#subject, sm#body) goes to every user as an announce message.
        XElement SystemMessage(Session s, XElement iq, XElement q)
        {
            if (!Allowed(s.User, "ALLOW_ELECTRONALERT")) throw new XmppError("forbidden");
            var f = Fields(q);
            foreach (var u in Users)
                Deliver(Name(u) + "@" + Domain, new XElement(C + "message", A("type", "announce"), A("from", Domain), A("to", Name(u) + "@" + Domain),
                    new XElement(C + "subject", Get(f, "sm#subject") ?? ""), new XElement(C + "body", Get(f, "sm#body") ?? "")), true);
            return null;
        }

        // ---- stores kept on the server: contacts, contact groups, companies, company groups, SMS templates, meetings
        XElement Box(string key, string owner)
        {
            var b = st.Elements("box").FirstOrDefault(x => (string)x.Attribute("key") == key && (string)x.Attribute("owner") == owner);
            if (b == null) st.Add(b = new XElement("box", A("key", key), A("owner", owner)));
            return b;
        }

        // Each item of a set is added (no or unknown key), replaced (known key) or deleted (subscription="remove");
        // a duplicate name is a conflict. The result and a push to the owner's other sessions carry the stored items.
        XElement StoreIq(Session s, XElement q, string owner, string key, string nameAttr, Action<XElement> init)
        {
            var box = Box(q.Name.NamespaceName, owner);
            var reply = new XElement(q.Name);
            foreach (var item in q.Elements())
            {
                string id = (string)item.Attribute(key), name = nameAttr == null ? null : (string)item.Attribute(nameAttr);
                var old = box.Elements(item.Name).FirstOrDefault(e => id != null && (string)e.Attribute(key) == id);
                bool remove = (string)item.Attribute("subscription") == "remove";
                if (Limited(q) && !Grants(s, q.Name.NamespaceName + "Group", old ?? item, remove ? 17 : old == null ? 11 : 13)) throw new XmppError("forbidden");
                if (remove)
                {
                    if (old == null) throw new XmppError("item-not-found");
                    old.Remove();
                    reply.Add(new XElement(item));
                    continue;
                }
                if (name != null && box.Elements(item.Name).Any(e => e != old && (string)e.Attribute(nameAttr) == name)) throw new XmppError("conflict");
                var stored = new XElement(item);
                if (old == null)
                {
                    stored.SetAttributeValue(key, NextId(q.Name.NamespaceName));
                    if (init != null) init(stored);
                    box.Add(stored);
                }
                else old.ReplaceWith(stored);
                reply.Add(new XElement(stored));
            }
            Save();
            foreach (var t in (owner == "" ? sessions : Of(owner)).Where(t => t != s)) t.Send(Push(t.Jid, new XElement(reply.Name, reply.Elements().Select(e => Weighed(t, e)))));
            return new XElement(reply.Name, reply.Elements().Select(e => Weighed(s, e)));
        }

        // Public contacts and companies are changed as the user's weight on one of the item's groups allows (FunctionWeight: AddItem 11, ModifyItem 13, RemoveItem 17).
        static bool Limited(XElement q) { return q.Name.NamespaceName == "jabber:x:iq:publicContact" || q.Name.NamespaceName == "jabber:x:iq:company"; }
        bool Grants(Session s, string groupKey, XElement item, int function)
        {
            var ids = item.Elements().Where(g => g.Name.LocalName == "group").Select(g => (string)g.Attribute("id")).ToList();
            return Box(groupKey, "").Elements().Any(g => ids.Contains((string)g.Attribute("id")) && ((int?)Weighed(s, g).Attribute("weight") ?? 1) % function == 0);
        }

        void Meeting(Session s, XElement m)
        {
            string serial = (string)m.Attribute("serial");
            m.SetAttributeValue("created", (string)m.Attribute("created") ?? s.User);
            m.SetAttributeValue("createdate", DateTime.Now.ToString("s"));
            m.SetAttributeValue("join", "J" + serial);
            m.SetAttributeValue("url", "http://" + Arg("rt.meeting.server") + ":" + Arg("rt.meeting.server.port") + "/meeting/" + serial);
        }

        // ---- SMS: balances (company total "*" and per user) and the send log
        int Balance(string user)
        {
            var b = Rec("balance", user);
            if (b.Attribute("value") == null)
                b.SetAttributeValue("value", user == "*" ? (string)co.Element("sms").Attribute("total") : (string)UserEl(user).Attribute("smsBalance") ?? "0");
            return (int)b.Attribute("value");
        }

        // sms#receivers (mobiles, comma separated) and sms#content; each 70 characters to each receiver costs one.
        XElement Sms(Session s, XElement iq, XElement q)
        {
            if (!Allowed(s.User, "ALLOW_SMS")) throw new XmppError("forbidden");
            var f = Fields(q);
            var to = (Get(f, "sms#receivers") ?? "").Split(',', ';', ' ').Where(n => n != "").ToList();
            string text = Get(f, "sms#content") ?? "";
            if (to.Count == 0 || text == "") throw new XmppError("bad-request");
            int cost = to.Count * ((text.Length + 69) / 70), mine = Balance(s.User), total = Balance("*");
            if (cost > mine || cost > total) throw new XmppError("not-acceptable");
            Rec("balance", s.User).SetAttributeValue("value", mine - cost);
            Rec("balance", "*").SetAttributeValue("value", total - cost);
            st.Add(new XElement("sms", A("user", s.User), A("time", DateTime.Now.ToString("s")), A("receivers", string.Join(",", to)), A("count", cost), text));
            Save();
            return new XElement(q.Name, Form("result", F("sms#count", cost), F("sms#userbalance", mine - cost)));
        }
    }
}
