/*
 * Query element in the sms#user protocol namespace whose payload is a single data form.
 */
using agsXMPP.protocol.x.data;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Sms
{
    public class SmsQuery : Element
    {
        public SmsQuery()
        {
            TagName = "query";
            Namespace = "http://x.jabber.org/protocol/sms#user";
        }

        public Data Data
        {
            get
            {
                return SelectSingleElement<Data>();
            }
            set
            {
                // Clearing first leaves exactly one child, so a new form replaces the old one
                // along with any other children.
                RemoveAllChildNodes();

                AddChild(value);
            }
        }
    }
}
