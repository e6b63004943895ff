// Stand-in for the company XMPP server: SOCKS5 file proxy (XEP-0065, activate pairs the two sides) and the offline / shared file store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace XmppServer
{
    partial class Server
    {
        const string NsFiles = "http://x.jabber.org/protocol/bytestreams";
        readonly Dictionary<string, Action<Socket>> expected = new Dictionary<string, Action<Socket>>();   // address -> offline upload/download
        readonly List<KeyValuePair<string, Socket>> waiting = new List<KeyValuePair<string, Socket>>();     // waiting for activate

        static byte[] Read(Socket c, int n)
        {
            var b = new byte[n];
            for (int o = 0, k; o < n; o += k)
                if ((k = c.Receive(b, o, n - o, SocketFlags.None)) <= 0) throw new IOException("closed");
            return b;
        }

        void Socks(Socket c)
        {
            Read(c, Read(c, 2)[1]);
            c.Send(new byte[] { 5, 0 });
            var req = Read(c, 5);
            if (req[1] != 1 || req[3] != 3) { c.Close(); return; }
            var addr = Read(c, req[4] + 2);
            string hash = Encoding.ASCII.GetString(addr, 0, req[4]);
            Action<Socket> job;
            lock (L)
            {
                if (expected.TryGetValue(hash, out job))
                    foreach (var k in expected.Where(e => e.Value == job).Select(e => e.Key).ToList()) expected.Remove(k);
                else waiting.Add(new KeyValuePair<string, Socket>(hash, c));
            }
            c.Send(new byte[] { 5, 0, 0, 3, req[4] }.Concat(addr).ToArray());
            if (job != null) job(c);
        }

        static string Hash(string sid, string a, string b)
        {
            using (var sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(sid + a + b))).Replace("-", "").ToLowerInvariant();
        }

        // The two ends may name each other by full or bare JID; every spelling maps to the same job.
        static IEnumerable<string> Variants(string jid)
        {
            return new[] { jid, jid.Split('/')[0], jid.ToLowerInvariant(), Bare(jid) }.Distinct();
        }

        void Expect(string sid, IEnumerable<string> initiators, IEnumerable<string> targets, Action<Socket> job)
        {
            foreach (var i in initiators.ToList()) foreach (var t in targets.ToList()) expected[Hash(sid, i, t)] = job;
        }

        // Standard bytestreams to the server: a get asks for the proxy address, a set with <activate> joins the two waiting sides.
        XElement Activate(Session s, XElement iq, XElement q)
        {
            XNamespace ns = q.Name.Namespace;
            string sid = (string)q.Attribute("sid"), target = (string)q.Element(ns + "activate");
            if (Type(iq) == "get" || target == null)
                return new XElement(q.Name, new XElement(ns + "streamhost", A("jid", Domain), A("host", Domain), A("port", SocksPort)));
            var targets = Variants(target).Concat(Of(Node(target)).SelectMany(t => Variants(t.Jid))).ToList();
            var hashes = new HashSet<string>(Variants(s.Jid).SelectMany(i => targets.Select(t => Hash(sid, i, t))));
            var pair = waiting.Where(w => hashes.Contains(w.Key)).Reverse().Take(2).ToList();
            if (pair.Count < 2) throw new XmppError("item-not-found");
            pair.ForEach(p => waiting.Remove(p));
            Pipe(pair[0].Value, pair[1].Value);
            Pipe(pair[1].Value, pair[0].Value);
            return null;
        }

        static void Pipe(Socket from, Socket to)
        {
            new Thread(() =>
            {
                var b = new byte[65536];
                try { for (int n; (n = from.Receive(b)) > 0;) to.Send(b, n, SocketFlags.None); } catch { }
                try { to.Shutdown(SocketShutdown.Send); } catch { }
                from.Close();
            }) { IsBackground = true }.Start();
        }

        // The offline-file query (tag = FileElementTag name): uploads (ImFileExt, Field, Group, ...) store the file the
        // client then streams to <server>:7777; TransferFile / GetChatImage stream it back; the rest manage the store.
        XElement Files(Session s, XElement iq, XElement q)
        {
            string tag = ((string)q.Attribute("tag") ?? "").ToLowerInvariant();
            var si = q.Elements().FirstOrDefault(e => e.Name.LocalName == "si");
            var file = si == null ? null : si.Elements().FirstOrDefault(e => e.Name.LocalName == "file");
            string sid = si == null ? null : (string)si.Attribute("id");
            var rec = st.Elements("file").FirstOrDefault(x => sid != null && (string)x.Attribute("sid") == sid);
            var f = Fields(q);
            string room = (Get(f, "targets") ?? "").Split(',').Where(t => t.Contains("@" + Conf)).Select(Bare).FirstOrDefault();
            switch (tag)
            {
                case "transferfile":
                case "getchatimage":
                    if (rec == null || (string)rec.Attribute("done") != "true") throw new XmppError("item-not-found");
                    // A shared file is fetched with the room as both ends.
                    var ends = rec.Attribute("room") == null ? Variants(Domain) : Variants(Domain).Concat(Variants((string)rec.Attribute("room")));
                    Expect(sid, Variants((string)rec.Attribute("from")).Concat(ends), Variants(s.Jid).Concat(ends), c => SendFile(c, Stored(rec)));
                    return null;
                case "refusefile":
                case "getreceiveresult":
                    if (rec != null) rec.Elements("target").Where(t => (string)t.Attribute("user") == s.User).Remove();
                    if (rec != null && rec.Attribute("room") == null && !rec.Elements("target").Any()) Drop(rec);
                    Save();
                    return null;
                case "cancelupload":
                    if (rec != null) Drop(rec);
                    Save();
                    return null;
                case "canceltransfile":
                    return null;
                case "getall":
                    return new XElement(q.Name, st.Elements("file").Where(x => (string)x.Attribute("room") == room && (string)x.Attribute("done") == "true").Select(x =>
                        new XElement(q.Name.Namespace + "file", A("sid", (string)x.Attribute("sid")), A("name", (string)x.Attribute("name")), A("size", (string)x.Attribute("size")),
                            A("date", (string)x.Attribute("date")), A("created", Bare((string)x.Attribute("from"))))));
                case "remove":
                case "rename":
                    foreach (var sf in q.Elements(q.Name.Namespace + "file"))
                        foreach (var x in st.Elements("file").Where(x => (string)x.Attribute("sid") == (string)sf.Attribute("sid")).ToList())
                            if (tag == "remove") Drop(x); else x.SetAttributeValue("name", (string)sf.Attribute("name"));
                    Save();
                    return null;
            }
            if (sid == null || file == null) throw new XmppError("bad-request");
            if (rec != null) Drop(rec);
            rec = new XElement("file", A("sid", sid), A("name", (string)file.Attribute("name")), A("size", (string)file.Attribute("size") ?? "0"), A("from", s.Jid),
                A("tag", (string)q.Attribute("tag")), A("room", room), A("date", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")),
                room != null ? null : (Get(f, "targets") ?? "").Split(',').Where(t => t != "").Select(t => new XElement("target", A("user", Node(t)))),
                new XElement(si), q.Elements(XData + "x").Select(x => new XElement(x)));
            st.Add(rec);
            Save();
            Expect(sid, Variants(s.Jid), Variants(Domain), c => Receive(c, rec));
            return null;
        }

        string Stored(XElement rec) { return Path.Combine(DataDir, "files", string.Concat(((string)rec.Attribute("sid")).Select(ch => char.IsLetterOrDigit(ch) ? ch : '_'))); }

        void Drop(XElement rec)
        {
            rec.Remove();
            File.Delete(Stored(rec));
        }

        // Reads until the uploader closes; a complete file is offered to each target (now if loaded, else at clientloaded).
        void Receive(Socket c, XElement rec)
        {
            long size = (long)rec.Attribute("size"), got = 0;
            using (var fs = File.Create(Stored(rec)))
            {
                var b = new byte[65536];
                try { for (int n; (n = c.Receive(b)) > 0; got += n) fs.Write(b, 0, (int)Math.Max(0, Math.Min(n, size - got))); } catch { }
            }
            c.Close();
            lock (L)
            {
                if (got < size || rec.Parent == null) { if (rec.Parent != null) Drop(rec); else File.Delete(Stored(rec)); Save(); return; }
                rec.SetAttributeValue("done", "true");
                foreach (var t in rec.Elements("target").Select(t => (string)t.Attribute("user")).Where(u => UserEl(u) != null))
                {
                    var offer = new XElement(C + "iq", A("type", "set"), A("id", "file" + ++pushes), A("from", Domain), A("to", t + "@" + Domain),
                        new XElement((XNamespace)NsFiles + "query", A("tag", (string)rec.Attribute("tag")), new XElement(rec.Elements().First(e => e.Name.LocalName == "si")),
                            Form("submit", new XElement(XData + "field", A("var", "initiator"), A("type", "jid-multi"), new XElement(XData + "value", (string)rec.Attribute("from"))),
                                rec.Elements(XData + "x").Elements(XData + "field").Where(x => (string)x.Attribute("var") != "targets"))));
                    var loaded = Of(t).Where(x => x.Loaded).ToList();
                    if (loaded.Count > 0) loaded.ForEach(x => x.Send(offer)); else Hold(t, offer);
                }
                Save();
            }
        }

        static void SendFile(Socket c, string path)
        {
            using (var fs = File.OpenRead(path))
            {
                var b = new byte[65536];
                try { for (int n; (n = fs.Read(b, 0, b.Length)) > 0;) c.Send(b, n, SocketFlags.None); } catch { }
            }
            try { c.Shutdown(SocketShutdown.Both); } catch { }
            c.Close();
        }
    }
}
