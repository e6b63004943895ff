/*
 * Locally stored reference to a contact object: it keeps Key, Type and Name and holds the live
 * object and its pool. Contact fields read and write through ContactObject, yielding null, false
 * or no effect when none is attached. The parameterless constructor leaves everything unset for
 * later assignment; the other derives values from an object and pool.
 */
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Contact;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 对联系人对象的引用（本地保存类型和键，对象从联系人池中取得）
    /// </summary>
    public abstract class ContactObjectRefrence<T> : IContactObjectRefrence, IContactObjectWrapper, IStandardLocalEntity
        where T : ContactObjectRefrence<T>
    {
        protected ContactObjectRefrence()
        {
        }

        protected ContactObjectRefrence(IContactObject contactObject, IContactObjectPool contactPool)
        {
            // A chatter is kept as its colleague or friend, which the trees and menus chat with.
            IChatter chatter = contactObject as IChatter;
            // A chatter that has a wrapper is replaced by that wrapper before anything else is
            // read from it.
            contactObject = chatter != null && chatter.GetWrapper() != null ? chatter.GetWrapper() : contactObject;
            // If the given object is itself a reference, this one copies its Key and target
            // instead of pointing at the reference, so references never chain. Example: a
            // reference with Key "42" yields Key "42" and that reference's ContactObject.
            IContactObjectRefrence refrence = contactObject as IContactObjectRefrence;
            // Otherwise Key is the object's Id as text; IdContactPool.GetObject looks keys up by
            // parsing them as long.
            this.Key = refrence != null ? refrence.Key : contactObject.Id.ToString();
            this.ContactObject = refrence != null ? refrence.ContactObject : contactObject;
            this.ContactPool = contactPool;
            // Type comes from the pool, not from the object.
            this.Type = contactPool.ContactType;
            // Name is copied once, from the object after unwrapping, and is not refreshed later.
            this.Name = contactObject.Name;
        }

        /// <summary>
        /// Neither constructor sets Id; it stays separate from Key.
        /// </summary>
        public long Id { get; set; }

        public string Key { get; set; }

        public ContactType Type { get; set; }

        public IContactObject ContactObject { get; set; }

        public IContactObjectPool ContactPool { get; set; }

        public string Name { get; set; }

        public string QuickSearchCode
        {
            // Every pass-through below follows this pattern: reading with no ContactObject gives
            // null, and writing does nothing.
            get { return ContactObject == null ? null : ContactObject.QuickSearchCode; }
            set { if (ContactObject != null) ContactObject.QuickSearchCode = value; }
        }

        public string Telephone
        {
            get { return ContactObject == null ? null : ContactObject.Telephone; }
            set { if (ContactObject != null) ContactObject.Telephone = value; }
        }

        public string TelephoneExt
        {
            get { return ContactObject == null ? null : ContactObject.TelephoneExt; }
            set { if (ContactObject != null) ContactObject.TelephoneExt = value; }
        }

        public string Email
        {
            get { return ContactObject == null ? null : ContactObject.Email; }
            set { if (ContactObject != null) ContactObject.Email = value; }
        }

        public string Fax
        {
            get { return ContactObject == null ? null : ContactObject.Fax; }
            set { if (ContactObject != null) ContactObject.Fax = value; }
        }

        public string Description
        {
            get { return ContactObject == null ? null : ContactObject.Description; }
            set { if (ContactObject != null) ContactObject.Description = value; }
        }

        public string Address
        {
            get { return ContactObject == null ? null : ContactObject.Address; }
            set { if (ContactObject != null) ContactObject.Address = value; }
        }

        public bool HaveTelephone
        {
            // The Have flags are false whenever no ContactObject is attached.
            get { return ContactObject != null && ContactObject.HaveTelephone; }
        }

        public bool HaveTelephoneExt
        {
            get { return ContactObject != null && ContactObject.HaveTelephoneExt; }
        }

        public bool HaveEmail
        {
            get { return ContactObject != null && ContactObject.HaveEmail; }
        }

        public bool HaveFax
        {
            get { return ContactObject != null && ContactObject.HaveFax; }
        }

        public string FullTelphoneNo
        {
            // Read-only; null when no ContactObject is attached.
            get { return ContactObject == null ? null : ContactObject.FullTelphoneNo; }
        }
    }
}
