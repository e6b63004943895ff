// Stands in for the agsXMPP library part protocol.iq.disco (service discovery and DiscoManager), written from this project's callers.
using System.Collections.Generic;
using agsXMPP.protocol.client;
using agsXMPP.protocol.x.data;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.iq.disco
{
    public class DiscoInfo : Element
    {
        public DiscoInfo()
        {
            TagName = "query";
            Namespace = XmppUri.DISCO_INFO;
        }

        public void AddIdentity(DiscoIdentity identity) { AddChild(identity); }

        public void AddFeature(DiscoFeature feature) { AddChild(feature); }

        /// <summary>The extended-information form (XEP-0128), or null.</summary>
        public Data GetDataObj() { return SelectSingleElement<Data>(); }
    }

    public class DiscoIdentity : Element
    {
        public DiscoIdentity()
        {
            TagName = "identity";
            Namespace = XmppUri.DISCO_INFO;
        }

        public DiscoIdentity(string type, string name, string category) : this()
        {
            SetAttribute("category", category);
            SetAttribute("type", type);
            SetAttribute("name", name);
        }
    }

    public class DiscoFeature : Element
    {
        public DiscoFeature()
        {
            TagName = "feature";
            Namespace = XmppUri.DISCO_INFO;
        }

        public DiscoFeature(string var) : this()
        {
            SetAttribute("var", var);
        }
    }

    public class DiscoItems : Element
    {
        public DiscoItems()
        {
            TagName = "query";
            Namespace = XmppUri.DISCO_ITEMS;
        }

        public DiscoItem[] GetDiscoItems() { return SelectElements<DiscoItem>().ToArray(); }
    }

    public class DiscoItem : Element
    {
        public DiscoItem()
        {
            TagName = "item";
            Namespace = XmppUri.DISCO_ITEMS;
        }

        public Jid Jid { get { return GetAttributeJid("jid"); } }

        public string Node { get { return GetAttribute("node"); } }

        public string Name { get { return GetAttribute("name"); } }
    }

    public class DiscoManager
    {
        private readonly XmppClientConnection connection;

        public DiscoManager(XmppClientConnection connection)
        {
            this.connection = connection;
        }

        public void DiscoverItems(Jid to, IqCB cb) { DiscoverItems(to, cb, null); }

        public void DiscoverItems(Jid to, IqCB cb, object data) { Send(to, new DiscoItems(), cb, data); }

        public void DiscoverInformation(Jid to, IqCB cb, object data) { Send(to, new DiscoInfo(), cb, data); }

        private void Send(Jid to, Element query, IqCB cb, object data)
        {
            IQ iq = new IQ(IqType.get);
            iq.GenerateId();
            iq.To = to;
            iq.Query = query;
            connection.IqGrabber.SendIq(iq, cb, data);
        }
    }
}
