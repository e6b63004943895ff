/*
 * Query element in the jabber:x:iq:workgroup namespace whose children are read back as WorkGroupS
 * entries.
 */
using System.Collections.Generic;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.WorkGroup
{
    public class WorkGroupList : Element
    {
        public WorkGroupList()
        {
            TagName = "query";
            Namespace = "jabber:x:iq:workgroup";
        }

        public List<WorkGroupS> GetWorkGroups()
        {
            return SelectElements<WorkGroupS>();
        }
    }
}
