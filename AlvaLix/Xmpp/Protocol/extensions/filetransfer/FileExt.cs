/*
 * File element in the si file-transfer profile namespace with an extra tag attribute; a missing
 * tag reads as FileElementTag.data.
 */
using agsXMPP.protocol.extensions.filetransfer;
using agsXMPP.Xml;
using agsXMPP.Xml.Dom;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.extensions.filetransfer
{
    public class FileExt : File
    {
        public FileExt()
        {
            // Overrides the namespace after the File constructor has run.
            Namespace = "http://x.jabber.org/protocol/si/profile/file-transfer";
        }

        public FileElementTag Tag 
        {
            get
            {
                return GetAttributeEnum<FileElementTag>("tag", FileElementTag.data);
            }
            set
            {
                SetAttribute<FileElementTag>("tag", value);
            }
        }
    }
}
