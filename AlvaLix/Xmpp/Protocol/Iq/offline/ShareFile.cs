/*
 * File element in the bytestreams protocol namespace that adds a session id and a creator Jid as
 * attributes and implements IShareFile. The interface members are explicit and forward to the
 * inherited File members, so both views read and write the same values.
 */
using System;
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Xmpp.Protocol.extensions.filetransfer;

namespace AlvaLix.Xmpp.Protocol.Iq.offline
{
    public class ShareFile : File,IShareFile
    {
        public ShareFile()
        {
            // Replaces whatever namespace the File constructor set.
            Namespace = "http://x.jabber.org/protocol/bytestreams";
        }

        public string Sid 
        {
            get
            {
                return GetAttribute("sid");
            }
            set
            {
                SetAttribute("sid", value);
            }
        }

        public Jid Created 
        {
            get
            {
                return GetAttributeJid("created");
            }
            set
            {
                SetAttribute("created", value);
            }
        }

        string IShareFile.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        long IShareFile.Size
        {
            get
            {
                // Here base.Size and Size name the same inherited member, since ShareFile declares
                // no Size of its own.
                return base.Size;
            }
            set
            {
                Size = value;
            }
        }

        System.DateTime IShareFile.Date
        {
            get
            {
                return base.Date;
            }
            set
            {
                Date = value;
            }
        }
    }
}
