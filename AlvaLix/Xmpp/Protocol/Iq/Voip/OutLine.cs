/*
 * Small out element holding two string attributes, no and description, with no namespace of its
 * own.
 */
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Voip
{
    public class OutLine : Element
    {
        public OutLine()
        {
            TagName = "out";
        }

        /// <summary>
        /// Kept as a string, so the value is written and read back exactly as given.
        /// </summary>
        public string No
        {
            get
            {
                return GetAttribute("no");
            }
            set
            {
                SetAttribute("no", value);
            }
        }

        public string Description
        {
            get
            {
                return GetAttribute("description");
            }
            set
            {
                SetAttribute("description", value);
            }
        }
    }
}
