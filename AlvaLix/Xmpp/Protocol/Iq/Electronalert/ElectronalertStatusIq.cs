/*
 * Announcement status IQ; its type is assigned from the constructor argument.
 */
using System;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.Electronalert
{
    public class ElectronalertStatusIq: IqBase<ElectronalertStatusQuery>
    {
        public ElectronalertStatusIq(IqType type)
        {
            this.Type = type;
        }
    }
}
