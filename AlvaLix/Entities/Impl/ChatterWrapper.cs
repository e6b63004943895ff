/*
 * Base for contacts that wrap a chatter. The constructor registers the wrapper in the chatter's
 * Wrappers and Invalid removes it. SipExt and FormId read through to the chatter, with fallbacks
 * when it is null.
 */
namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 包装一个聊天者的联系人（同事、好友、群成员）；创建时登记到聊天者的Wrappers中
    /// </summary>
    public abstract class ChatterWrapper : ContactWrapper, IChatterWrapper
    {
        private IChatter chatter;

        protected ChatterWrapper(IChatter chatter)
            : base(chatter)
        {
            this.chatter = chatter;
            // A null chatter is allowed; nothing is registered then.
            if (chatter != null)
                chatter.Wrappers.Add(this);
        }

        public IChatter Chatter
        {
            get { return chatter; }
        }

        public string SipExt
        {
            get { return chatter == null ? null : chatter.SipExt; }
            // With no chatter, assigning SipExt has no effect.
            set { if (chatter != null) chatter.SipExt = value; }
        }

        public string FormId
        {
            // Without a chatter, FormId is this wrapper's own Id as text.
            get { return chatter == null ? Id.ToString() : chatter.FormId; }
        }

        /// <summary>
        /// 从聊天者上解除本包装
        /// </summary>
        public void Invalid()
        {
            // Until this runs, the chatter keeps this wrapper in its Wrappers.
            if (chatter != null)
                chatter.Wrappers.Remove(this);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
