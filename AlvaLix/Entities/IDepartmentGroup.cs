/*
 * Chat group bound to a single IDepartment.
 */
namespace AlvaLix.Entities
{
    public interface IDepartmentGroup : IChatGroup
    {
        IDepartment Department { get; set; }
    }
}
