/*
 * Delegate for a set-IQ result: a success flag plus an error message.
 */
using agsXMPP.protocol.iq.vcard;

namespace AlvaLix.Services {
    public delegate void SetIqResultHandler(object sender, bool isOk, string errMessage);
}
