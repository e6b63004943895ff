/*
 * Copies only Id, Name and Description from the group's XML object onto this group.
 */
namespace AlvaLix.Entities.Impl.Base
{
    public abstract partial class ContactGroupBase<I, S>
    {
        private void CopyForm(S xmlObj)
        {
            this.Id = xmlObj.Id;
            this.Name = xmlObj.Name;
            this.Description = xmlObj.Description;
        }
    }
}
