/*
 * Announcement status item that carries an id and a text content attribute.
 */
using agsXMPP.protocol;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Electronalert
{
    public class ElectronalertStatusS : Element
    {
        public ElectronalertStatusS()
        {
            // Uses the same item tag as ElectronalertS, so the two classes differ only in the
            // attributes they read.
            this.TagName = "item";
        }

        public ElectronalertStatusS(long Id)
            : this()
        {
            this.Id = Id;
        }

        /// <summary>
        /// id
        /// </summary>
        public long Id
        {
            get { return this.GetAttributeLong("id"); }
            set { this.SetAttribute<long>("id", value); }
        }

        /// <summary>
        /// 问题描述
        /// </summary>
        public string Content
        {
            get { return this.GetAttribute("content"); }
            set { this.SetAttribute("content", value); }
        }
    }
}
