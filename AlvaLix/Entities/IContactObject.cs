/*
 * Fields shared by every contact: name, quick search code, telephone and extension, email, fax,
 * address, description and a numeric Id. Telephone, extension, email and fax each pair with a
 * read-only Have flag, and FullTelphoneNo is read-only.
 */
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities
{
    public interface IContactObject : IEntity
    {
        string Name { get; set; }
        string QuickSearchCode { get; set; }

        string Telephone { get; set; }
        string TelephoneExt { get; set; }
        bool HaveTelephone { get; }
        bool HaveTelephoneExt { get; }

        string Email { get; set; }
        bool HaveEmail { get; }

        long Id { get; set; }

        string Fax { get; set; }

        bool HaveFax { get; }

        string FullTelphoneNo { get; }

        string Description { get; set; }

        string Address { get; set; }
    }
}
