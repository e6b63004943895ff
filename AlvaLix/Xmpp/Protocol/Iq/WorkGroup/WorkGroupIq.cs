/*
 * IQ built around its own WorkGroupList query and given a fresh stanza id.
 */
using System;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.WorkGroup
{
    public class WorkGroupIq : IQ
    {
        private WorkGroupList workGroupList = new WorkGroupList();

        public WorkGroupIq()
        {
            base.Query = workGroupList;            
            GenerateId();
        }

        public WorkGroupIq(IqType type)
            : this()
        {
            Type = type;
        }
        
        /// <summary>
        /// Returns the instance created with the IQ, typed as WorkGroupList. If base.Query is later
        /// replaced, this property still returns the original.
        /// </summary>
        public WorkGroupList Query
        {
            get
            {
                return this.workGroupList;
            }
        }

    }
}
