// Stands in for the agsXMPP library part Jid (user@server/resource addresses), written from this project's callers.
using System;
using System.Collections;

namespace agsXMPP
{
    /// <summary>
    /// Cuts the resource at the first slash, then the user at the first at sign, and keeps the rest
    /// as the server. Equality compares the full text ignoring case, while the comparers order by
    /// the bare part and then by the exact resource.
    /// </summary>
    public class Jid
    {
        public Jid(string jid)
        {
            string s = jid ?? string.Empty;
            int slash = s.IndexOf('/');
            if (slash >= 0)
            {
                Resource = s.Substring(slash + 1);
                s = s.Substring(0, slash);
            }
            int at = s.IndexOf('@');
            if (at >= 0)
            {
                User = s.Substring(0, at);
                s = s.Substring(at + 1);
            }
            Server = s;
        }

        public Jid(string user, string server, string resource)
        {
            User = user;
            Server = server;
            Resource = resource;
        }

        public string User { get; private set; }

        public string Server { get; private set; }

        public string Resource { get; set; }

        public string Bare
        {
            get { return string.IsNullOrEmpty(User) ? Server : User + "@" + Server; }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Resource) ? Bare : Bare + "/" + Resource;
        }

        public static implicit operator Jid(string jid)
        {
            return jid == null ? null : new Jid(jid);
        }

        public bool Equals(Jid other, IComparer comparer)
        {
            return comparer.Compare(this, other) == 0;
        }

        public override bool Equals(object obj)
        {
            Jid other = obj is string ? new Jid((string)obj) : obj as Jid;
            return other != null && string.Equals(ToString(), other.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return ToString().ToLowerInvariant().GetHashCode();
        }
    }
}

namespace agsXMPP.Collections
{
    /// <summary>Orders JIDs by user and server only (case-insensitive).</summary>
    public class BareJidComparer : IComparer
    {
        public int Compare(Jid x, Jid y)
        {
            return string.Compare(x == null ? null : x.Bare, y == null ? null : y.Bare, StringComparison.OrdinalIgnoreCase);
        }

        int IComparer.Compare(object x, object y) { return Compare(x as Jid, y as Jid); }
    }

    /// <summary>Orders JIDs by the bare part (case-insensitive), then the resource (exact).</summary>
    public class FullJidComparer : IComparer
    {
        public int Compare(Jid x, Jid y)
        {
            int c = new BareJidComparer().Compare(x, y);
            return c != 0 || x == null || y == null ? c : string.CompareOrdinal(x.Resource ?? "", y.Resource ?? "");
        }

        int IComparer.Compare(object x, object y) { return Compare(x as Jid, y as Jid); }
    }
}
