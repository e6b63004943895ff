/*
 * Points at a contact object within a contact pool and stamps when that contact was last made.
 */
using System;
using AlvaLix.Entities.Contact;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 最近联系人
    /// </summary>
    public class RecentContact : ContactObjectRefrence<RecentContact>, IRecentContact
    {
        public RecentContact()
        {
        }

        public RecentContact(IContactObject contactObject, IContactObjectPool contactPool)
            : base(contactObject, contactPool)
        {
            // Local time of creation; the parameterless constructor leaves it at
            // DateTime.MinValue.
            LastContactTime = DateTime.Now;
        }

        public DateTime LastContactTime { get; set; }
    }
}
