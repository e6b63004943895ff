
/*
 * Marks objects that expose a read-only FormId string.
 */
namespace AlvaLix.Entities
{
    public interface ISingletonObject
    {
        string FormId { get;}
    }
}
