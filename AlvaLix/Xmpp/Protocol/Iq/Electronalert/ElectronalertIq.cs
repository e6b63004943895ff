/*
 * Announcement IQ whose type is assigned from the constructor argument after base construction.
 */
using System;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.Electronalert
{
    /// <summary>
    /// 公告IQ
    /// </summary>
    public class ElectronalertIq : IqBase<ElectronalertQuery>
    {
        public ElectronalertIq(IqType type)
        {
            this.Type = type;
        }
    }
}
