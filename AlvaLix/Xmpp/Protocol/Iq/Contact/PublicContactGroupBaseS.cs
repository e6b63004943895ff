/*
 * Adds an integer weight attribute, used for ordering, to the group base shared by the company,
 * private and public group elements.
 */
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public abstract class PublicContactGroupBaseS : ContactGroupBaseS
    {
        /// <summary>
        /// 权重 用于排序
        /// </summary>
        public int Weight
        {
            get
            {
                return this.GetAttributeInt("weight");
            }
            set
            {
                this.SetAttribute("weight", value);
            }
        }
    }
}
