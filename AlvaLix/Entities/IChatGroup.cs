/*
 * Base of chat groups: a singleton object with a settable Name.
 */
namespace AlvaLix.Entities
{
    public interface IChatGroup : ISingletonObject
    {
        string Name { get; set; }
    }
}
