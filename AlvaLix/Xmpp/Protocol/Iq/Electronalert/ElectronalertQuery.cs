/*
 * Two query elements share the tag query and the jabber:x:iq:electronalert namespace. They differ
 * only in which child type they select: status entries or the notices themselves.
 */
using agsXMPP.protocol.iq.roster;
using agsXMPP.Xml.Dom;
using System.Collections.Generic;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Xmpp.Protocol.Iq.Electronalert
{
    /// <summary>
    /// 电子通告状态查询对象
    /// </summary>
    public class ElectronalertStatusQuery : Element
    {
        public ElectronalertStatusQuery()
        {
            TagName = "query";
            Namespace = "jabber:x:iq:electronalert";
        }

        /// <summary>
        /// Returns only children of type ElectronalertStatusS; other children are skipped.
        /// </summary>
        public List<ElectronalertStatusS> GetElectronalerts()
        {
            return SelectElements<ElectronalertStatusS>();
        }
    }

    /// <summary>
    /// 电子通告查询对象
    /// </summary>
    public class ElectronalertQuery : Element
    {
        public ElectronalertQuery()
        {
            TagName = "query";
            Namespace = "jabber:x:iq:electronalert";
        }

        /// <summary>
        /// Returns only ElectronalertS children.
        /// </summary>
        public List<ElectronalertS> GetElectronalerts()
        {
            return SelectElements<ElectronalertS>();
        }
    }
}
