/*
 * Describes one work group as a workgroup element. Name, owner and jid live in XML attributes,
 * while introduction, announcement, group number and note name are plain in-memory properties.
 */
using agsXMPP.Xml.Dom;
using agsXMPP;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.Iq.WorkGroup
{
    public class WorkGroupS : Element
    {
        public WorkGroupS()
        {
            TagName = "workgroup";
            Namespace = "jabber:x:iq:workgroup";
        }

        /// <summary>
        /// Auto-properties like this one are not stored as attributes, so they are neither
        /// serialized nor filled in when an element is parsed.
        /// </summary>
        public string Introduction
        {
            get;
            set;
        }
        public string Announcement
        {
            get;
            set;
        }

        public int GroupNumber
        {
            get;
            set;
        }

        public Jid OwnerJid
        {
            get
            {
                // Returns null when the attribute is missing, rather than building a Jid from
                // empty text.
                if (HasAttribute("owner"))
                {
                    return new Jid(GetAttribute("owner"));
                }
                return null;
            }
            set
            {
                // A null value is ignored, so an existing owner attribute cannot be cleared
                // through this setter.
                if (value != null)
                {
                    SetAttribute("owner", value.ToString());
                }
            }
        }

        public string NoteName 
        {
            get;
            set;
        }

        public string Name
        {
            get
            {
                return GetAttribute("name");
            }
            set
            {
                SetAttribute("name",value);
            }
        }
       
        public Jid Jid
        {
            get
            {
                if (HasAttribute("jid"))
                {
                    return new Jid(GetAttribute("jid"));
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    SetAttribute("jid", value.ToString());
                }
            }
        }       
               
    }
}
