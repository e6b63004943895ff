/*
 * Holds one settable IChatter reference and nothing else.
 */
namespace AlvaLix.Entities
{
    public interface IStrangerChatter
    {
        IChatter Chatter { get; set; }
    }
}
