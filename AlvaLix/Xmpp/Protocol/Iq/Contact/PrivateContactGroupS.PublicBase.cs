/*
 * Group element for personal contact lists. It has the same attributes as public groups, weight
 * included.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.roster;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    /// <summary>
    /// 个人通讯录　群组
    /// </summary>
    public class PrivateContactGroupS : PublicContactGroupBaseS
    {
        public PrivateContactGroupS()
            : base()
        {

        }
    }
}
