/*
 * Minimal post element that carries only a 64-bit id attribute; no namespace is set here.
 */
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Structure
{
    public class PositionId : Element
    {
        public PositionId()
        {
            TagName = "post";
        }

        public long Id 
        {
            get 
            {
                return GetAttributeLong("id");
            }
            set 
            {
                SetAttribute("id", value);
            }
        }
    }
}
