namespace AlvaLix.Entities.Impl {
    /// <summary>
    /// 常用联系人
    /// </summary>
    public class FrequentContact : ContactObjectRefrence<FrequentContact>, IFrequentContact
    {
        /// <summary>
        /// Reference to an existing contact object for the frequent-contacts list.
        /// </summary>
        public FrequentContact()
        {
        }
        public FrequentContact(IContactObject contactObject, Contact.IContactObjectPool contactPool) : base(contactObject, contactPool)
        {
        }
    }
}
