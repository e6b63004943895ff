/*
 * Adds a permission weight to shared contact groups. The weight is copied from the server object
 * after the base group's own copy step.
 */
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Security;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Entities.Impl.Base
{
    public abstract class PublicContactGroupBase<I, S> : ContactGroupBase<I, S>, IPublicContactGroupBase
        where I : IServerEntityBase
        where S : PublicContactGroupBaseS
    {
        public PublicContactGroupBase(InstanceDic<long, I> allItemsDict)
            : base(allItemsDict)
        { }


        #region 权限

        internal int Weight { get; set; }

        /// <summary>
        /// Each check builds a new Permission from the current Weight.
        /// </summary>
        public bool CheckPermission(FunctionWeight function)
        {
            IPermission permission = new Permission(this.Weight);
            return permission.Check(function);
        }

        #endregion 权限
        /// <summary>
        /// The base copy runs first, then the weight is taken from the same server object.
        /// </summary>
        protected override void DoCopyFrom(S xmlObj)
        {
            base.DoCopyFrom(xmlObj);
            this.Weight = xmlObj.Weight;
        }
    }
}
