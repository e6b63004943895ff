/*
 * Query element in the user#setting protocol namespace that holds one data form as its payload.
 */
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.x.data;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class UserSettingQuery : Element
    {
        public UserSettingQuery()
        {
            TagName = "query";
            Namespace = "http://x.jabber.org/protocol/user#setting";
        }

        public Data Data 
        {
            get
            {
                return SelectSingleElement<Data>();
            }
            set
            {
                // Removing all children first means that setting Data replaces the whole payload,
                // not just an earlier form.
                this.RemoveAllChildNodes();

                AddChild(value);
            }
        }
    }
}
