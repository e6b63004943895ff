// Stands in for the agsXMPP library part protocol.extensions.bytestreams (XEP-0065 negotiation elements), written from this project's callers.
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.extensions.bytestreams
{
    public class ByteStream : Element
    {
        public ByteStream()
        {
            TagName = "query";
            Namespace = XmppUri.BYTESTREAMS;
        }

        public string Sid
        {
            get { return GetAttribute("sid"); }
            set { SetAttribute("sid", value); }
        }

        public void AddStreamHost(Jid jid, string host, int port)
        {
            StreamHost sh = new StreamHost();
            sh.Jid = jid;
            sh.Host = host;
            sh.Port = port;
            AddChild(sh);
        }

        public StreamHost[] GetStreamHosts()
        {
            return SelectElements<StreamHost>().ToArray();
        }

        public StreamHostUsed StreamHostUsed
        {
            get { return SelectSingleElement<StreamHostUsed>(); }
            set { ReplaceChild(value); }
        }

        public Activate Activate
        {
            get { return SelectSingleElement<Activate>(); }
            set { ReplaceChild(value); }
        }
    }

    public class ByteStreamIq : IQ
    {
        public ByteStreamIq()
        {
            base.Query = new ByteStream();
            GenerateId();
        }

        public ByteStreamIq(IqType type, Jid to) : this()
        {
            Type = type;
            To = to;
        }

        public new ByteStream Query { get { return base.Query as ByteStream; } }
    }

    public class StreamHost : Element
    {
        public StreamHost()
        {
            TagName = "streamhost";
            Namespace = XmppUri.BYTESTREAMS;
        }

        public Jid Jid
        {
            get { return GetAttributeJid("jid"); }
            set { SetAttribute("jid", value); }
        }

        public string Host
        {
            get { return GetAttribute("host"); }
            set { SetAttribute("host", value); }
        }

        public int Port
        {
            get { return GetAttributeInt("port"); }
            set { SetAttribute("port", value); }
        }
    }

    public class StreamHostUsed : Element
    {
        public StreamHostUsed()
        {
            TagName = "streamhost-used";
            Namespace = XmppUri.BYTESTREAMS;
        }

        public StreamHostUsed(Jid jid) : this()
        {
            Jid = jid;
        }

        public Jid Jid
        {
            get { return GetAttributeJid("jid"); }
            set { SetAttribute("jid", value); }
        }
    }

    /// <summary>&lt;activate&gt; holding the target's JID as text.</summary>
    public class Activate : Element
    {
        public Activate()
        {
            TagName = "activate";
            Namespace = XmppUri.BYTESTREAMS;
        }

        public Activate(Jid target) : this()
        {
            Value = target.ToString();
        }
    }
}
