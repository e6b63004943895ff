/*
 * Declares IQ callback delegates: one gets a success flag and a result object, the other the IQ
 * itself plus caller data.
 */
using agsXMPP.protocol.iq.vcard;
using agsXMPP;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.x.muc.iq.user;
using agsXMPP.protocol.client;

namespace AlvaLix.Services {
    public delegate void GetIqResultHandler(object sender, bool isOk, object resultObj);

    public delegate void CB(object sender, IQ iq, object data);
}
