/*
 * Open element from the in-band bytestream support of agsXMPP, extended with a FileElementTag
 * written as the tag attribute.
 */
using agsXMPP.protocol.extensions.ibb;
using agsXMPP.Xml.Dom;
using AlvaLix.Enums;
namespace AlvaLix.Xmpp.Protocol.extensions.ibb
{
    public class OpenExt : Open
    {
        public OpenExt(string sid, long blocksize, FileElementTag type)
            : base(sid, blocksize)
        {
            // Runs after the base constructor has handled sid and block size; a missing tag reads
            // back as FileElementTag.data.
            Tag = type;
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
