// Stands in for the agsXMPP library part protocol.client.IQ, written from this project's callers.
using agsXMPP.protocol.Base;
using agsXMPP.protocol.iq.vcard;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.client
{
    public enum IqType
    {
        get,
        set,
        result,
        error
    }

    public delegate void IqHandler(object sender, IQ iq);

    public class IQ : Stanza
    {
        public IQ()
        {
            TagName = "iq";
            Namespace = XmppUri.CLIENT;
        }

        public IQ(IqType type) : this()
        {
            Type = type;
        }

        public IqType Type
        {
            get { return GetAttributeEnum("type", IqType.get); }
            set { SetAttribute("type", value.ToString()); }
        }

        /// <summary>The &lt;query&gt; child; setting it replaces the whole payload.</summary>
        public Element Query
        {
            get { return SelectSingleElement("query"); }
            set
            {
                RemoveAllChildNodes();
                if (value != null) AddChild(value);
            }
        }

        public Error Error
        {
            get { return SelectSingleElement<Error>(); }
            set { ReplaceChild(value); }
        }

        public Vcard Vcard
        {
            get { return SelectSingleElement<Vcard>(); }
        }
    }
}
