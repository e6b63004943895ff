/*
 * Personal contact with a shared contact Id; it redeclares IContact's CompanyName and Position.
 */
namespace AlvaLix.Entities
{
    public interface IPrivateContact : IContact, ISingletonObject
    {
        long ShareContactId { get; set; }
        string CompanyName { get; set; }
        string Position { get; set; }
    }
}
