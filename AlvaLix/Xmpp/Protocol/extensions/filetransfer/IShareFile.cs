/*
 * Contract for a shared file: session id, creator Jid, name, size and date, each readable and
 * writable.
 */
using agsXMPP;
using System;

namespace AlvaLix.Xmpp.Protocol.extensions.filetransfer
{
    public interface IShareFile
    {
        string Sid { get; set; }
        Jid Created { get; set; }
        string Name
        {
            get;
            set;
        }

        long Size
        {
            get;
            set;
        }

        DateTime Date
        {
            get;
            set;
        }


    }
}
